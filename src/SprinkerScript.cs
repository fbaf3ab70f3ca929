using UnityEngine;

/// <summary>
/// Only exposes speed and amplitude values to the Inspector.
/// </summary>
public class SprinkerScript : MonoBehaviour {

	public float angularSpeed;
	public float rotationalAmplitude;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}

using UnityEngine;

public class moveTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = transform.position;
		// Moves 0.01 units on x per frame, so the speed depends on frame rate.
		pos.x += 0.01f;
		transform.position = pos;
	}
}

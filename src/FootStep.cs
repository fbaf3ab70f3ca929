using UnityEngine;

public class FootStep : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Snaps the decal to the ground, then removes it after 5 seconds.
		Vector3 pos = transform.position;
		pos.y = 0;
		transform.position = pos;
		
		Destroy(this.gameObject,5);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

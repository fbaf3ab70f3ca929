/*
 * On right-click over this collider, passes the mouse's world point to
 * GridBuilder.instance.MoveToPos.
 */
using UnityEngine;

public class MouseClickDetectionOnMat : MonoBehaviour {

	void Start () {
	
	}

	void OnMouseOver () {
		if (Input.GetMouseButtonDown(1)) {
			Vector3 _worldPoint =
				Camera.main.ScreenToWorldPoint(Input.mousePosition);
			GridBuilder.instance.MoveToPos(_worldPoint);
		}
	}

    void Update() {
			
	}
}

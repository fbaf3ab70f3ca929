/*
 * While dragged, the object follows the mouse's world point but keeps its own height.
 */
using UnityEngine;

public class MouseMoveScript : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

    void OnMouseDrag() {
        Vector3 _mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        _mouse.y = transform.position.y;
        transform.position = _mouse;
    }
}

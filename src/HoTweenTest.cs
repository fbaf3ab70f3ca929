/*
 * Logs at start the world positions of two assigned transforms, plus the canvas's plane distance,
 * scale factor, rect and size delta and the panel's rect, then logs the panel's position every
 * frame.
 */
using UnityEngine;

public class HoTweenTest : MonoBehaviour {

	public Transform canvas;
	public Transform panel;

	// Use this for initialization
	void Start () {
		Debug.Log (canvas.transform.position);
		Debug.Log (panel.transform.position);

		Debug.Log (canvas.GetComponent<Canvas> ().planeDistance);
		Debug.Log (canvas.GetComponent<Canvas> ().scaleFactor);
		Debug.Log (canvas.GetComponent<RectTransform> ().rect);
		Debug.Log (panel.GetComponent<RectTransform> ().rect);
		Debug.Log (canvas.GetComponent<RectTransform> ().sizeDelta);
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log (panel.transform.position);
	}
}

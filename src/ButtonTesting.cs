using UnityEngine;

/// <summary>
/// Development check of key A. GetKeyDown is true only on the press frame, so each press logs once.
/// </summary>
public class ButtonTesting : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.A)){
			Debug.Log("got pressed");
		}
	}
}

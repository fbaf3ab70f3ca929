/*
 * Shows the crowd group that matches a camera number and hides the other three, all under the
 * stadium's "CrouwdCollection" child. Awake publishes the component as a static instance so other
 * code can call ChangeCrowdCollection.
 */
using UnityEngine;

public class CrowdManager : MonoBehaviour {

    public static CrowdManager instance;
    public GameObject theStadium;

    

	// Use this for initialization
	void Awake () {
        instance = this;
	}

    public void ChangeCrowdCollection(int cameraNo) {
        // The four children are looked up by path on every call; if one is missing, the SetActive
        // calls below throw.
        Transform CrowdCamera1 = theStadium.transform.FindChild("CrouwdCollection/Camera1");
        Transform CrowdCamera2 = theStadium.transform.FindChild("CrouwdCollection/Camera2");
        Transform CrowdCamera3 = theStadium.transform.FindChild("CrouwdCollection/Camera3");
        Transform CrowdCamera4 = theStadium.transform.FindChild("CrouwdCollection/Camera4");
        // Every group is hidden first, so at most one group is visible after the call.
        CrowdCamera1.gameObject.SetActive(false);
        CrowdCamera2.gameObject.SetActive(false);
        CrowdCamera3.gameObject.SetActive(false);
        CrowdCamera4.gameObject.SetActive(false);

        // A number outside 1–4 leaves all four groups hidden.
        if (cameraNo == 1) {
            CrowdCamera1.gameObject.SetActive(true);
        }
        else if (cameraNo == 2) {
            CrowdCamera2.gameObject.SetActive(true);
        }
        else if (cameraNo == 3) {
            CrowdCamera3.gameObject.SetActive(true);
        }
        else if (cameraNo == 4) {
            CrowdCamera4.gameObject.SetActive(true);
        }
    }
}

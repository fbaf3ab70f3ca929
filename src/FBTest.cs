using UnityEngine;

public class FBTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The same handler is on both events, so the id and name are logged after login and again
		// after basic info arrives.
		FBManager.instance.OnLoggedInDone += OnLogIn;
		FBManager.instance.OnBasicInfoGetDone+=OnLogIn;

	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnLogIn(){

		Debug.Log(FB.UserId);
		Debug.Log(FBManager.myName);
	}

	void OnGUI(){
		// The login button appears only once the SDK is initialized and nobody is logged in.
		if(FBManager.instance.isInit && !FB.IsLoggedIn){
			if(GUI.Button(new Rect(10,10,100,100),"Login"))
				FBManager.instance.LoginFacebook();
		}
		else{
		}
	}
}

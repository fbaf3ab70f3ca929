using UnityEngine;

/// <summary>
/// Persists across scenes and keeps one analytics session from first Start until quit.
/// </summary>
public class GoogleAnalyticsTracker : MonoBehaviour {

	public static GoogleAnalyticsTracker instance;

	//Use theses vars for Google Analytics V3 //Don't use both versions in the same project
	public GoogleAnalyticsV3 gav3;
	// Use this for initialization
	void Start () {

		gav3.StartSession();
		gav3.LogScreen("MainMenu");
		
	}
	
	void Awake()
	{
		// Must run in Awake so the tracker exists before other scenes' Start calls.
		DontDestroyOnLoad (this);
		instance = this;
	}
	public void DispatchHits(){
		Debug.Log ("Dispatching Data");
	     gav3.DispatchHits ();
	 }

	void OnApplicationQuit()
	{
		Debug.Log ("Application Quit Occured");
		gav3.StopSession ();
	}
	// Update is called once per frame
	void Update () {
	
	}
}

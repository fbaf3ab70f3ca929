/*
 * Awake records whether GameVariables.currentUser was null. If it was set then, Start and every
 * Update log an error whenever it is null.
 */
using UnityEngine;

public class UserErrorFinding : MonoBehaviour {

	private bool isFirstTime;

	void Awake () 
	{
		if(GameVariables.currentUser == null)
		{
			Debug.Log ("Ingnoring for first time");
			isFirstTime = true;
		}
		else
		{
			isFirstTime = false;
		}
	}

	void Start () 
	{
		if(!isFirstTime)
		{
			if(GameVariables.currentUser == null)
			{
				Debug.LogError ("ggwp");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		

		if(!isFirstTime)
		{
			if(GameVariables.currentUser == null)
			{
				Debug.LogError ("ggwp");
			}
		}
	}
}

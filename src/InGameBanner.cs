/*
 * Shows a short text banner during play and hides it after a set time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InGameBanner : MonoBehaviour {

	public const string TEXT_FAULT = "FAULT";
	public const string TEXT_PENALTY = "PENALTY";
	public const string TEXT_HALFTIME = "HALF TIME";
	public const string TEXT_GAMEOVER = "GAME OVER";
	public const string TEXT_GOAL = "GOAL";
	public const string TEXT_READY = "Ready?";
	public const string TEXT_GO = "GO";
	public const string TEXT_OUTSIDE= "OUTSIDE";
	
	public static InGameBanner instance;

	public Text infoText;

	string msg;
	float iwaitTime = 1.5f;

	void Awake()
	{
		instance = this;
	}
	
	public void ShowMessage(string message, float waitTime=1.5f)
	{
		msg = message;
		iwaitTime = waitTime;

		// The coroutine is started by name so that StopCoroutine can cancel it. A new message
		// therefore replaces the current one and restarts its hide timer.
		StopCoroutine("IEShowMessage");
		StartCoroutine("IEShowMessage");
	}

	IEnumerator IEShowMessage()
	{
		infoText.gameObject.SetActive(true);
		infoText.text = msg;
		
		yield return new WaitForSeconds(iwaitTime);
		infoText.gameObject.SetActive(false);
	}

}

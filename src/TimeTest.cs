using UnityEngine;
using System.Collections;

public class TimeTest : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (Test ());
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Logs before and after a one-second wait to check that WaitForSeconds timing works.
	/// </summary>
	IEnumerator Test ()
	{
		Debug.Log ("waitting 1 sec");
		yield return new WaitForSeconds (1);
		Debug.Log ("Wait ended");
	}
}

// Stands in for the Google Analytics V3 plug-in component: each call prints the hit it would
// queue, DispatchHits prints what it would send; nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	List<string> hits = new List<string>();

	void Hit(string hit)
	{
		hits.Add(hit);
		Debug.Log("Analytics: " + hit);
	}

	public void StartSession() { Hit("session start"); }

	public void LogScreen(string title) { Hit("screen view " + title); }

	public void StopSession() { Hit("session end"); }

	public void DispatchHits()
	{
		Debug.Log("Analytics: dispatching " + hits.Count + " hits (" + string.Join(", ", hits) + ")");
		hits.Clear();
	}
}

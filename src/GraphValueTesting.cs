/*
 * Configures two Graph channels. Each physics step feeds channel 0 a constant 0, and feeds channel
 * 1 the ball's height while team B has an active player.
 */
using UnityEngine;

public class GraphValueTesting : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Graph.YMin = 10;
		Graph.YMax = -10;
		Graph.channel[1]._color = Color.green;
		Graph.channel[0].isActive = true;
		Graph.channel[1].isActive = true;
	}

	void FixedUpdate () {
		Graph.channel[0].Feed(0);

		if(GameManager.instance.teamB.GetActivePlayer() != null)
			Graph.channel[1].Feed(ObjectReferenceList.instance.theBall.transform.position.y);
	}
}

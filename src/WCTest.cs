/*
 * Drives an FHGCup for female team 10 through a fixed script. Each match comes from GetNextMatch,
 * gets both scores and a result set by hand, and is passed to SaveMatchScore. Five pool results
 * are saved before the pools and score boards are logged. Then one more win is saved and the
 * semifinals, cup status and result are logged. One match is only printed, and a final win is
 * saved.
 */
using UnityEngine;

public class WCTest : MonoBehaviour
{

	void Start ()
	{
		GameConstants.persistentDataPath = Application.persistentDataPath;
		GameVariables.InitializeVariables ();
		Team t = GameVariables.GetHockeyTeam (10, Gender.Female);
		FHGCup fhgCup = new FHGCup (t, Gender.Female);
		Match m = fhgCup.GetNextMatch ();
		m.userTeamScore = 4;
		m.computerTeamScore = 4;
		// The result is set separately from the scores, here 4-4 recorded as a Draw.
		m.matchResult = Match.ResultType.Draw;
		fhgCup.SaveMatchScore (m);
		
		m = fhgCup.GetNextMatch ();
		m.userTeamScore = 8;
		m.computerTeamScore = 4;
		m.matchResult = Match.ResultType.Won;
		fhgCup.SaveMatchScore (m);
		
		m = fhgCup.GetNextMatch ();
		m.userTeamScore = 4;
		m.computerTeamScore = 2;
		m.matchResult = Match.ResultType.Won;
		fhgCup.SaveMatchScore (m);

		m = fhgCup.GetNextMatch ();
		m.userTeamScore = 7;
		m.computerTeamScore = 2;
		m.matchResult = Match.ResultType.Won;
		fhgCup.SaveMatchScore (m);
		
		m = fhgCup.GetNextMatch ();
		m.userTeamScore = 4;
		m.computerTeamScore = 1;
		m.matchResult = Match.ResultType.Won;
		fhgCup.SaveMatchScore (m);

		Debug.Log ("pool A");
		Debug.Log (fhgCup.poolCollection [0].ToString ());
		Debug.Log ("pool B");
		Debug.Log (fhgCup.poolCollection [1].ToString ());
		Debug.Log ("Score board A");
		fhgCup.poolCollection [0].PrintScoreBoard ();
		Debug.Log ("Score Board B");
		fhgCup.poolCollection [1].PrintScoreBoard ();
		Debug.LogWarning ("Group mathc over");

		Debug.Log (fhgCup.cupStatus);

		m = fhgCup.GetNextMatch ();
		m.userTeamScore = 3;
		m.computerTeamScore = 2;
		m.matchResult = Match.ResultType.Won;
		fhgCup.SaveMatchScore (m);
		Debug.Log (fhgCup.semifinalMatch [0].ToString ());
		Debug.Log (fhgCup.semifinalMatch [1].ToString ());
		Debug.Log (fhgCup.cupStatus);
		Debug.Log (fhgCup.cupResult);
		
		// This match is only logged; it gets no score and is not saved.
		m = fhgCup.GetNextMatch ();
		Debug.Log (m.ToString ());
		
		m = fhgCup.GetNextMatch ();
		m.userTeamScore = 3;
		m.computerTeamScore = 2;
		m.matchResult = Match.ResultType.Won;
		fhgCup.SaveMatchScore (m);
		Debug.Log (fhgCup.cupResult);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}

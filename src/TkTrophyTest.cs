/*
 * Sets the persistent data path, initializes GameVariables and builds a TkTrophy from hockey team
 * 3 with female gender. It then runs four rounds, and each round takes the next match, records a 5
 * to 1 win on it, calls Eavluate and prints the status.
 */
using UnityEngine;

public class TkTrophyTest : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		GameConstants.persistentDataPath = Application.persistentDataPath;
		GameVariables.InitializeVariables();
		TkTrophy tkTrophy = new TkTrophy (GameVariables.GetHockeyTeam(3, Gender.Female), Gender.Female);
		tkTrophy.PrintStatus ();
		Match m = tkTrophy.GetNextMatch ();
		// m is reassigned to each newly returned match, and the four blocks differ only in which
		// match they fill.
		m.userTeamScore = 5;
		m.computerTeamScore = 1;
		m.matchResult = Match.ResultType.Won;
		tkTrophy.Eavluate ();
		tkTrophy.PrintStatus ();
		m = tkTrophy.GetNextMatch ();
		m.userTeamScore = 5;
		m.computerTeamScore = 1;
		m.matchResult = Match.ResultType.Won;
		tkTrophy.Eavluate ();
		tkTrophy.PrintStatus ();
		m = tkTrophy.GetNextMatch ();
		m.userTeamScore = 5;
		m.computerTeamScore = 1;
		m.matchResult = Match.ResultType.Won;
		tkTrophy.Eavluate ();
		tkTrophy.PrintStatus ();
		m = tkTrophy.GetNextMatch ();
		m.userTeamScore = 5;
		m.computerTeamScore = 1;
		m.matchResult = Match.ResultType.Won;
		tkTrophy.Eavluate ();
		tkTrophy.PrintStatus ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

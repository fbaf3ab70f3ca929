using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Development UI for a female University championship with team 0. A typed result is applied to
/// the next match, then status, result, points and the next match (blank when none is left) are
/// shown.
/// </summary>
public class ChampionshipTest : MonoBehaviour
{
	Championship champ;

	public InputField inTxt;
	public Text matchDetails;
	public Text status;
	public Text result;
	public Text points;
	public Text nxtMatch;

	// Use this for initialization
	void Start ()
	{
		Debug.Log ("start");
		
		GameConstants.persistentDataPath = Application.persistentDataPath;
		GameVariables.InitializeVariables ();
		Debug.Log ("initializing over");
		champ = new Championship (GameVariables.GetHockeyTeam (0, Gender.Female), LeagueType.University, Gender.Female);

		Debug.Log ("Selected team " + GameVariables.GetHockeyTeam (0, Gender.Female).teamName);

		Debug.Log ("Match list"); 
		Debug.Log (champ.ToString ());
		Debug.Log ("next match");
		Match nxt = champ.GetNextMatch ();
	}
	
	public void InputData ()
	{
		Match nxt = champ.GetNextMatch ();
 
		// Only exact lowercase "won", "lost" or "draw" is accepted. Any other text leaves the
		// result unset, but the display still refreshes.
		if (inTxt.text == "won") {
			// Only the result is set. The match scores stay untouched.
			nxt.matchResult = Match.ResultType.Won;
		} else if (inTxt.text == "lost") {
			nxt.matchResult = Match.ResultType.Lost;
		} else if (inTxt.text == "draw") {
			nxt.matchResult = Match.ResultType.Draw;
		} else {
			Debug.Log ("Not valid Input");
		}
 
		status.text = "Status : " + champ.GetStatus ().ToString ();
		matchDetails.text = "Match Details \n\n" + champ.ToString ();
		result.text = "Result : " + champ.GetResult ().ToString ();
		points.text = "Poiints " + champ.earnedPoint.ToString ();
		nxtMatch.text = System.Convert.ToString (champ.GetNextMatch ());
	}

	// Update is called once per frame
	void Update ()
	{
	}
}

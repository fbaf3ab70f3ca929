/// <summary>
/// A team's pool standing. CompareTo ranks by points, then goal difference, then goals for, then
/// fewer goals against. An ascending sort puts the leader last.
/// </summary>
public class WCTeam : System.IComparable
{
	public string refTeamName; //reference name from FHGTeam

	//win match + draw = point
	public int matchPlayed;
	public int matchWon;
	public int matchLost;
	public int matchDrawn;
	public int goalFor;
	public int goalAgainst;
	public int points;

	public WCTeam ()
	{
	}

	public WCTeam (string motherTeamName)
	{
		refTeamName = motherTeamName;
	}

	/// <summary>
	/// Updates the data after a match
	/// </summary>
	/// <param name="thisTeamScore">This team score.</param>
	/// <param name="oppScore">Opp score.</param>
	public void UpdateData (int thisTeamScore, int oppScore)
	{
		// A win gives 3 points, a draw 1 and a loss 0. For example, a 4-4 draw adds 1 point and 4
		// to both goal totals.
		matchPlayed++;
		//Update win lost draw
		if (thisTeamScore > oppScore) {
			matchWon++;
			points += 3;
		} else if (thisTeamScore < oppScore) {
			matchLost++;
		} else {
			matchDrawn++;
			points++;
		}

		//update goals
		goalFor += thisTeamScore;
		goalAgainst += oppScore;
	}

	//reference comparison
	public int CompareTo (object obj)
	{
		// obj must be a non-null WCTeam.
		WCTeam compTeam = obj as WCTeam;

		//point
		if (this.points > compTeam.points)
			return 1;
		if (this.points < compTeam.points)
			return -1;

		//goal difference
		if (this.GetGoalDifference () > compTeam.GetGoalDifference ())
			return 1;
		if (this.GetGoalDifference () < compTeam.GetGoalDifference ())
			return -1;

		//goal for
		if (this.goalFor > compTeam.goalFor)
			return 1;
		if (this.goalFor < compTeam.goalFor)
			return -1;

		//goal against
		if (this.goalAgainst < compTeam.goalAgainst)
			return 1;
		if (this.goalAgainst > compTeam.goalAgainst)
			return -1;

		return 0;
	}

	/// <summary>
	/// Gets the goal difference
	/// </summary>
	/// <returns>The goal difference.</returns>
	public int GetGoalDifference ()
	{
		return goalFor - goalAgainst;
	}
}

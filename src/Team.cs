/*
 * Holds one team's name, tag, league tier and gender plus its four players, and looks up
 * registered teams by name. The full constructor gives each player three random values from 0 to
 * 4, since Random.Range with ints excludes the upper bound.
 */
using UnityEngine;

public class Team {

	public Player[] teamPlayers;

	public string teamName;
	public string teamTag;
	public LeagueType leagueType;
	public Gender gender;

	public Team()
	{

	}

	public Team(string name, string tag, LeagueType l_Type, Gender _gender)
	{
		teamName = name;
		teamTag = tag;
		leagueType = l_Type;
		gender = _gender;
		teamPlayers = new Player[4];
		teamPlayers[0] = new Player(new int[] {Random.Range(0, 5), Random.Range(0, 5), Random.Range(0, 5)}, gender);
		teamPlayers[1] = new Player(new int[] {Random.Range(0, 5), Random.Range(0, 5), Random.Range(0, 5)}, gender);
		teamPlayers[2] = new Player(new int[] {Random.Range(0, 5), Random.Range(0, 5), Random.Range(0, 5)}, gender);
		teamPlayers[3] = new Player(new int[] {Random.Range(0, 5), Random.Range(0, 5), Random.Range(0, 5)}, gender);
	}

	public League GetTeamLeague()
	{
		return League.GetLeague(leagueType, gender);
	}

	/// <summary>
	/// Scans the gender's team list in order and returns the first team whose name matches exactly,
	/// or null when none does.
	/// </summary>
	public static Team GetTeam(string name, Gender gender)
	{
		for(int i = 0; i < GameVariables.GetHockeyTeamLength(gender); i++)
		{
			if(GameVariables.GetHockeyTeam(i, gender).teamName == name)
				return GameVariables.GetHockeyTeam(i, gender);
		}

		return null;
	}
}

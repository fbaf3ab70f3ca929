using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The profiles, the match being played and the team and league tables that every scene shares.
/// </summary>
public static class GameVariables
{
	public static FHGUserContainer allUsers;
	public static FHGUser currentUser;
	public static Match onlineMatch;
	public static StadiumType selectedStadium;

	// One entry per CountryName, in its order. Upper-cased with spaces turned to underscores a
	// name gives its CountryName back, as JerseyCollection and FlagContainer look them up.
	static string[] teamNames = {"Argentina", "Australia", "Belgium", "Canada", "China", "Egypt", "England",
		"France", "Germany", "India", "Ireland", "Italy", "Japan", "Korea", "Malaysia", "Netherlands",
		"New Zealand", "North Korea", "Pakistan", "Poland", "Russia", "Scotland", "Spain", "USA", "South Africa"};
	static string[] teamTags = {"ARG", "AUS", "BEL", "CAN", "CHN", "EGY", "ENG", "FRA", "GER", "IND", "IRL",
		"ITA", "JPN", "KOR", "MAS", "NED", "NZL", "PRK", "PAK", "POL", "RUS", "SCO", "ESP", "USA", "RSA"};
	// Five teams in each league.
	static LeagueType[] teamLeagues = {
		LeagueType.Major, LeagueType.Major, LeagueType.Major, LeagueType.Minor, LeagueType.Entry,
		LeagueType.University, LeagueType.Honor, LeagueType.Entry, LeagueType.Major, LeagueType.Honor,
		LeagueType.Minor, LeagueType.University, LeagueType.Entry, LeagueType.Honor, LeagueType.Minor,
		LeagueType.Major, LeagueType.Honor, LeagueType.University, LeagueType.Minor, LeagueType.University,
		LeagueType.University, LeagueType.Entry, LeagueType.Honor, LeagueType.Entry, LeagueType.Minor};

	static Team[][] hockeyTeams;
	static League[][] hockeyLeagues;

	public static void InitializeVariables()
	{
		allUsers = FHGUserContainer.Load();

		hockeyTeams = new Team[2][];
		hockeyLeagues = new League[2][];
		for(int g = 0; g < 2; g++)
		{
			hockeyTeams[g] = new Team[teamNames.Length];
			for(int i = 0; i < teamNames.Length; i++)
			{
				hockeyTeams[g][i] = new Team(teamNames[i], teamTags[i], teamLeagues[i], (Gender)g);
			}

			// Speed, attack, defence and keeper levels run from 1 in University to 5 in Major.
			hockeyLeagues[g] = new League[5];
			for(int l = 0; l < 5; l++)
			{
				List<Team> teams = new List<Team>();
				foreach(Team t in hockeyTeams[g])
				{
					if((int)t.leagueType == l)
						teams.Add(t);
				}
				hockeyLeagues[g][l] = new League((LeagueType)l, teams.ToArray(), l + 1, l + 1, l + 1, l + 1);
			}
		}
	}

	public static Team GetHockeyTeam(int index, Gender g)
	{
		return hockeyTeams[(int)g][index];
	}

	public static int GetHockeyTeamLength(Gender g)
	{
		return hockeyTeams[(int)g].Length;
	}

	public static League GetHockeyLeague(int leagueIndex, Gender g)
	{
		return hockeyLeagues[(int)g][leagueIndex];
	}
}

/*
 * Runs one six-team round-robin group. The constructor creates a standings entry per team and a
 * fixed schedule of 15 matches, three per day over five days, in which each pair meets once and
 * each team plays once a day. InputScore takes the user's finished match, gives the day's other
 * matches random scores, updates the standings and advances curDay. GetNextMatch reads that same
 * day's slice. GetBestTwoTeams and PrintScoreBoard sort the standings in place by WCTeam's own
 * ordering.
 */
using System;
using UnityEngine;

public class Pool
{
	public PoolType poolType;

	public WCTeam[] poolTeams;

	public Match[] poolMatches;

	public Gender gender;

	public int curDay = 1;

	public Pool()
	{
	}

	public Pool(Team[] teamCollection, PoolType p_type, Gender _gender)
	{
		this.poolType = p_type;
		this.poolTeams = new WCTeam[teamCollection.Length];
		for (int i = 0; i < teamCollection.Length; i++)
		{
			this.poolTeams[i] = new WCTeam(teamCollection[i].teamName);
		}
		// Needs at least six teams in teamCollection, since indices 0 to 5 are used directly.
		this.poolMatches = new Match[15];
		this.poolMatches[0] = new Match(teamCollection[0], teamCollection[1], Match.MatchType.Cup, _gender, true);
		this.poolMatches[1] = new Match(teamCollection[2], teamCollection[3], Match.MatchType.Cup, _gender, true);
		this.poolMatches[2] = new Match(teamCollection[4], teamCollection[5], Match.MatchType.Cup, _gender, true);
		this.poolMatches[3] = new Match(teamCollection[2], teamCollection[4], Match.MatchType.Cup, _gender, true);
		this.poolMatches[4] = new Match(teamCollection[1], teamCollection[3], Match.MatchType.Cup, _gender, true);
		this.poolMatches[5] = new Match(teamCollection[0], teamCollection[5], Match.MatchType.Cup, _gender, true);
		this.poolMatches[6] = new Match(teamCollection[5], teamCollection[2], Match.MatchType.Cup, _gender, true);
		this.poolMatches[7] = new Match(teamCollection[4], teamCollection[1], Match.MatchType.Cup, _gender, true);
		this.poolMatches[8] = new Match(teamCollection[0], teamCollection[3], Match.MatchType.Cup, _gender, true);
		this.poolMatches[9] = new Match(teamCollection[0], teamCollection[4], Match.MatchType.Cup, _gender, true);
		this.poolMatches[10] = new Match(teamCollection[5], teamCollection[3], Match.MatchType.Cup, _gender, true);
		this.poolMatches[11] = new Match(teamCollection[2], teamCollection[1], Match.MatchType.Cup, _gender, true);
		this.poolMatches[12] = new Match(teamCollection[0], teamCollection[2], Match.MatchType.Cup, _gender, true);
		this.poolMatches[13] = new Match(teamCollection[5], teamCollection[1], Match.MatchType.Cup, _gender, true);
		this.poolMatches[14] = new Match(teamCollection[4], teamCollection[3], Match.MatchType.Cup, _gender, true);
		this.curDay = 1;
		this.gender = _gender;
	}

	public void InputScore(Match m)
	{
		// Day d covers matches (d-1)*3 to (d-1)*3+2, so day 2 covers 3, 4 and 5. Calling after day
		// 5 runs past the 15-match array.
		int num = (this.curDay - 1) * 3;
		for (int i = num; i < num + 3; i++)
		{
			if (this.poolMatches[i].IsSimillarMatch(m))
			{
				// The played match replaces the scheduled one, so its real score enters the
				// standings.
				this.poolMatches[i] = m;
			}
			else
			{
				this.poolMatches[i].RandomizeScore(true);
			}
			int num2 = this.FindWCTeam(this.poolMatches[i].userTeam.teamName);
			int num3 = this.FindWCTeam(this.poolMatches[i].computerTeam.teamName);
			if (num2 == -1 || num3 == -1)
			{
				Debug.LogError("Unhndeled Error Occured");
			}
			// Each team's entry takes its own score first and the opponent's score second.
			this.poolTeams[num2].UpdateData(this.poolMatches[i].userTeamScore, this.poolMatches[i].computerTeamScore);
			this.poolTeams[num3].UpdateData(this.poolMatches[i].computerTeamScore, this.poolMatches[i].userTeamScore);
		}
		this.curDay++;
	}

	public Team[] GetBestTwoTeams(Gender gender)
	{
		// Sorts ascending by WCTeam's comparison, so the last two entries are taken as the top
		// two. The sort reorders poolTeams, which FindWCTeam tolerates because it searches by
		// name.
		Array.Sort<WCTeam>(this.poolTeams);
		return new Team[]
		{
			this.FindTeamFromName(this.poolTeams[this.poolTeams.Length - 1].refTeamName, gender),
			this.FindTeamFromName(this.poolTeams[this.poolTeams.Length - 2].refTeamName, gender)
		};
	}

	public Match GetNextMatch(string iuserTmName)
	{
		// Only the userTeam side of each of the day's three matches is compared; a name that
		// appears only as computerTeam gives null.
		int num = (this.curDay - 1) * 3;
		if (this.poolMatches[num++].userTeam.teamName == iuserTmName)
		{
			return this.poolMatches[num - 1];
		}
		if (this.poolMatches[num++].userTeam.teamName == iuserTmName)
		{
			return this.poolMatches[num - 1];
		}
		if (this.poolMatches[num++].userTeam.teamName == iuserTmName)
		{
			return this.poolMatches[num - 1];
		}
		Debug.LogError("Unhandeled exception occured");
		return null;
	}

	private int FindWCTeam(string name)
	{
		for (int i = 0; i < this.poolTeams.Length; i++)
		{
			if (this.poolTeams[i].refTeamName == name)
			{
				return i;
			}
		}
		return -1;
	}

	public Team FindTeamFromName(string name, Gender gender)
	{
		// Searches the global team list for that gender in order and returns null when no name
		// matches.
		for (int i = 0; i < GameVariables.GetHockeyTeamLength(gender); i++)
		{
			if (GameVariables.GetHockeyTeam(i, gender).teamName == name)
			{
				return GameVariables.GetHockeyTeam(i, gender);
			}
		}
		return null;
	}

	public void PrintScoreBoard()
	{
		Array.Sort<WCTeam>(this.poolTeams);
		// Leaves poolTeams in descending order afterwards.
		Array.Reverse(this.poolTeams);
		string text = string.Empty;
		foreach (WCTeam wcteam in this.poolTeams)
		{
			text = text + string.Format("{0} P:{1} W:{2} D:{3} L:{4} Point:{5} GF:{6} GA:{7}", new object[]
			{
				wcteam.refTeamName,
				wcteam.matchPlayed,
				wcteam.matchWon,
				wcteam.matchDrawn,
				wcteam.matchLost,
				wcteam.points,
				wcteam.goalFor,
				wcteam.goalAgainst
			}) + "\n";
		}
		Debug.Log(text);
	}

	public override string ToString()
	{
		string text = string.Empty;
		foreach (Match match in this.poolMatches)
		{
			text = text + match.ToString() + "\n";
		}
		return text;
	}
}

/*
 * Runs a sixteen-team knockout cup for the user's team. The constructor draws fifteen random
 * opponents of the same gender and pairs all sixteen teams into eight matches, and Eavluate
 * advances the bracket once the user's match has a result. The selected team is placed first in
 * match 0, and each new round pairs winners in order, so match 0's winner leads the next round's
 * match 0. Rounds shrink from 8 to 4 to 2 to 1 match, and status selects which round's array is
 * current.
 */
using UnityEngine;

public class TkTrophy {

	public Match[] matches18;
	public Match[] matches14;
	public Match[] semifinalMatches;
	public Match[] finalMatch;


	public Gender gender;
	public string userTeamName;
	public TkTrophyStatus status;
	public Result result;

	public enum Result
	{
		Playing,
		Won,
		Lost
	}

	public enum TkTrophyStatus
	{
		matches18,
		matches14,
		semifinals,
		finals,
		ended
	}

	public TkTrophy()
	{
		
	}

	public TkTrophy(Team selectedTeam, Gender _gender)
	{
		gender = _gender;
		Team[] teams = new Team[16];
		teams[0] = selectedTeam;
		System.Collections.Generic.List<Team> tmpTeam = new System.Collections.Generic.List<Team>();

		Team temp = null; 
		for(int i = 0; i < GameVariables.GetHockeyTeamLength(_gender); i++)
		{
			temp = GameVariables.GetHockeyTeam(i, _gender);
			if(temp.teamName != selectedTeam.teamName)
			{
				tmpTeam.Add(temp);
			}
		}

		// Requires at least fifteen other teams of this gender; each pick is removed from the
		// pool, so no opponent repeats.
		int count = 15; int index = 0;
		int _count = 1;
		while(count != 0)
		{
			index = Random.Range(0, tmpTeam.Count);
			teams[_count] = tmpTeam[index];
			tmpTeam.RemoveAt(index);
			count--;
			_count++;
		}

		matches18 = new Match[8];
		for(int i = 0; i < matches18.Length; i++)
		{
			// Neighbours in the shuffled list meet: teams 0 and 1, teams 2 and 3, and so on.
			matches18[i] = new Match(teams[i * 2], teams[i * 2 + 1], Match.MatchType.TkTrophy, _gender, false);
		}

		status = TkTrophyStatus.matches18;
		result = Result.Playing;
	}

	public void Eavluate()
	{
		Match currentmatch = null;
		Match[] ms = null;
		if(status == TkTrophyStatus.matches18)
		{
			ms = matches18;
		}
		else if(status == TkTrophyStatus.matches14)
		{
			ms = matches14;
		}
		else if(status == TkTrophyStatus.semifinals)
		{
			ms = semifinalMatches;
		}
		else
		{
			ms = finalMatch;
		}
		currentmatch = ms[0];
		
		// Only match 0's result is read. A loss ends the cup; a win simulates every other match of
		// the round with RandomizeScore.
		if(currentmatch.matchResult == Match.ResultType.Lost)
		{
			status = TkTrophyStatus.ended;
			result = Result.Lost;
		}
		else if(currentmatch.matchResult == Match.ResultType.Won)
		{
			for(int k = 0; k < ms.Length; k++)
			{
				if(k == 0)
					continue;
				
				ms[k].RandomizeScore(false);
			}
			
			Team[] winedTms = new Team[ms.Length];
			for(int i = 0; i < ms.Length; i++)
			{
				// A match with equal scores advances its computerTeam side, since only a strictly
				// higher userTeamScore picks userTeam.
				if(ms[i].userTeamScore > ms[i].computerTeamScore)
					winedTms[i] = ms[i].userTeam;
				else
					winedTms[i] = ms[i].computerTeam;
			}
			
			// Winners pair in order into half as many matches; for example, eight round winners
			// become four matches. A single winner means the final was just won.
			if(winedTms.Length != 1)
			{
				Match[] newMatches = new Match[winedTms.Length / 2];
				for(int i = 0; i < newMatches.Length; i++)
				{
					newMatches[i] = new Match(winedTms[i * 2], winedTms[i * 2 + 1], Match.MatchType.TkTrophy, gender, false);
				}
				
				if(status == TkTrophyStatus.matches18)
				{
					status = TkTrophyStatus.matches14;
					result = Result.Playing;
					matches14 = newMatches;
				}
				else if(status == TkTrophyStatus.matches14)
				{
					status = TkTrophyStatus.semifinals;
					result = Result.Playing;
					semifinalMatches = newMatches;
				}
				else if(status == TkTrophyStatus.semifinals)
				{
					status = TkTrophyStatus.finals;
					result = Result.Playing;
					finalMatch = newMatches;
				}
				else
					Debug.LogWarning("Unhandeled situation occured");
			}
			else
			{
				status = TkTrophyStatus.ended;
				result = Result.Won;
			}
		}
		else
			Debug.LogWarning("Unhandeled situation arises");
	}

	public Match GetNextMatch()
	{
		if(status == TkTrophyStatus.matches18)
		{
			return matches18[0];
		}
		else if(status == TkTrophyStatus.matches14)
		{
			return matches14[0];
		}
		else if(status == TkTrophyStatus.semifinals)
		{
			return semifinalMatches[0];
		}
		else
		{
			// Ended before the final leaves finalMatch unbuilt; the last round played is given.
			return (finalMatch ?? semifinalMatches ?? matches14 ?? matches18)[0];
		}
	}

	public TkTrophyStatus GetStatus()
	{
		return status;
	}

	public Result GetResult()
	{
		return result;
	}

	public void PrintStatus()
	{
		
		Match[] ms = null;
		if(status == TkTrophyStatus.matches18)
		{
			ms = matches18;
		}
		else if(status == TkTrophyStatus.matches14)
		{
			ms = matches14;
		}
		else if(status == TkTrophyStatus.semifinals)
		{
			ms = semifinalMatches;
		}
		else
		{
			ms = finalMatch ?? semifinalMatches ?? matches14 ?? matches18;
		}
		
		for(int i = 0; i < ms.Length; i++)
		{
			Debug.Log(i.ToString() + ". " + ms[i].ToString());
		}
	}
}

/*
 * Holds one league's tier, its teams and four difficulty levels, and picks opponents from those
 * teams. GetLeague casts the tier to an index and asks GameVariables for the stored league. The
 * tier helpers compare enum values and step them without going below 0 or above 4. The selection
 * methods copy leagueTeams into a list and remove or draw teams from that copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class League : System.Object
{
	public LeagueType leagueType;
	public Team[] leagueTeams;
	public int playerSpeed =1;
	public int attackingPlayerSkill =1;
	public int defendingPlayerSkill =1;
	public int keeperLevel =1;

	public League()
	{
	}

	public League(LeagueType type,Team[] teams,int speedlvl,int attacklvl,int defelvl,int keeperlvl)
	{
		leagueType = type;
		leagueTeams = teams;
		playerSpeed = speedlvl;
		attackingPlayerSkill = attacklvl;
		defendingPlayerSkill = defelvl;
		keeperLevel = keeperlvl;
	}

	public static League GetLeague(LeagueType _leagueType, Gender gender)
	{
		int i;
		i = (int)_leagueType;
		
		return GameVariables.GetHockeyLeague(i, gender);
	}
	
	/// <summary>
	/// A higher enum value counts as the superior league, and equal tiers give false.
	/// </summary>
	public static bool IsSuperiorLeague(LeagueType obj, LeagueType withObj)
	{
		int a = (int)obj;
		int b = (int)withObj;
		if (a > b)
			return true;
		return false;
	}
	
	public LeagueType GetNextHigherLeague()
	{
		int currentIndex = (int)this.leagueType;
		if (currentIndex < 4)
		{
			currentIndex++;
		}
		return (LeagueType)currentIndex;
	}
	
	public LeagueType GetNextLowerLeague()
	{
		int currentIndex = (int)this.leagueType;
		if (currentIndex > 0)
		{
			currentIndex--;
		}
		return (LeagueType)currentIndex;
	}
	
	public List<Team> GetTeamForChampionship(Team selectedOne)
	{
		List<Team> retval = new List<Team>();
		
		foreach (Team t in this.leagueTeams)
		{
			retval.Add(t);
		}
		
		if (retval.Contains(selectedOne))
			retval.Remove(selectedOne);
		
		// Random removals trim the copy to exactly three teams, so eight teams without selectedOne
		// lose four. At least three must remain once selectedOne is taken out.
		while (retval.Count != 3)
		{
			int ik = UnityEngine.Random.Range(0, retval.Count);
			retval.RemoveAt(ik);
		}
		
		return retval;
	}
	
	public Team[] GetTeamForWCup(int count, Team autoSelect)
	{
		Team[] retval = new Team[count];
		
		List<Team> l = new List<Team>();
		int counter = 0;
		foreach (Team t in this.leagueTeams)
		{
			l.Add(t);
		}
		
		// autoSelect is matched by teamName and goes in slot 0, and count drops by one for it.
		for (int i = 0; i < l.Count; i++ )
		{
			if (autoSelect.teamName == l[i].teamName)
			{
				retval[counter] = l[i];
				l.RemoveAt(i);
				count--;
				counter++;
				break;
			}
		}
		
		// Each draw is removed from the list, so no team repeats, and count must not exceed the
		// teams left.
		while (count != 0)
		{
			int selectedRandom = UnityEngine.Random.Range(0, l.Count);
			retval[counter] = l[selectedRandom];
			l.RemoveAt(selectedRandom);
			count--;
			counter++;
		}
		return retval;
	}
}

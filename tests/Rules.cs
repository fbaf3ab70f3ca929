// The rules under the jobs that need no scene: profile files and the pitch's grid.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Rules : Game
{
	// Profiles are kept in one XML file; a user's league, hall of fame, and running championship, cup and trophy
	// come back as saved, their teams found again by name. No file yet: no profiles.
	[Fact]
	public void ProfilesSaveAndLoad()
	{
		Tables();
		Assert.Empty(GameVariables.allUsers.UserDataCollection);
		var team = TeamOf(LeagueType.Honor);
		GameVariables.currentUser = new FHGUser("Ann") { currentLeague = LeagueType.Honor, HOF_GoalFor = 7, HOF_CupWon = 1, shareStatus = false };
		var u = GameVariables.currentUser;
		u.currentChampionship = new Championship(team, LeagueType.Honor, Gender.Male);
		u.currentChampionship.matches[0].matchResult = Match.ResultType.Won;
		u.currentChampionship.matches[0].userTeamScore = 4;
		u.currentChampionship.GetStatus();
		u.cup = new FHGCup(team, Gender.Male);
		var m = u.cup.GetNextMatch();
		m.matchResult = Match.ResultType.Won; m.userTeamScore = 2;
		u.cup.SaveMatchScore(m);
		u.currentTkTrophy = new TkTrophy(team, Gender.Male);
		var all = new FHGUserContainer();
		all.UserDataCollection.Add(new FHGUser("Bob"));
		all.UserDataCollection.Add(u);
		all.Save();
		var xml = Saved(GameConstants.allUserDataFileName);

		var back = FHGUserContainer.Load().UserDataCollection;
		Assert.Equal(new[] { "Bob", "Ann" }, back.Select(x => x.displayName));
		var v = back[1];
		Assert.Equal((LeagueType.Honor, 7, 1, false), (v.currentLeague, v.HOF_GoalFor, v.HOF_CupWon, v.shareStatus));
		Assert.Equal(u.currentChampionship.ToString(), v.currentChampionship.ToString());
		Assert.Equal(3, v.currentChampionship.earnedPoint);
		Assert.Same(team, v.currentChampionship.matches[3].userTeam);
		Assert.Equal((2, FHGCup.CupStatus.GroupMathc), (v.cup.curDay, v.cup.cupStatus));
		Assert.Equal(u.cup.poolCollection[1].ToString(), v.cup.poolCollection[1].ToString());
		Assert.Equal(u.cup.GetNextMatch().ToString(), v.cup.GetNextMatch().ToString());
		Assert.Equal(u.currentTkTrophy.matches18.Select(x => x.ToString()), v.currentTkTrophy.matches18.Select(x => x.ToString()));
		FHGUserContainer.Load().Save();
		Assert.Equal(xml, Saved(GameConstants.allUserDataFileName));
	}

	// The formation grid: 4 by 8 cells numbered from 1 row by row from the corner; every cell's centre maps back to
	// it, mirrored for the away side; outside is -1, or the nearest edge cell for the absolute number.
	[Fact]
	public void FieldGrid()
	{
		var f = Pitch();
		for (int c = 1; c <= 32; c++)
		{
			Vector2 p = f.GetCoOrdinateFromPoint(c);
			Assert.Equal(c, f.GetGridNo(p));
			Assert.Equal(33 - c, f.GetGridNo(f.GetCoOrdinateFromPoint(c, true)));
		}
		Assert.Equal(new[] { 1, 4, 29, 32, 6 }, new[] { (-10.9f, -15.9f), (10.9f, -15.9f), (-10.9f, 15.9f), (10.9f, 15.9f), (-5f, -11f) }
			.Select(p => f.GetGridNo(new Vector3(p.Item1, 0, p.Item2))));
		Assert.Equal(-1, f.GetGridNo(new Vector3(0, 0, 17)));
		Assert.Equal(new[] { 1, 32, 2 }, new[] { (-20f, -20f), (20f, 20f), (-5f, -30f) }.Select(p => f.GetAbsoulateGridNo(new Vector3(p.Item1, 0, p.Item2))));
	}

	// Where a ball is against the pitch: inside, or the side it left by; past a corner the ends win.
	[Fact]
	public void FieldSides()
	{
		var f = Pitch();
		Assert.Equal(new[] { FieldRect.RespectivePosition.Inside, FieldRect.RespectivePosition.LeftSide, FieldRect.RespectivePosition.RightSide,
			FieldRect.RespectivePosition.BottomSide, FieldRect.RespectivePosition.TopSide, FieldRect.RespectivePosition.TopSide },
			new[] { (11f, 16f), (-12f, 0f), (12f, 0f), (0f, -17f), (0f, 17f), (12f, 17f) }.Select(p => f.GetRespectivePosition(new Vector3(p.Item1, 0, p.Item2))));
	}
}

// The rules of the championship, the cup's pools and rounds, and the TK Trophy.
using System.Linq;
using Xunit;
using R = Championship.ResultType;

public class Tournaments : Game
{
	public Tournaments() => Tables();

	static Match.ResultType Result(char c) => c == 'W' ? Match.ResultType.Won : c == 'D' ? Match.ResultType.Draw : c == 'L' ? Match.ResultType.Lost : Match.ResultType.Pending;

	static void Play(Match[] ms, string results)
	{
		for (int i = 0; i < ms.Length; i++) ms[i].matchResult = Result(results[i]);
	}

	// Points bands out of six matches (win 3, draw 1); the league moves only once every match is played, and never
	// below the lowest tier.
	[Theory]
	[InlineData(LeagueType.Minor, "WWDLLL", R.Relegation, LeagueType.Entry)]
	[InlineData(LeagueType.University, "LLLLLL", R.Relegation, LeagueType.University)]
	[InlineData(LeagueType.Minor, "WWDDLL", R.Standby, LeagueType.Minor)]
	[InlineData(LeagueType.Minor, "WWWWWL", R.Promotion, LeagueType.Honor)]
	[InlineData(LeagueType.Minor, "WWWWW-", R.Promotion, LeagueType.Minor)]
	[InlineData(LeagueType.Major, "WWWWLL", R.Standby, LeagueType.Major)]
	[InlineData(LeagueType.Major, "WWWWWL", R.Champion, LeagueType.Major)]
	public void ChampionshipBands(LeagueType league, string results, R expected, LeagueType after)
	{
		GameVariables.currentUser = new FHGUser("A") { currentLeague = league };
		var c = new Championship(TeamOf(league), league, Gender.Male);
		Assert.Equal(3, c.matches.Take(3).Select(m => m.computerTeamName).Distinct().Count());
		Play(c.matches, results);
		Assert.Equal(results.Contains('-') ? Championship.ChampionshipStatus.Playing : Championship.ChampionshipStatus.Ended, c.GetStatus());
		c.GetStatus(); // asked again, as the test scene does on every input
		Assert.Equal(expected, c.GetResult());
		Assert.Equal(after, GameVariables.currentUser.currentLeague);
		Assert.Equal(expected == R.Relegation && league != after, c.HasRelegationOccured());
	}

	// 12 to 14 points outside Major: a play-off against the first two teams drawn or lost to; 4 points of it promote.
	[Theory]
	[InlineData("WD", R.Promotion, LeagueType.Honor)]
	[InlineData("DD", R.Standby, LeagueType.Minor)]
	public void ChampionshipPlayOff(string playOff, R expected, LeagueType after)
	{
		GameVariables.currentUser = new FHGUser("A") { currentLeague = LeagueType.Minor };
		var c = new Championship(TeamOf(LeagueType.Minor), LeagueType.Minor, Gender.Male);
		Play(c.matches, "WDWWLW");
		var rivals = new[] { c.matches[1].computerTeamName, c.matches[4].computerTeamName };
		Assert.Equal(Championship.ChampionshipStatus.PlayingPlayOff, c.GetStatus());
		Assert.Equal(R.Playoff, c.GetResult());
		Assert.Equal(rivals, c.matches.Select(m => m.computerTeamName));
		Assert.Same(c.matches[0], c.GetNextMatch());
		Play(c.matches, playOff);
		Assert.Equal(Championship.ChampionshipStatus.Ended, c.GetStatus());
		c.GetStatus();
		Assert.Equal(expected, c.GetResult());
		Assert.Equal(after, GameVariables.currentUser.currentLeague);
	}

	static Pool NewPool(out Team[] teams)
	{
		teams = Enumerable.Range(0, 6).Select(i => GameVariables.GetHockeyTeam(i, Gender.Male)).ToArray();
		return new Pool(teams, PoolType.PoolA, Gender.Male);
	}

	// Five days of three matches: every pair meets once, every team plays each day, the first team is the home side
	// of its match each day; the user's result is kept, the others' are drawn, and every match counts in the table.
	[Fact]
	public void PoolFixtures()
	{
		var pool = NewPool(out var teams);
		var pairs = pool.poolMatches.Select(m => string.Join("-", new[] { m.userTeamName, m.computerTeamName }.OrderBy(n => n))).ToArray();
		Assert.Equal(15, pairs.Distinct().Count());
		for (int day = 1; day <= 5; day++)
		{
			var ms = pool.poolMatches.Skip(day * 3 - 3).Take(3).ToArray();
			Assert.Equal(6, ms.SelectMany(m => new[] { m.userTeamName, m.computerTeamName }).Distinct().Count());
			var mine = pool.GetNextMatch(teams[0].teamName);
			Assert.Contains(mine, ms);
			mine.userTeamScore = 9; mine.matchResult = Match.ResultType.Won;
			pool.InputScore(mine);
			Assert.Same(mine, pool.poolMatches[day * 3 - 3 + System.Array.IndexOf(ms, mine)]);
			Assert.Equal((9, Match.ResultType.Won), (mine.userTeamScore, mine.matchResult));
			Assert.All(ms.Where(m => m != mine), m => Assert.Equal(Match.ResultType.BotTeams, m.matchResult));
		}
		Assert.All(pool.poolTeams, t => Assert.Equal(5, t.matchPlayed));
		Assert.Equal((15, 45), pool.poolTeams.Where(t => t.refTeamName == teams[0].teamName).Select(t => (t.points, t.goalFor)).Single());
		Assert.Equal(pool.poolMatches.Sum(m => m.userTeamScore + m.computerTeamScore), pool.poolTeams.Sum(t => t.goalFor));
		Assert.Equal(teams[0].teamName, pool.GetBestTwoTeams(Gender.Male)[0].teamName);
	}

	// Standings: points first, then goal difference, then goals for.
	[Fact]
	public void PoolStandings()
	{
		var pool = NewPool(out var teams);
		int[][][] games = {
			new[] { new[] { 9, 0 }, new[] { 0, 1 }, new[] { 0, 1 } }, // 3 points, difference 7
			new[] { new[] { 1, 0 }, new[] { 0, 0 } },                  // 4 points, difference 1
			new[] { new[] { 2, 0 } },                                  // 3 points, difference 2, 2 for
			new[] { new[] { 3, 1 } },                                  // 3 points, difference 2, 3 for
			new[] { new[] { 0, 0 } },                                  // 1 point
			new int[0][] };
		for (int i = 0; i < 6; i++)
			foreach (var g in games[i]) pool.poolTeams[i].UpdateData(g[0], g[1]);
		Assert.Equal(new[] { 3, 4, 3, 3, 1, 0 }, pool.poolTeams.Select(t => t.points));
		var best = pool.GetBestTwoTeams(Gender.Male);
		Assert.Equal(new[] { 1, 0, 3, 2, 4, 5 }.Select(i => teams[i].teamName), pool.poolTeams.Reverse().Select(t => t.refTeamName));
		Assert.Equal(new[] { teams[1], teams[0] }, best);
	}

	// The cup: pool A holds the user's team; the top two of each pool cross over in the semifinals; losing the group,
	// the semifinal or the final ends it Lost, winning the final Won. stage: where the user loses (3: never).
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void Cup(int lose)
	{
		UnityEngine.Random.InitState(lose * 5);
		var user = TeamOf(LeagueType.Minor);
		var cup = new FHGCup(user, Gender.Male);
		Assert.Equal(12, cup.poolCollection.SelectMany(p => p.poolTeams).Select(t => t.refTeamName).Distinct().Count());
		for (int day = 1; day <= 7 && cup.cupResult == FHGCup.CupResult.Playing; day++)
		{
			var m = cup.GetNextMatch();
			Assert.Equal(user.teamName, m.userTeamName);
			bool win = lose != (day <= 5 ? 0 : day - 5);
			m.userTeamScore = win ? 9 : 0; m.computerTeamScore = win ? 0 : 9;
			m.matchResult = win ? Match.ResultType.Won : Match.ResultType.Lost;
			cup.SaveMatchScore(m);
			if (day == 5 && win)
			{
				var a = cup.poolCollection[0].poolTeams.Reverse().ToArray();
				var b = cup.poolCollection[1].poolTeams.Reverse().ToArray();
				Assert.Equal(FHGCup.CupStatus.SemifinalMatch, cup.cupStatus);
				Assert.Equal(new[] { a[0].refTeamName, b[1].refTeamName, a[1].refTeamName, b[0].refTeamName },
					cup.semifinalMatch.SelectMany(s => new[] { s.userTeamName, s.computerTeamName }));
			}
			if (day == 6 && win)
			{
				var other = cup.semifinalMatch[1];
				Assert.Equal(other.userTeamScore > other.computerTeamScore ? other.userTeamName : other.computerTeamName, cup.finalMatch.computerTeamName);
			}
		}
		Assert.Equal(lose == 3 ? FHGCup.CupResult.Won : FHGCup.CupResult.Lost, cup.cupResult);
		Assert.Equal(lose == 0 ? FHGCup.CupStatus.GroupMathc : FHGCup.CupStatus.FinalMatch, cup.cupStatus);
	}

	// The TK Trophy: sixteen teams, the user's match first in each round; winners pair off in order, 8, 4, 2, 1
	// matches; a loss ends it Lost, winning the final Won.
	[Theory]
	[InlineData(1)]
	[InlineData(4)]
	public void TkTrophyRounds(int rounds)
	{
		var user = TeamOf(LeagueType.Entry, 2, Gender.Female);
		var tk = new TkTrophy(user, Gender.Female);
		Assert.Equal(16, tk.matches18.SelectMany(m => new[] { m.userTeamName, m.computerTeamName }).Distinct().Count());
		var sizes = new[] { 8, 4, 2, 1 };
		for (int r = 0; r < 4 && tk.GetResult() == TkTrophy.Result.Playing; r++)
		{
			var round = new[] { tk.matches18, tk.matches14, tk.semifinalMatches, tk.finalMatch }[r];
			Assert.Equal(sizes[r], round.Length);
			Assert.Same(round[0], tk.GetNextMatch());
			Assert.Equal(user.teamName, round[0].userTeamName);
			bool win = r < rounds - 1 || rounds == 4;
			round[0].userTeamScore = win ? 3 : 0; round[0].computerTeamScore = win ? 0 : 3;
			round[0].matchResult = win ? Match.ResultType.Won : Match.ResultType.Lost;
			tk.Eavluate();
			if (win && r < 3)
			{
				var next = new[] { tk.matches14, tk.semifinalMatches, tk.finalMatch }[r];
				var winners = round.Select(m => m.userTeamScore > m.computerTeamScore ? m.userTeamName : m.computerTeamName);
				Assert.Equal(winners, next.SelectMany(m => new[] { m.userTeamName, m.computerTeamName }));
			}
		}
		Assert.Equal(TkTrophy.TkTrophyStatus.ended, tk.GetStatus());
		Assert.Equal(rounds == 4 ? TkTrophy.Result.Won : TkTrophy.Result.Lost, tk.GetResult());
	}
}

// The jobs that play matches: friendly, championship, cup, TK Trophy, penalty shootout, and the match itself.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Matches : Game
{
	// Job 3: a friendly of the chosen team, gender, place, opponent and formation; its summary, and its goals counted in
	// the hall of fame.
	[Fact]
	public void Friendly()
	{
		UnityEngine.Random.InitState(2); // a match with goals to count
		ToMainMenu();
		Click("mm_playFrndlyBtn");
		Click("uts_nextCountryBtn");
		Click("uts_genderNextBtn");
		Click("uts_homeAbroadNextBtn");
		Assert.Equal(("Australia", "Women", "Abroad"), (Text("uts_countryName"), Text("uts_genderText"), Text("uts_homeAbroadText")));
		Click("uts_selectBtn");
		for (int i = 0; i < 5; i++) Click("ots_nextCountryBtn", 0.1f);
		Assert.Equal("Egypt", Text("ots_countryName"));
		Click("ots_selectBtn");
		Click("form_nextBtn");
		Click("form_playBtn");
		var m = PlayMatch();
		Assert.Equal(("Australia", "Egypt", Gender.Female, Match.MatchLocation.Abroad, TeamFormation.F31),
			(m.userTeamName, m.computerTeamName, m.gender, m.matchLocation, m.formation));
		Assert.True(Shown("matchSummaryWindow"));
		Assert.Equal(("Australia vs. Egypt", m.userTeamScore + "-" + m.computerTeamScore), (Text("msum_countryNamesTxt"), Text("msum_scoreBoardTxt")));
		Click("msum_continueBtn");
		Assert.True(Shown("mainMenuWindow"));
		var user = FHGUserContainer.Load().UserDataCollection[0];
		Assert.Equal((m.userTeamScore, m.computerTeamScore), (user.HOF_GoalFor, user.HOF_GoalAgainst));
		Assert.NotEqual(0, m.userTeamScore + m.computerTeamScore);
	}

	// The menu's quick match: Australia against Belgium, women, a friendly, played to its summary.
	[Fact]
	public void QuickMatch()
	{
		ToMainMenu();
		Click("mm_quickMatchBtn");
		var m = PlayMatch();
		Assert.Equal(("Australia", "Belgium", Gender.Female, Match.MatchType.Friendly), (m.userTeamName, m.computerTeamName, m.gender, m.matchType));
		Assert.Equal(("Australia vs. Belgium", m.userTeamScore + "-" + m.computerTeamScore), (Text("msum_countryNamesTxt"), Text("msum_scoreBoardTxt")));
	}

	// Job 8: in a match started from the menu the ad boards show the downloaded images; the clock waits for the user's
	// centre pass, the action button passes, the joystick runs the active player, the camera view is kept; at the
	// first half's end the break is skipped to a fresh clock; the score board follows the goals to the game over,
	// which goes back to the menu.
	[Fact]
	public void InTheMatch()
	{
		Serve(("imagelist.xml", ImageList(("splash", 1), ("board", 1))), ("splash", "s"), ("board", "ad board"));
		ToMainMenu();
		Click("mm_playFrndlyBtn");
		Click("uts_selectBtn");
		Click("ots_selectBtn");
		Click("form_playBtn");
		Assert.True(Until(() => Engine.CurrentScene == GameConstants.gameScene, 5));
		Engine.Run(5);
		Assert.All(One<AdBoardImageLoader>().adBoardColllection.GetComponentsInChildren<Renderer>(),
			r => Assert.Equal("ad board", System.Text.Encoding.UTF8.GetString(((Texture2D)r.material.mainTexture).bytes)));
		var ball = ObjectReferenceList.instance.theBall.transform;
		Assert.Equal(("34:59", StaticData.userTag), (Text("timeText"), ball.root.tag));
		Tap();
		Assert.True(Until(() => ball.parent == null, 1));
		Engine.Run(1);
		Assert.NotEqual("34:59", Text("timeText"));

		var runner = GameManager.instance.teamA.GetActivePlayer().transform;
		float x = runner.position.x;
		Stick(1, 0, 1);
		Assert.True(runner.position.x > x + 1);

		Click("cameraViewButton", 0.1f);
		Assert.Matches(@"camera\s+int\s+1", Saved("PlayerPrefs.txt"));

		for (int i = 0; i < 200 && !Referee.instance.halfTimeMenuWindow.activeInHierarchy; i++) { Tap(); Engine.Run(1); }
		// In the break the side camera drifts along the pitch, at its height.
		var cam = CameraScript.instance.transform.position;
		Engine.Run(8);
		Assert.Equal((cam.x, cam.y), (CameraScript.instance.transform.position.x, CameraScript.instance.transform.position.y));
		Assert.NotEqual(cam.z, CameraScript.instance.transform.position.z);
		var m = GameVariables.onlineMatch;
		Assert.Equal(m.userTeamScore + "-" + m.computerTeamScore, Text("scoreText"));
		Click("skipButton", 3);
		Assert.False(Referee.instance.halfTimeMenuWindow.activeInHierarchy);
		Assert.StartsWith("3", Text("timeText"));
		PlayMatch();
		Assert.Equal(m.userTeamScore + "-" + m.computerTeamScore, Text("msum_scoreBoardTxt"));
	}

	// Job 7: the penalty shootout mode goes from the two teams straight to a shootout, which the user shoots and
	// keeps; it ends undrawn, back at the menu's summary.
	[Fact]
	public void PenaltyShootout()
	{
		ToMainMenu();
		Click("mm_playPenaltyBtn");
		Click("uts_selectBtn");
		Click("ots_nextCountryBtn");
		Click("ots_selectBtn");
		Assert.True(Until(() => Engine.CurrentScene == GameConstants.gameScene, 5));
		Assert.True(Until(() => Referee.instance.penaltyScoreBoard.activeInHierarchy, 8));
		var m = PlayMatch();
		Assert.Equal((Match.MatchType.PenaltyShootout, "Argentina", "Australia"), (m.matchType, m.userTeamName, m.computerTeamName));
		Assert.NotEqual(m.userTeamScore, m.computerTeamScore);
		Assert.Equal(m.userTeamScore + "-" + m.computerTeamScore, Text("msum_scoreBoardTxt"));
		Click("msum_continueBtn");
		Assert.True(Shown("mainMenuWindow"));
	}

	// A profile kept from an earlier launch, with the championship, cup or trophy it left unfinished.
	static FHGUser Kept(System.Action<FHGUser> state)
	{
		Tables();
		var all = new FHGUserContainer();
		all.UserDataCollection.Add(new FHGUser("Default Player") { currentLeague = LeagueType.Minor });
		state(GameVariables.currentUser = all.UserDataCollection[0]);
		all.Save();
		GameVariables.currentUser = null;
		return all.UserDataCollection[0];
	}

	static string Row(string row) => string.Join(" ", Find<Transform>(row).GetComponentsInChildren<Text>().Select(t => t.text));

	// Job 4: a championship left after five matches goes on where it was, with its schedule, points and standing; with
	// three points from five, the last match cannot save it: the result is relegation to the tier below.
	[Fact]
	public void Championship()
	{
		var c = Kept(u =>
		{
			u.currentChampionship = new Championship(TeamOf(LeagueType.Minor), LeagueType.Minor, Gender.Male);
			for (int i = 0; i < 5; i++)
			{
				var m = u.currentChampionship.matches[i];
				(m.userTeamScore, m.matchResult) = i == 0 ? (2, Match.ResultType.Won) : (0, Match.ResultType.Lost);
			}
			u.currentChampionship.GetStatus();
		}).currentChampionship.matches.Select(m => m.userTeam.teamTag + " " + m.computerTeam.teamTag).ToArray();
		ToMainMenu();
		Click("mm_playChampBtn");
		Assert.True(Shown("championshipWindow"));
		Assert.Equal(("Division 3", c[0] + " 2 - 0 Won", c[5] + " vs. On Day 6"), (Text("champ_titleTxt"), Row("Game1"), Row("Game6")));
		Click("champ_classementBtn");
		Assert.Equal(("3 Points", "You need 5 more points to hold in division"), (Text("champ_classementPointTxt"), Text("champ_classementTxt")));
		Click("champ_nextBtn");
		Click("form_playBtn");
		PlayMatch();
		Click("msum_continueBtn");
		Assert.True(Shown("championshipResultWindow"));
		Assert.Equal("You have been Relegated", Text("champRes_message"));
		var user = FHGUserContainer.Load().UserDataCollection[0];
		Assert.Equal((LeagueType.Entry, 1, null), (user.currentLeague, user.HOF_SeasonPlayed, user.currentChampionship));
		Click("champRes_continueBtn");
		Assert.Equal("Division 4", Text("mm_userCurDivisionTxt"));
	}

	// Job 5: a new cup shows its pool's days and classement; the user's group match is played, the day's other matches
	// drawn, and the table counts them; left and launched again, the cup goes on at its day.
	[Fact]
	public void Cup()
	{
		ToMainMenu();
		Click("mm_playCupBtn");
		Click("gender_continue");
		Click("uts_selectBtn");
		var cup = GameVariables.currentUser.cup;
		Assert.Equal(("Group Round", "Day 1"), (Text("cup_titleTxt"), Text("cup_scheduleDayTxt")));
		Assert.Equal(cup.poolCollection[0].poolMatches[1].userTeamName + " " + cup.poolCollection[0].poolMatches[1].computerTeamName + " vs.", Row("Match2"));
		Click("cup_nextday");
		Assert.Equal("Day 2", Text("cup_scheduleDayTxt"));
		Click("cup_prevDay");
		Click("cup_nextBtn");
		Click("form_playBtn");
		var m = PlayMatch();
		Click("msum_continueBtn");
		Assert.True(Shown("fhgCupScheduleWindow"));
		Assert.Equal("Day 2", Text("cup_scheduleDayTxt"));
		Click("cup_prevDay");
		Assert.Equal(m.userTeamName + " " + m.computerTeamName + " " + m.userTeamScore + "-" + m.computerTeamScore, Row("Match1"));
		Click("cup_classementBtn");
		var table = Enumerable.Range(1, 6).Select(i => Row("Row" + i).Split(' ')).ToArray();
		Assert.All(table, r => Assert.Equal("1", r[^8]));
		var mine = table.Single(r => string.Join(" ", r).Contains(m.userTeamName));
		Assert.Equal((m.userTeamScore.ToString(), m.computerTeamScore.ToString()), (mine[^4], mine[^3]));

		Quit();
		ToMainMenu();
		Click("mm_playCupBtn");
		Assert.Equal("Do you want to continue previous CUP?", Message());
		Click("yes");
		Assert.Equal(("Group Round", "Day 2"), (Text("cup_titleTxt"), Text("cup_scheduleDayTxt")));
		Click("cup_prevDay");
		Assert.Equal("Day 1", Text("cup_scheduleDayTxt"));
	}

	static string[] Texts(string parent) => Find<Transform>(parent).GetComponentsInChildren<Text>().Select(t => t.text).ToArray();

	// Job 6: a TK Trophy kept after its first round goes on: all sixteen teams' first-round results, the quarter-finals
	// drawn from the winners, the user's first; its next match either brings the semifinal, the user's team first in
	// it, or ends the trophy lost.
	[Fact]
	public void TkTrophy()
	{
		var tk = Kept(u =>
		{
			u.currentTkTrophy = new TkTrophy(TeamOf(LeagueType.Entry), Gender.Male);
			(u.currentTkTrophy.matches18[0].userTeamScore, u.currentTkTrophy.matches18[0].matchResult) = (3, Match.ResultType.Won);
			u.currentTkTrophy.Eavluate();
		}).currentTkTrophy;
		string Tags(Match m) => m.userTeam.teamTag + (m.matchResult == Match.ResultType.Pending ? " vs. " : " " + m.userTeamScore + "-" + m.computerTeamScore + " ") + m.computerTeam.teamTag;
		ToMainMenu();
		Click("mm_playTkTrophyBtn");
		Assert.Equal("Do you want to continue previous game?", Message());
		Click("yes");
		Assert.Equal(tk.matches18.Select(Tags), Texts("tkTrophy_matches18"));
		Assert.Equal(tk.matches14.Select(Tags), Texts("tkTrophy_matches14"));
		Assert.Equal("Match1 vs. Match2", Texts("tkTrophy_matches12")[0]);
		Click("tkTrophy_next");
		Click("form_playBtn");
		var m = PlayMatch();
		Click("msum_continueBtn");
		if (m.userTeamScore > m.computerTeamScore)
			Assert.StartsWith(tk.matches14[0].userTeam.teamTag + " vs. ", Texts("tkTrophy_matches12")[0]);
		else
		{
			Assert.Equal("You lost the game!", Text("tkTrophyRes_message_lost"));
			Assert.Null(FHGUserContainer.Load().UserDataCollection[0].currentTkTrophy);
		}
	}
}

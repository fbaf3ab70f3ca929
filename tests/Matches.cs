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
		ToMainMenu();
		Click("mm_playFrndlyBtn");
		Click("uts_nextCountryBtn");
		Click("uts_genderNextBtn");
		Click("uts_homeAbroadNextBtn");
		Assert.Equal(("Australia", "Women", "Abroad"), (Text("uts_countryName"), Text("uts_genderText"), Text("uts_homeAbroadText")));
		Click("uts_selectBtn");
		Click("ots_nextCountryBtn");
		Click("ots_nextCountryBtn");
		Assert.Equal("Belgium", Text("ots_countryName"));
		Click("ots_selectBtn");
		Click("form_nextBtn");
		Click("form_playBtn");
		var m = PlayMatch();
		Assert.Equal(("Australia", "Belgium", Gender.Female, Match.MatchLocation.Abroad, TeamFormation.F31),
			(m.userTeamName, m.computerTeamName, m.gender, m.matchLocation, m.formation));
		Assert.True(Shown("matchSummaryWindow"));
		Assert.Equal(("Australia vs. Belgium", m.userTeamScore + "-" + m.computerTeamScore), (Text("msum_countryNamesTxt"), Text("msum_scoreBoardTxt")));
		Click("msum_continueBtn");
		Assert.True(Shown("mainMenuWindow"));
		var user = FHGUserContainer.Load().UserDataCollection[0];
		Assert.Equal((m.userTeamScore, m.computerTeamScore), (user.HOF_GoalFor, user.HOF_GoalAgainst));
		Assert.True(m.userTeamScore + m.computerTeamScore > 0);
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
		var stick = One<Joystick>().GetComponent<GUITexture>().GetScreenRect();
		float x = runner.position.x;
		Input.SetTouch(0, stick.center);
		Engine.Run(0.1f);
		Input.SetTouch(0, stick.center + new Vector2(stick.width / 2 - 1, 0));
		Engine.Run(1);
		Input.ReleaseTouch(0);
		Assert.True(runner.position.x > x + 1, runner.position.x + " " + x);

		Click("cameraViewButton", 0.1f);
		Assert.Matches(@"camera\s+int\s+1", Saved("PlayerPrefs.txt"));

		for (int i = 0; i < 100 && !Referee.instance.halfTimeMenuWindow.activeInHierarchy; i++) { Tap(); Engine.Run(1); }
		var m = GameVariables.onlineMatch;
		Assert.Equal(m.userTeamScore + "-" + m.computerTeamScore, Text("scoreText"));
		Click("skipButton", 3);
		Assert.False(Referee.instance.halfTimeMenuWindow.activeInHierarchy);
		Assert.StartsWith("3", Text("timeText"));
		PlayMatch();
		Assert.Equal(m.userTeamScore + "-" + m.computerTeamScore, Text("msum_scoreBoardTxt"));
	}
}

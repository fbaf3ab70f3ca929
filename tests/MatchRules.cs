// The rules the match rests on: the shootout's order and end, and who may take the ball.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchRules : Game
{
	static GameObject Ball => ObjectReferenceList.instance.theBall;

	// A shootout board's five marks: S a goal, m a miss, b not taken.
	static string Board(int b) => string.Concat(Referee.instance.penaltyScoreBoard.transform.Find("Board" + b + "/GoalPanel")
		.GetComponentsInChildren<Image>().Select(i => i.sprite.name[0]));

	// Kicks alternate from the user's; the board marks goals and misses; the shootout ends as soon as the trailing side
	// cannot catch up, or, after a level first five each, at the first pair of kicks that differs.
	// outcomes: one letter a kick, G a goal, M a miss; the shootout must end after the last.
	[Theory]
	[InlineData("MMGMMMGM", "mSmSb", "mmmmb")]
	[InlineData("MMMMMMMMMMGM", "Sbbbb", "mbbbb")]
	public void ShootoutOrderAndEnd(string outcomes, string userBoard, string computerBoard)
	{
		var m = StartMatch(Match.MatchType.PenaltyShootout, false);
		string order = "";
		foreach (char o in outcomes)
		{
			Assert.True(Until(() => Text("penaltyCountDownTxt") == "5", 8), "no kick after " + order);
			string shooter = Ball.transform.root.tag;
			order += shooter[0];
			if (o == 'G' && shooter == StaticData.userTag) m.userTeamScore++;
			else if (o == 'G') m.computerTeamScore++;
			Referee.instance.JobsToDoAfterPenaltyShoot(o == 'G');
			Engine.Run(0.5f);
		}
		Engine.Run(2);
		Assert.Equal(string.Concat(outcomes.Select((_, i) => i % 2 == 0 ? 'U' : 'C')), order);
		Assert.Equal((userBoard, computerBoard), (Board(1), Board(2)));
		bool kick = false;
		Assert.True(Until(() => Engine.CurrentScene == "SceneLoader" || (kick |= Text("penaltyCountDownTxt") == "5"), 4));
		Assert.False(kick);
	}

	// The user keeps goal at the computer's kicks: the keeper dives as the user chose (front, left or right), so of the
	// three choices against the same kick exactly one saves it.
	[Fact]
	public void ShootoutKeeping()
	{
		var saves = new[] { "", "defendLeftButton", "defendRightButton" }.Count(dive =>
		{
			Quit();
			UnityEngine.Random.InitState(7);
			var m = StartMatch(Match.MatchType.PenaltyShootout, false);
			Assert.True(Until(() => Text("penaltyCountDownTxt") == "5", 8));
			Referee.instance.JobsToDoAfterPenaltyShoot(false);
			Engine.Run(0.5f);
			Assert.True(Until(() => Text("penaltyCountDownTxt") == "5", 8));
			if (dive != "") Click(dive, 0);
			Engine.Run(8);
			return m.computerTeamScore == 0;
		});
		Assert.Equal(1, saves);
	}

	// A ball out (put well beyond the lines, out of the players' reach) goes to the side that did not touch it last: over a side line from where it left; over an end line a
	// corner when the defenders put it out, else from the defending keeper's place (ex NaN: the user's first spawn point).
	[Theory]
	[InlineData(20, 0, "User", "Computer", 10.9f, 0)]
	[InlineData(5, -25, "User", "Computer", 10.5f, -15.5f)]
	[InlineData(5, -25, "Computer", "User", float.NaN, 0)]
	[InlineData(-5, 25, "Computer", "User", -10.5f, 15.5f)]
	public void BallOut(float x, float z, string touched, string restarts, float ex, float ez)
	{
		StartMatch(Match.MatchType.Friendly);
		Assert.True(Until(() => Ball.transform.root.tag == StaticData.userTag, 6));
		Tap();
		Engine.Run(1);
		var ball = ObjectReferenceList.instance.theBallComponent;
		var team = touched == StaticData.userTag ? GameManager.instance.teamA : GameManager.instance.teamB;
		ball.FreeBall();
		Ball.transform.parent = team.GetActivePlayer().GetBallHolder();
		ball.SetBallPosition(new Vector3(x, 0, z));
		Assert.True(Until(() => Ball.transform.root.tag == restarts, 3));
		var at = float.IsNaN(ex) ? GameManager.instance.teamA.spawnPoints[0].position : new Vector3(ex, 0, ez);
		var thrower = Ball.transform.root.position;
		Assert.True(new Vector2(thrower.x - at.x, thrower.z - at.z).magnitude < 1, thrower + " " + at);
	}

	// A shot from inside the circle is weighed as the shooter's attack against the defending keeper: a Major side
	// shooting at a University keeper has the difference 4. The shot scores: the ball runs on into the goal until its
	// net stops it, and no ball out follows the goal.
	[Fact]
	public void ShotOnGoal()
	{
		Tables();
		GameVariables.onlineMatch = new Match(TeamOf(LeagueType.Major), TeamOf(LeagueType.University), Match.MatchType.Friendly, Gender.Male, true);
		Load(GameConstants.gameScene, 1);
		Assert.True(Until(() => Ball.transform.root.tag == StaticData.userTag, 6));
		var shooter = Ball.transform.root.GetComponent<PlayerAI>();
		Vector3 goal = ObjectReferenceList.instance.computerGoalPost.position;
		shooter.transform.position = new Vector3(goal.x, 0, goal.z - 4);
		shooter.ShootBall(110, new Vector2(0, 1));
		var banner = InGameBanner.instance.infoText;
		float deepest = 0;
		Assert.False(Until(() => (deepest = Mathf.Max(deepest, Ball.transform.position.z)) > 0 && banner.isActiveAndEnabled && banner.text == "OUTSIDE", 4));
		Assert.Equal("1-0", Text("scoreText"));
		Assert.InRange(deepest, 16.8f, 17.3f);
		Assert.Contains("Difference 4,", Log);
	}

	// The computer's carrier, with a user player 4 m ahead, passes (when it does not dribble) to the teammate ahead
	// nearest the user's goal among those at least 15 m away; with none such, it plays the ball straight ahead.
	// Far: the first two teammates far ahead, the first of them farther from the goal. Else every teammate is near and
	// ahead.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AIPass(bool farMates)
	{
		Tables();
		GameVariables.onlineMatch = new Match(TeamOf(LeagueType.Major), TeamOf(LeagueType.University), Match.MatchType.Friendly, Gender.Male, true);
		Load(GameConstants.gameScene, 1);
		Assert.True(Until(() => Ball.transform.root.tag == StaticData.userTag, 6));
		Tap();
		Engine.Run(1);
		var carrier = GameManager.instance.teamB.GetActivePlayer();
		PlayerAI[] Team(string tag) => Engine.AllObjects().Where(g => g.tag == tag).Select(g => g.GetComponent<PlayerAI>()).Where(p => p != null).ToArray();
		var mates = Team(StaticData.computerTag).Where(p => p != carrier).ToArray();
		var users = Team(StaticData.userTag);
		var spot = new Vector3(0, 0, farMates ? 8 : 0);
		var at = new[] { (-8, -6), (5, -9), (-3, 5), (3, 5), (-6, 3), (6, 3) }.Select(p => new Vector3(p.Item1, 0, p.Item2)).ToArray();
		var ahead = new[] { (-4, 3), (4, 3), (-7, 5), (7, 5), (-2, 9), (2, 9) }.Select(p => new Vector3(p.Item1, 0, p.Item2)).ToArray();
		var ball = ObjectReferenceList.instance.theBallComponent;
		bool passed = false;
		var facing = Vector3.zero;
		for (int k = 0; k < users.Length && !passed; k++)
		{
			carrier.transform.position = spot;
			for (int i = 0; i < mates.Length; i++) mates[i].transform.position = at[i];
			for (int i = 0; i < users.Length; i++) users[i].transform.position = new Vector3(i * 3 - 8, 0, 15);
			ball.FreeBall();
			ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
			Ball.transform.parent = carrier.GetBallHolder();
			Ball.transform.localPosition = Vector3.zero;
			Engine.Run(0.4f);
			carrier.transform.position = spot;
			facing = carrier.transform.forward;
			users[k].transform.position = spot + facing * 4;
			if (!farMates) for (int i = 0; i < mates.Length; i++) mates[i].transform.position = spot + Quaternion.LookRotation(facing) * ahead[i];
			passed = Until(() => Ball.transform.parent == null, 1.5f);
		}
		var from = Ball.transform.position;
		var aim = farMates ? mates[1].transform.position - from : facing;
		Engine.Run(0.2f);
		var v = Ball.transform.position - from;
		Assert.True(Vector3.Angle(new Vector3(v.x, 0, v.z), new Vector3(aim.x, 0, aim.z)) < 10, v + " " + aim);
	}

	// Nothing in the half-time break starts the clock, ends the match or moves the ball: not a ball-out restart still
	// pending when the first half ends (the user's throw by a tap in the break, the reset after the computer's throw),
	// nor a ball out or at a goal in the break itself (touched ""). The second half starts after the skip, with the
	// ball-out check armed again.
	[Theory]
	[InlineData("Computer", 20, 0)]
	[InlineData("User", 20, 0)]
	[InlineData("", 20, 0)]
	[InlineData("", 0, 15.2f)]
	public void HalfTimeAfterBallOut(string touched, float x, float z)
	{
		StartMatch(Match.MatchType.Friendly);
		for (int i = 0; i < 1500 && string.CompareOrdinal(Text("timeText"), "00:10") >= 0; i++) { if (i % 10 == 0) Tap(); Engine.Run(0.1f); }
		// That team's player puts it out over a side line; the other team throws it in.
		var team = touched == StaticData.userTag ? GameManager.instance.teamA : GameManager.instance.teamB;
		var ball = ObjectReferenceList.instance.theBallComponent;
		bool placed = touched == "";
		Assert.True(Until(() =>
		{
			if (!placed)
			{
				ball.FreeBall();
				Ball.transform.parent = team.GetActivePlayer().GetBallHolder();
				ball.SetBallPosition(new Vector3(x, 0, z));
				placed = Ball.transform.position.x == x;
			}
			return Referee.instance.halfTimeMenuWindow.activeInHierarchy;
		}, 8));
		if (touched == "")
		{
			ball.FreeBall();
			ball.SetBallPosition(new Vector3(x, 0, z));
		}
		var at = Ball.transform.position;
		Tap();
		Engine.Run(5);
		Assert.Equal("00:00", Text("timeText"));
		var now = Ball.transform.position;
		// A tap may turn the holder, and the ball in its hand with it.
		Assert.True(new Vector2(now.x - at.x, now.z - at.z).magnitude < 0.5f, at + " " + now);
		Click("skipButton", 4);
		Assert.StartsWith("34:", Text("timeText"));
		ball.FreeBall();
		ball.SetBallPosition(new Vector3(20, 0, 0));
		Assert.True(Until(() => InGameBanner.instance.infoText.text == "OUTSIDE", 1));
	}

	// A shot still pending when a restart hands the ball on never lands: not another player's on a shootout kicker's
	// ball, nor the new holder's own on the centre pass, which the user's tap then plays.
	[Fact]
	public void PendingShotAfterRestart()
	{
		StartMatch(Match.MatchType.PenaltyShootout, false);
		Assert.True(Until(() => Text("penaltyCountDownTxt") == "5", 8));
		var kicker = Ball.transform.root;
		Engine.AllObjects().First(g => g.tag == StaticData.computerTag && g.GetComponent<PlayerAI>() != null)
			.GetComponent<MovementControler>().ShootBall(500, Vector3.forward, false);
		Engine.Run(1);
		Assert.Same(kicker, Ball.transform.root);

		Quit();
		StartMatch(Match.MatchType.Friendly);
		Assert.True(Until(() => Ball.transform.root.tag == StaticData.userTag, 6));
		var holder = Ball.transform.root;
		holder.GetComponent<MovementControler>().ShootBall(500, Vector3.forward, false);
		Engine.Run(1.5f);
		Assert.Same(holder, Ball.transform.root);
		Tap();
		Assert.True(Until(() => Ball.transform.parent == null, 1));
	}

	// A keeper, turned to face the field, steps toward a ball to its side; a ball on the ground straight in front of a
	// goal has its keeper dive to the front, and the keepers keep to their goal through play.
	[Fact]
	public void Keepers()
	{
		StartMatch(Match.MatchType.Friendly);
		Assert.True(Until(() => Ball.transform.root.tag == StaticData.userTag, 6));
		Engine.Run(0.2f);
		Vector3 goal = ObjectReferenceList.instance.computerGoalPost.position;
		ObjectReferenceList.instance.theBallComponent.SetBallPosition(new Vector3(goal.x + 4, 0, goal.z - 3));
		Engine.Run(0.3f);
		Assert.InRange(ObjectReferenceList.instance.computerGoalKeeper.transform.position.x, 0.3f, 1.1f);
		ObjectReferenceList.instance.theBallComponent.SetBallPosition(new Vector3(goal.x, 0, goal.z - 1.5f));
		Engine.Run(0.2f);
		var keepers = new[] { ObjectReferenceList.instance.userGoalKeeper, ObjectReferenceList.instance.computerGoalKeeper };
		Assert.True(keepers[1].GetComponent<Animator>().GetBool("Front"));
		for (int i = 0; i < 10; i++) { Tap(); Engine.Run(1); }
		Assert.All(keepers, k => Assert.InRange(k.transform.position.x, -1.1f, 1.1f));
	}

	// A ball lying just ahead of a player's stick is his, whichever way the ball is turned. Holding the action button
	// without the ball soft-tackles; the tackle ends when the player gets the ball, and stays ended once it is gone.
	[Fact]
	public void BallAtTheStick()
	{
		StartMatch(Match.MatchType.Friendly);
		Assert.True(Until(() => Ball.transform.root.tag == StaticData.userTag, 6));
		Tap();
		var ball = ObjectReferenceList.instance.theBallComponent;
		Engine.Run(1);
		var taker = Engine.AllObjects().First(g => g.tag == StaticData.computerTag && g.GetComponent<PlayerAI>() != null).transform;
		taker.position = new Vector3(-8, 0, 10);
		var spot = taker.TransformPoint(new Vector3(0.3f, 0, 1.6f));
		Assert.True(Until(() => { ball.SetBallPosition(spot); return Ball.transform.parent == null; }, 1));
		ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Ball.transform.rotation = taker.rotation;
		Engine.Frame();
		Engine.Frame();
		// The catch has begun: the ball is held still for the taker's hands.
		Assert.True(ball.GetComponent<Rigidbody>().isKinematic);
		Assert.True(Until(() => Ball.transform.root == taker, 0.2f));
		Engine.Run(0.1f);
		ball.SetBallPosition(new Vector3(10, 0, 14));
		Input.SetTouch(1, One<MultiTouchButton>().GetComponent<GUITexture>().GetScreenRect().center);
		Engine.Run(0.5f);
		var player = GameManager.instance.teamA.GetActivePlayer();
		var animator = player.GetComponent<Animator>();
		Assert.True(animator.GetBool("sTackle"));
		spot = player.transform.TransformPoint(new Vector3(0.3f, 0, 1));
		Assert.True(Until(() => { ball.SetBallPosition(spot); return Ball.transform.parent == null; }, 1));
		ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Assert.True(Until(() => Ball.transform.root == player.transform, 1));
		Engine.Run(0.1f);
		Input.ReleaseTouch(1);
		ball.SetBallPosition(new Vector3(10, 0, 14));
		Engine.Run(0.2f);
		Assert.False(animator.GetBool("sTackle"));
	}

	// Who may take the ball: its holder only while held; nobody while a pass is locked out or the ball is too fast;
	// else the taker's team gets the ball and the taker becomes its active player.
	[Fact]
	public void BallPossession()
	{
		StartMatch(Match.MatchType.Friendly);
		var ball = ObjectReferenceList.instance.theBallComponent;
		Assert.True(Until(() => Ball.transform.root.tag == StaticData.userTag, 6));
		Engine.Run(0.2f);
		var holder = Ball.transform.root;
		var rival = Engine.AllObjects().First(g => g.tag == StaticData.computerTag && g.GetComponent<PlayerAI>() != null).transform;
		Assert.False(ball.SetParent(rival));
		Assert.True(ball.SetParent(holder));
		// Free, and where no player stands.
		var players = Engine.AllObjects().Where(g => g.activeInHierarchy && g.GetComponent<PlayerAI>() != null).ToArray();
		ball.SetBallPosition(Enumerable.Range(1, 32).Select(c => Pitch().GetCoOrdinateFromPoint(c, 0f))
			.OrderBy(p => -players.Min(q => Vector3.Distance(p, q.transform.position))).First());
		ball.StopParenting();
		Assert.False(ball.SetParent(rival));
		Engine.Run(1.1f);
		ball.GetComponent<Rigidbody>().velocity = new Vector3(20, 0, 0);
		Engine.Run(0.05f);
		Assert.False(ball.SetParent(rival));
		ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Engine.Run(0.05f);
		Assert.True(ball.SetParent(rival));
		var ai = rival.GetComponent<PlayerAI>();
		Assert.Same(ai, GameManager.instance.teamB.GetActivePlayer());
		Assert.Equal(StaticData.computerTag, ball.GetLastParentTag());
	}
}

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
	// shooting at a University keeper has the difference 4.
	[Fact]
	public void ShotOdds()
	{
		Tables();
		GameVariables.onlineMatch = new Match(TeamOf(LeagueType.Major), TeamOf(LeagueType.University), Match.MatchType.Friendly, Gender.Male, true);
		Load(GameConstants.gameScene, 1);
		Assert.True(Until(() => Ball.transform.root.tag == StaticData.userTag, 6));
		var shooter = Ball.transform.root.GetComponent<PlayerAI>();
		Vector3 goal = ObjectReferenceList.instance.computerGoalPost.position;
		shooter.transform.position = new Vector3(goal.x, 0, goal.z - 4);
		shooter.ShootBall(110, new Vector2(0, 1));
		Assert.True(Until(() => Log.Contains("Difference"), 3));
		Assert.Contains("Difference 4,", Log);
	}

	// PlayerAI's obstacle check: its sphere cast from a player's chest reports another player 1.5 ahead within the
	// stopping distance, and neither the caster nor anything on a clear way.
	[Fact]
	public void PlayerInTheWay()
	{
		StartMatch(Match.MatchType.Friendly);
		var players = Engine.AllObjects().Where(g => g.activeInHierarchy && g.GetComponent<PlayerAI>() != null).ToArray();
		players[0].transform.position = new Vector3(10, 0, 0);
		players[1].transform.position = new Vector3(10, 0, 1.5f);
		Engine.Run(0.05f);
		Vector3 chest = players[0].transform.position + Vector3.up, way = players[1].transform.position - players[0].transform.position;
		float stop = StaticData.minimumObstackleStoppingDistance;
		Assert.True(Physics.SphereCast(chest, 0.5f, way, out RaycastHit hit, stop));
		Assert.Same(players[1], hit.transform.gameObject);
		Assert.False(Physics.SphereCast(chest, 0.5f, -way, out hit, stop));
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

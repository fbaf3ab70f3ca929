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
}

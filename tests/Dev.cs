// Job 15: the development scenes, each as its scene runs it.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Dev : Game
{
	[Fact]
	public void DevelopmentScenes()
	{
		// The cup run is won, the trophy run reaches its won final, the XML list is written.
		Load("WCTest");
		Assert.Matches(@"Log: FinalMatch\s+Log: Playing\s+Log: [^\n]+Pending\. 0-0\s+Log: Won\s*$", Log);
		Load("TkTrophyTest");
		Assert.Matches(@"Log: 0\. \w[\w ]* vs [\w ]+\. Result Won\. 5-1\s*$", Log);
		Load("XMLTest");
		Assert.Contains("<name>test</name>", Saved("imageText.xml"));

		// A typed result counts for the next championship match.
		Load("ChampionshipTest");
		Find<InputField>("inTxt").text = "won";
		Click("InputData");
		Assert.Equal(("Status : Playing", "Poiints 3"), (Text("status"), Text("points")));
		Assert.Contains("Result Pending", Text("nxtMatch"));
		// Played to the end (8 points stay), no next match is shown.
		foreach (var r in new[] { "won", "draw", "draw", "lost", "lost" }) { Find<InputField>("inTxt").text = r; Click("InputData"); }
		Assert.Equal(("Status : Ended", "Poiints 8", ""), (Text("status"), Text("points"), Text("nxtMatch")));

		// The grid tool: a player dragged with the mouse to cell 6 is saved in the block of the ball's cell 1.
		Load("GridBuilder");
		var cam = Camera.main;
		var field = Pitch();
		Input.SetMouse(cam.WorldToScreenPoint(field.GetCoOrdinateFromPoint(20, 0.5f)), true);
		Engine.Run(0.1f);
		Input.SetMouse(cam.WorldToScreenPoint(field.GetCoOrdinateFromPoint(6, 0.5f)), true);
		Engine.Run(0.1f);
		Input.SetMouse(Vector3.zero, false);
		Click("Save");
		var first = File.ReadAllLines(Path.Combine(Data, "Attack-F22.txt"))[0].Split(',');
		Assert.Equal(new[] { "20", "20", "6" }, first.Take(3).OrderBy(x => x));
		Assert.Equal(96, first.Count(x => x != ""));
		// Its Defence grid: four players a ball cell.
		Load("GridBuilderDefence");
		Click("Save");
		Assert.Equal(128, File.ReadAllLines(Path.Combine(Data, "Defence-F22.txt"))[0].Split(',').Count(x => x != ""));

		// The monitors run without an error.
		foreach (var s in new[] { "TimeTest", "ButtonTesting", "moveTest", "HoTweenTest", "HoTweenGUI", "FBTest", "AssertainTest",
			"UserErrorFinding", "GraphValueTesting", "HockeyPosTest" })
			Load(s, 1.5f);
		Assert.Contains("Wait ended", Log);
		Assert.DoesNotContain("Error:", Log);
	}

	// FBTest after the menu has started the SDK: its OnGUI Login button signs in and logs the id and the name.
	[Fact]
	public void FacebookLoginButton()
	{
		System.Environment.SetEnvironmentVariable("FH_FB_USER_ID", "4242");
		System.Environment.SetEnvironmentVariable("FH_FB_USER_NAME", "Ann Lee");
		ToMainMenu();
		Load("FBTest");
		GUI.Press("Login");
		Engine.Run(0.5f);
		Assert.Matches(@"Log: 4242\s+Log: Ann Lee", Log);
		Assert.Empty(GUI.buttons);
	}
}

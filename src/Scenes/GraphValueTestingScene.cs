using UnityEngine;

/// <summary>
/// The match scene with the graph feeder beside it. Started on its own, it plays the menu's quick
/// match (teams 1 and 2, women, friendly), kits left as they are.
/// </summary>
public static class GraphValueTestingScene
{
	public static void Build()
	{
		QuickMatch();
		GameSceneLayout.Build();
		Layout.Add<GraphValueTesting>("GraphValueTesting");
	}

	public static void QuickMatch()
	{
		if(GameVariables.onlineMatch != null)
			return;
		GameConstants.persistentDataPath = Application.persistentDataPath;
		GameVariables.InitializeVariables();
		GameVariables.onlineMatch = new Match(GameVariables.GetHockeyTeam(1, Gender.Female),
			GameVariables.GetHockeyTeam(2, Gender.Female), Match.MatchType.Friendly, Gender.Female, false);
	}
}

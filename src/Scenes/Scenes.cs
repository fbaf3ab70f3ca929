/*
 * Maps each scene name to the method that builds that scene in code; both grid builder scenes
 * share one builder and differ only in grid type.
 */
using UnityEngine;

/// <summary>
/// The build settings' scene table: every scene the game loads by name, built in code.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Only delegates are stored here, so nothing is built yet; each builder runs when its delegate
	/// is invoked.
	/// </summary>
	public static void RegisterAll() {
		// One line per scene: Engine.RegisterScene("Name", NameScene.Build);
		Engine.RegisterScene("SplashScreen", SplashScreenScene.Build);
		Engine.RegisterScene("MainMenu", MainMenuScene.Build);
		Engine.RegisterScene("SceneLoader", SceneLoaderScene.Build);
		Engine.RegisterScene("WCTest", WCTestScene.Build);
		Engine.RegisterScene("TkTrophyTest", TkTrophyTestScene.Build);
		Engine.RegisterScene("ChampionshipTest", ChampionshipTestScene.Build);
		Engine.RegisterScene("XMLTest", XMLTestScene.Build);
		// The lambdas bind the grid type, which Build takes; Attack gives three draggable players,
		// Defence four.
		Engine.RegisterScene("GridBuilder", () => GridBuilderScene.Build(GridBuilder.GridType.Attack));
		Engine.RegisterScene("GridBuilderDefence", () => GridBuilderScene.Build(GridBuilder.GridType.Defence));
		Engine.RegisterScene("TimeTest", TimeTestScene.Build);
		Engine.RegisterScene("ButtonTesting", ButtonTestingScene.Build);
		Engine.RegisterScene("moveTest", MoveTestScene.Build);
		Engine.RegisterScene("HoTweenTest", HoTweenTestScene.Build);
		Engine.RegisterScene("HoTweenGUI", HoTweenGUIScene.Build);
		Engine.RegisterScene("FBTest", FBTestScene.Build);
		Engine.RegisterScene("AssertainTest", AssertainTestScene.Build);
		Engine.RegisterScene("UserErrorFinding", UserErrorFindingScene.Build);
		Engine.RegisterScene("GraphValueTesting", GraphValueTestingScene.Build);
		Engine.RegisterScene("HockeyPosTest", HockeyPosTestScene.Build);
		// GraphValueTesting builds this same layout after setting up its quick match.
		Engine.RegisterScene("GameScene", GameSceneLayout.Build);
	}
}

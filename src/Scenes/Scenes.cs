using UnityEngine;

/// <summary>
/// The build settings' scene table: every scene the game loads by name, built in code.
/// </summary>
public static class Scenes {

	public static void RegisterAll() {
		// One line per scene: Engine.RegisterScene("Name", NameScene.Build);
		Engine.RegisterScene("SplashScreen", SplashScreenScene.Build);
		Engine.RegisterScene("MainMenu", MainMenuScene.Build);
		Engine.RegisterScene("SceneLoader", SceneLoaderScene.Build);
	}
}

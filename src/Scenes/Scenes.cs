using UnityEngine;

/// <summary>
/// The build settings' scene table: every scene the game loads by name, built in code.
/// </summary>
public static class Scenes {

	public static void RegisterAll() {
		// One line per scene: Engine.RegisterScene("Name", NameScene.Build);
	}
}

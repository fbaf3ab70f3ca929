using UnityEngine;

/// <summary>
/// The match scene with the state monitor on both player prefabs, so every player carries one.
/// </summary>
public static class AssertainTestScene
{
	public static void Build()
	{
		GraphValueTestingScene.QuickMatch();
		GameSceneLayout.Build();
		Layout.Path("Prefabs/PlayerMale").AddComponent<AssertainTest>();
		Layout.Path("Prefabs/PlayerFemale").AddComponent<AssertainTest>();
	}
}

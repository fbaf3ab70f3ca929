using UnityEngine;

/// <summary>
/// The loading scene between the menu and the match: SceneLoader with its loader image.
/// </summary>
public static class SceneLoaderScene
{
	public static void Build()
	{
		Layout.Add<SceneLoader>("Canvas");
	}
}

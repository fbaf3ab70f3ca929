using UnityEngine;

/// <summary>
/// FBTest with the manager it listens to. Loaded after the menu has started the SDK, as in the editor, so that
/// FBTest's own OnGUI login button is drawn.
/// </summary>
public static class FBTestScene
{
	public static void Build()
	{
		Layout.Add<FBManager>("FBManager");
		Layout.Add<FBTest>("FBTest");
	}
}

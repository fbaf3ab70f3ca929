using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// FBTest with the manager it listens to. The manager's start and login are on buttons, since
/// FBTest's own login button is drawn by OnGUI only once the manager is started.
/// </summary>
public static class FBTestScene
{
	public static void Build()
	{
		FBManager manager = Layout.Add<FBManager>("FBManager");
		Layout.Add<FBTest>("FBTest");
		Layout.Add<Canvas>("Canvas");
		Layout.Add<Button>("Canvas/InitializeFacebook").onClick.AddListener(manager.InitializeFacebook);
		Layout.Add<Button>("Canvas/LoginFacebook").onClick.AddListener(manager.LoginFacebook);
	}
}

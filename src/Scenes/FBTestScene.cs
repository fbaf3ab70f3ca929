using UnityEngine;

public static class FBTestScene
{
	public static void Build()
	{
		Layout.Add<FBManager>("FBManager");
		Layout.Add<FBTest>("FBTest");
	}
}

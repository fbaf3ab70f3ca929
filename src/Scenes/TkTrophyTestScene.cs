/*
 * One TkTrophyTest object; Layout.Add fills its unset object fields with placeholders.
 */
using UnityEngine;

public static class TkTrophyTestScene
{
	public static void Build()
	{
		Layout.Add<TkTrophyTest>("TkTrophyTest");
	}
}

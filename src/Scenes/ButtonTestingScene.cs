/*
 * Builds a scene holding only a ButtonTesting component on its own object.
 */
using UnityEngine;

public static class ButtonTestingScene
{
	public static void Build()
	{
		Layout.Add<ButtonTesting>("ButtonTesting");
	}
}

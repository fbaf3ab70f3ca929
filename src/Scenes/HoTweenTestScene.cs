/*
 * Attaches HoTweenTest and gives it the canvas RectTransform, which then gets its Canvas, and the
 * panel inside it.
 */
using UnityEngine;

public static class HoTweenTestScene
{
	public static void Build()
	{
		HoTweenTest test = Layout.Path("HoTweenTest").AddComponent<HoTweenTest>();
		test.canvas = Layout.Add<RectTransform>("Canvas");
		test.canvas.gameObject.AddComponent<Canvas>();
		test.panel = Layout.Add<RectTransform>("Canvas/Panel");
	}
}

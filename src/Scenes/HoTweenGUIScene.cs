/*
 * Makes a canvas, attaches HoTweenGUI with its panel under that canvas, and wires the button to
 * HideAndRegenarate.
 */
using UnityEngine;
using UnityEngine.UI;

public static class HoTweenGUIScene
{
	public static void Build()
	{
		Layout.Add<Canvas>("Canvas");
		HoTweenGUI gui = Layout.Path("HoTweenGUI").AddComponent<HoTweenGUI>();
		gui.panel = Layout.Add<RectTransform>("Canvas/Panel");
		Layout.Add<Button>("Canvas/Panel/HideAndRegenarate").onClick.AddListener(gui.HideAndRegenarate);
	}
}

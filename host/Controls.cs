// Where the start puts a finger: the screen rects of the match's touch controls (Joystick and MultiTouchButton,
// the game's classes, each on an object with a GUITexture).
using System.Linq;
using UnityEngine;

static class Controls
{
	public static Rect? JoystickRect() => Rect("Joystick");
	public static Rect? ActionButtonRect() => Rect("MultiTouchButton");

	static Rect? Rect(string typeName)
	{
		foreach (var g in Engine.AllObjects())
			if (g.activeInHierarchy && g.GetComponents<MonoBehaviour>().Any(c => c.GetType().Name == typeName) && g.GetComponent<GUITexture>() is GUITexture t)
				return t.GetScreenRect();
		return null;
	}
}

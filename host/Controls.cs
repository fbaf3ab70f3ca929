// Where the start puts a finger: the screen rects of the match's touch controls (the game's Joystick and
// MultiTouchButton, each over its GUITexture).
using UnityEngine;

static class Controls
{
	public static Rect? JoystickRect() => RectOf(Joystick.instance);
	public static Rect? ActionButtonRect() => RectOf(Object.FindObjectOfType<MultiTouchButton>());

	static Rect? RectOf(Component c) =>
		c != null && c.gameObject.activeInHierarchy && c.GetComponent<GUITexture>() is GUITexture t ? t.GetScreenRect() : null;
}

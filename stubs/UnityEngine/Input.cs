// Stands in for UnityEngine.Input, Touch, TouchPhase and KeyCode. The state is set by the start and the tests
// through PressKey, SetMouse, SetTouch and ReleaseTouch (the stand-in's own control surface).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static Vector3 mouse, mouseSet;
		static bool mouseHeld, mouseHeldSet, mouseWasHeld, mouseUsed;
		static int mouseButton, mouseButtonSet;
		// Finger id -> (position wanted, released); touches = this frame's touches.
		static Dictionary<int, (Vector2 pos, bool released)> fingers = new Dictionary<int, (Vector2, bool)>();
		static List<Touch> touches = new List<Touch>();

		public static void PressKey(KeyCode k) => pressed.Add(k);
		public static void SetMouse(Vector3 pos, bool held, int button = 0) { mouseSet = pos; mouseHeldSet = held; mouseButtonSet = button; mouseUsed = true; }
		public static void SetTouch(int fingerId, Vector2 pos) => fingers[fingerId] = (pos, false);
		public static void ReleaseTouch(int fingerId) { if (fingers.ContainsKey(fingerId)) fingers[fingerId] = (fingers[fingerId].pos, true); }

		internal static void Reset()
		{
			pressed.Clear(); down.Clear(); fingers.Clear(); touches.Clear();
			mouse = mouseSet = Vector3.zero; mouseButton = mouseButtonSet = 0; mouseHeld = mouseHeldSet = mouseWasHeld = mouseUsed = false;
			dragging.Clear();
		}

		internal static void BeginFrame()
		{
			down = pressed; pressed = new HashSet<KeyCode>();
			mouseWasHeld = mouseHeld; mouseHeld = mouseHeldSet; mouse = mouseSet;
			if (!mouseWasHeld) mouseButton = mouseButtonSet;
			var last = touches.ToDictionary(t => t.fingerId);
			touches = new List<Touch>();
			foreach (var f in fingers.OrderBy(p => p.Key).ToArray())
			{
				bool had = last.TryGetValue(f.Key, out var prev) && prev.phase != TouchPhase.Ended;
				if (f.Value.released)
				{
					fingers.Remove(f.Key);
					if (!had) continue;
				}
				var d = had ? f.Value.pos - prev.position : Vector2.zero;
				var phase = f.Value.released ? TouchPhase.Ended : !had ? TouchPhase.Began : d.sqrMagnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary;
				touches.Add(new Touch { fingerId = f.Key, position = f.Value.pos, phase = phase });
			}
		}

		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		// No keyboard or gamepad here: the axes stay at rest.
		public static float GetAxis(string name) => 0;
		public static Vector3 mousePosition => mouse;
		/// <summary>
		/// Only one button is tracked at a time here: the button given to SetMouse is taken only
		/// when no button was held the frame before, so while one is held every other button reads
		/// as up, whereas Unity reports each mouse button on its own.
		/// </summary>
		public static bool GetMouseButton(int b) => b == mouseButton && mouseHeld;
		public static bool GetMouseButtonDown(int b) => b == mouseButton && mouseHeld && !mouseWasHeld;
		public static bool GetMouseButtonUp(int b) => b == mouseButton && !mouseHeld && mouseWasHeld;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int i) => touches[i];

		// OnMouseOver / OnMouseDrag for colliders under the mouse (the camera's ray against their bounds).
		static List<MonoBehaviour> dragging = new List<MonoBehaviour>();
		/// <summary>
		/// Only OnMouseOver and OnMouseDrag are sent here, whereas Unity also sends OnMouseEnter,
		/// OnMouseExit, OnMouseDown and OnMouseUp.
		/// </summary>
		internal static void MouseMessages()
		{
			if (!mouseHeld) dragging.Clear();
			if (!mouseUsed) return;
			var cam = Camera.main;
			if (cam == null) return;
			var ray = cam.ScreenPointToRay(mouse);
			Collider best = null; float bestD = float.MaxValue;
			foreach (var c in Physics.Colliders())
				if (c.bounds.IntersectRay(ray, out float dist) && dist < bestD) { best = c; bestD = dist; }
			foreach (var mb in best != null ? best.GetComponents<MonoBehaviour>() : new MonoBehaviour[0])
			{
				if (!mb.isActiveAndEnabled) continue;
				Engine.Call(mb, "OnMouseOver");
				if (GetMouseButtonDown(0)) dragging.Add(mb);
			}
			foreach (var mb in dragging.ToArray()) if (mb) Engine.Call(mb, "OnMouseDrag");
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		LeftShift = 304, LeftControl = 306, Mouse0 = 323
	}
}

using UnityEngine;

/// <summary>
/// On-screen stick over its GUITexture. While a finger that went down inside the texture's screen
/// rect is held, position is that finger's offset from the rect centre over half the rect size,
/// each axis clamped to -1..1; it goes back to zero when the finger lifts. Without touches the
/// mouse counts as one finger.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour {

	public static Joystick instance;

	public Vector2 position;

	const int NoFinger = -2; // -1 is the mouse
	int fingerId = NoFinger;
	bool seen;
	GUITexture gui;

	void Awake()
	{
		instance = this;
		gui = GetComponent<GUITexture>();
	}

	void OnDisable()
	{
		fingerId = NoFinger;
		position = Vector2.zero;
	}

	void Update()
	{
		seen = false;
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch t = Input.GetTouch(i);
				Track(t.fingerId, t.position, t.phase);
			}
		}
		else if (Input.GetMouseButtonDown(0))
			Track(-1, Input.mousePosition, TouchPhase.Began);
		else if (Input.GetMouseButton(0))
			Track(-1, Input.mousePosition, TouchPhase.Moved);
		else if (Input.GetMouseButtonUp(0))
			Track(-1, Input.mousePosition, TouchPhase.Ended);

		// A finger that vanished without an end counts as lifted.
		if (!seen)
			OnDisable();
	}

	void Track(int id, Vector2 pos, TouchPhase phase)
	{
		Rect r = gui.GetScreenRect();
		if (phase == TouchPhase.Began && fingerId == NoFinger && r.Contains(pos))
			fingerId = id;
		if (id != fingerId)
			return;
		seen = true;
		if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
		{
			OnDisable();
			return;
		}
		position.x = Mathf.Clamp((pos.x - r.center.x) / (r.width / 2f), -1f, 1f);
		position.y = Mathf.Clamp((pos.y - r.center.y) / (r.height / 2f), -1f, 1f);
	}
}

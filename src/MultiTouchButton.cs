using UnityEngine;

/// <summary>
/// Action button over its GUITexture. For a finger that went down inside the texture's screen rect
/// it raises OnTapHold and OnTapHoldDir every frame while held, onDrag while a held finger moves
/// past dragStartDistance, and on release (unless dragged) OnSingleTap, or OnDoubleTap when the
/// previous tap ended less than doubleTapTime before, then OnTapEnd. How long the press lasted is
/// left to the listeners. Without touches the mouse counts as one finger.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class MultiTouchButton : MonoBehaviour {

	public delegate void TapAction(Vector2 dir);
	public delegate void DragAction(float dragSpeed, float dragDistance, Vector2 dir);
	public delegate void HoldAction();

	public event TapAction OnSingleTap;
	public event TapAction OnDoubleTap;
	public event TapAction OnTapHoldDir;
	public event DragAction onDrag;
	public event HoldAction OnTapHold;
	public event HoldAction OnTapEnd;

	public float doubleTapTime = 0.3f;
	public float dragStartDistance = 20f;

	const int NoFinger = -2; // -1 is the mouse
	int fingerId = NoFinger;
	bool seen, isDragging;
	Vector2 startPos, lastPos;
	float lastTapTime = -10f;
	GUITexture gui;

	void Awake()
	{
		gui = GetComponent<GUITexture>();
	}

	void OnDisable()
	{
		fingerId = NoFinger;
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

		// A finger that vanished without an end counts as lifted where it was last seen.
		if (!seen && fingerId != NoFinger)
			Release(lastPos);
	}

	void Track(int id, Vector2 pos, TouchPhase phase)
	{
		if (phase == TouchPhase.Began && fingerId == NoFinger && gui.GetScreenRect().Contains(pos))
		{
			fingerId = id;
			startPos = lastPos = pos;
			isDragging = false;
		}
		if (id != fingerId)
			return;
		seen = true;
		if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
		{
			Release(pos);
			return;
		}
		if (OnTapHold != null)
			OnTapHold();
		if (OnTapHoldDir != null)
			OnTapHoldDir(DirFromCentre(pos));
		if ((pos - startPos).magnitude > dragStartDistance)
			isDragging = true;
		Vector2 delta = pos - lastPos;
		if (isDragging && delta != Vector2.zero && onDrag != null)
			onDrag(delta.magnitude / Time.deltaTime, (pos - startPos).magnitude, delta.normalized);
		lastPos = pos;
	}

	void Release(Vector2 pos)
	{
		fingerId = NoFinger;
		if (!isDragging)
		{
			if (Time.time - lastTapTime < doubleTapTime)
			{
				lastTapTime = -10f;
				if (OnDoubleTap != null)
					OnDoubleTap(DirFromCentre(pos));
			}
			else
			{
				lastTapTime = Time.time;
				if (OnSingleTap != null)
					OnSingleTap(DirFromCentre(pos));
			}
		}
		if (OnTapEnd != null)
			OnTapEnd();
	}

	Vector2 DirFromCentre(Vector2 pos)
	{
		return (pos - gui.GetScreenRect().center).normalized;
	}
}

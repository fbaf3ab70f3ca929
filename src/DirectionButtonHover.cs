/*
 * Draws a hover texture over a directional touch button, rotated to one of eight 45-degree steps
 * that follow the held direction. Start waits one second, then reads the button's screen rect and
 * subscribes to its events; until then OnGUI draws nothing. A directional tap-hold turns the hover
 * on and sets its angle. A single tap, a double tap or a drag turns it off.
 */
using UnityEngine;
using System.Collections;

public class DirectionButtonHover : MonoBehaviour {

    public Texture hoverTexture;
    public MultiTouchButton button;

    bool isInitialized = false;
    bool showHover = false;
    float angel = 0;
    Rect guiRect;

	// Use this for initialization
	void Start () {
        StartCoroutine(GetGUIRect());
	}

    IEnumerator GetGUIRect() {
        yield return new WaitForSeconds(1f);
        guiRect = button.GetComponent<GUITexture>().GetScreenRect();
        // The screen rect's y is flipped against the screen height, because OnGUI drawing measures
        // y from the top of the screen.
        guiRect.y = Screen.height - guiRect.y - guiRect.height;
        button.OnTapHoldDir += ButtonPressed;
        button.OnSingleTap += DisableHover;
        button.onDrag += DisableHover;
        button.OnDoubleTap += DisableHover;
        isInitialized = true;
    }

    void DisableHover(Vector2 a) {
        showHover = false;
    }

    void DisableHover(float b, float c, Vector2 a) {
        showHover = false;
    }

    void ButtonPressed(Vector2 dir) {
        showHover = true;
        Vector2 upDir = new Vector2(0f, 1f);
        // Vector2.Angle is unsigned (0–180), so it is negated when dir points left, giving a
        // signed angle from straight up. For example, dir (1,1) gives 45 and picks 45, while dir
        // (-1,0) gives -90 and picks 270.
        float angle = Vector2.Angle(upDir, dir);
        if (dir.x < 0) {
            angle *= -1;
        }
        if ((angle > -22.5f && angle < 0f) || (angle < 22.5f && angle > 0f)) {
            angel = 0;
        }
        else if (angle > 22.5f && angle < 67.5f) {
            angel = 45f;
        }
        else if (angle > 67.5f && angle < 112.5f) {
            angel = 90f;
        }
        else if (angle > 112.5f && angle < 157.5f) {
            angel = 135f;
        }
        else if (angle > 157.5f || angle < -157.5f) {
            angel = 180f;
        }
        else if (angle < -112.5f && angle > -157.5f) {
            angel = 225f;
        }
        else if (angle < -67.5f && angle > -112.5f) {
            angel = 270f;
        }
        else if (angle < -22.5f && angle > -67.5f) {
            angel = 315f;
        }
    }

    void OnGUI() {
        if (isInitialized && showHover) {
            // Saving and restoring GUI.matrix keeps the rotation from affecting other GUI drawn
            // afterwards in the same pass.
            Matrix4x4 temp = GUI.matrix;
            GUIUtility.RotateAroundPivot(angel, guiRect.center);
            GUI.DrawTexture(guiRect, hoverTexture);
            GUI.matrix = temp;
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}

/*
 * Plays a match-start cinematic in which the camera circles a chosen pivot. Awake records the
 * camera's scene pose and hides the model and camera. PlayAnimation restores that pose, shows
 * both, fires the "start" trigger and starts a countdown. Update orbits the camera around
 * rotateTarget until the countdown ends, then StopAnimation hides everything.
 */
using UnityEngine;

public class GameStartAnimation2 : MonoBehaviour, ICinematicAnimation {

    public Camera cinematicCamera;
    public GameObject animObject;
    public float animationTime;
    /// <summary>
    /// This transform is the pivot for the camera orbit, so the camera can circle a point other
    /// than the model.
    /// </summary>
    public Transform rotateTarget;

    private Animator animator;
    private bool isAnimating = false;
    private float timeLeft = 0;

    private Vector3 cameraPosition;
    private Quaternion cameraRotation;

    public float animationLength {
        get { return animationTime; }
    }

    public Gender animationGender {
        get { return animObject.GetComponent<CinematicAnimationModelStyleSet>().gender; }
    }

    public GameObject animationModel {
        get { return animObject; }
    }

    public void PlayAnimation() {
        cinematicCamera.transform.position = cameraPosition;
        cinematicCamera.transform.rotation = cameraRotation;
        animObject.SetActive(true);
        animator.SetTrigger("start");
        cinematicCamera.gameObject.SetActive(true);
        timeLeft = animationTime;
        isAnimating = true;
    }

    public void StopAnimation() {
        isAnimating = false;
        animObject.SetActive(false);
        cinematicCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// Awake runs before any PlayAnimation call, so the recorded pose is the one set in the scene.
    /// </summary>
    void Awake() {
        animator = animObject.GetComponent<Animator>();
        animObject.SetActive(false);
        cinematicCamera.gameObject.SetActive(false);
        cameraPosition = cinematicCamera.transform.position;
        cameraRotation = cinematicCamera.transform.rotation;
    }

    void Start() {

    }

    void Update() {
        if (isAnimating) {
            if (timeLeft > 0) {
                timeLeft -= Time.deltaTime;
                // The camera turns 5 degrees per second about world up; a 4 s animation turns it
                // 20 degrees before the next PlayAnimation resets the pose.
                cinematicCamera.transform.RotateAround(rotateTarget.transform.position, Vector3.up, 5f * Time.deltaTime);
            }
            else {
                StopAnimation();
            }
        }
    }
}

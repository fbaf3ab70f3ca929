/*
 * Plays a match-start cinematic with a fixed camera. Awake records the camera's scene pose and
 * hides the model and camera. PlayAnimation restores that pose, shows both, fires the "start"
 * trigger and starts a countdown. Update calls StopAnimation to hide them once the countdown ends.
 */
using UnityEngine;

public class GameStartAnimation : MonoBehaviour, ICinematicAnimation {

    public Camera cinematicCamera;
    public GameObject animObject;
    public float animationTime;

    private Animator animator;
    private bool isAnimating = false;
    private float timeLeft = 0;

    private Vector3 cameraPosition;
    private Quaternion cameraRotation;

    public float animationLength {
        get{ return animationTime;}
    }

    public Gender animationGender {
        get { return animObject.GetComponent<CinematicAnimationModelStyleSet>().gender; }
    }

    public GameObject animationModel {
        get { return animObject; }
    }

    public void PlayAnimation() {
        // Restoring the recorded pose means each play starts from the same view as the scene
        // set-up.
        cinematicCamera.transform.position = cameraPosition;
        cinematicCamera.transform.rotation = cameraRotation;
        animObject.SetActive(true);
        animator.SetTrigger("start");
        // Unlike the celebration cinematics, this one enables the camera at once instead of after
        // a one-second delay.
        cinematicCamera.gameObject.SetActive(true);
        timeLeft = animationTime;
        isAnimating = true;
    }

    public void StopAnimation() {
        isAnimating = false;
        animObject.SetActive(false);
        cinematicCamera.gameObject.SetActive(false);
    }
    
    void Awake () {
        animator = animObject.GetComponent<Animator>();
        animObject.SetActive(false);
        cinematicCamera.gameObject.SetActive(false);
        cameraPosition = cinematicCamera.transform.position;
        cameraRotation = cinematicCamera.transform.rotation;
    }
    
    void Start () {
	
    }

    void Update() {
        if (isAnimating) {
            if (timeLeft > 0) {
                // The countdown runs in seconds of frame time, so an animationTime of 3 ends the
                // clip after roughly 3 s; a value of 0 or less stops it on the first Update.
                timeLeft -= Time.deltaTime;
            }
            else {
                StopAnimation();
            }
        }
    }
}

/*
 * Plays a celebration cinematic in which the camera orbits the model. Awake records the camera's
 * scene pose and hides the model and camera. PlayAnimation restores that pose, shows the model,
 * fires "celebrate" and starts a countdown. Update circles the camera around the model until time
 * runs out, and StopAnimation then hides both. The camera appears one second after play, through a
 * coroutine hosted on GameManager.instance.
 */
using UnityEngine;
using System.Collections;

public class CustomAnimation : MonoBehaviour, ICinematicAnimation {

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
        // Resetting the pose undoes the orbit built up during the previous play, so each play
        // opens on the same view.
        cinematicCamera.transform.position = cameraPosition;
        cinematicCamera.transform.rotation = cameraRotation;
        animObject.SetActive(true);
        animator.SetTrigger("celebrate");
        GameManager.instance.StartCoroutine(StartCameraRolling());
        timeLeft = animationTime;
        isAnimating = true;
    }

    IEnumerator StartCameraRolling() {
        yield return new WaitForSeconds(1f);
        // Passing isAnimating means a stop within the first second leaves the camera off instead
        // of switching it back on.
        cinematicCamera.gameObject.SetActive(isAnimating);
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
                timeLeft -= Time.deltaTime;
                // The camera turns 10 degrees per second about world up, through the model's
                // position; a 6 s animation sweeps 60 degrees.
                cinematicCamera.transform.RotateAround(animObject.transform.position, Vector3.up, 10f * Time.deltaTime);
            }
            else {
                StopAnimation();
            }
        }
    }
}

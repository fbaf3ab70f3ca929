/*
 * Plays a one-off celebration cinematic. PlayAnimation puts the model back on the spot recorded in
 * Awake, shows it, fires the "celebrate" trigger and starts a countdown. Update then slides the
 * model forward in world space until the countdown runs out, and StopAnimation hides the model and
 * camera. The camera turns on one second after play, through a coroutine hosted on
 * GameManager.instance rather than on this object.
 */
using UnityEngine;
using System.Collections;

public class CelebrationAnimation2 : MonoBehaviour, ICinematicAnimation {

    public Camera cinematicCamera;
    public GameObject animObject;
    public float animationTime;

    private Animator animator;
    private bool isAnimating = false;
    private float timeLeft = 0;

    private Vector3 modelPos;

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
        // Going back to the Awake position undoes the drift Update applied during the previous
        // play.
        animObject.transform.position = modelPos;
        animObject.SetActive(true);
        animator.SetTrigger("celebrate");
        GameManager.instance.StartCoroutine(StartCameraRolling());
        timeLeft = animationTime;
        isAnimating = true;
    }

    IEnumerator StartCameraRolling() {
        yield return new WaitForSeconds(1f);
        cinematicCamera.gameObject.SetActive(true);
    }

    public void StopAnimation() {
        isAnimating = false;
        animObject.SetActive(false);
        cinematicCamera.gameObject.SetActive(false);
    }

	// Use this for initialization
	void Awake () {
        animator = animObject.GetComponent<Animator>();
        animObject.SetActive(false);
        cinematicCamera.gameObject.SetActive(false);
        // Awake runs before any PlayAnimation call, so this is the position set in the scene, and
        // every play starts from it.
        modelPos = animObject.transform.position;
	}
	
	void Start () {
	
	}

    void Update() {
        if (isAnimating) {
            if (timeLeft > 0) {
                timeLeft -= Time.deltaTime;
                // The model moves 3 units per second along world +Z; for example, an animationTime
                // of 2 moves it about 6 units before StopAnimation hides it.
                animObject.transform.Translate(Vector3.forward * 3f * Time.deltaTime, Space.World);
            }
            else {
                StopAnimation();
            }
        }
    }
}

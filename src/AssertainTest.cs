/*
 * Watches the Animator each frame and logs an error with this transform's instance ID once more
 * than 0.1 s has been spent outside a transition in Sprint_WithoutBall with moveSpeed below 0.1.
 * It also turns the yaw change since the last frame into a turn speed and keeps the highest speed
 * seen by any instance.
 */
using UnityEngine;

public class AssertainTest : MonoBehaviour {
	public bool checkState;
	private Animator animator;
	private float timeCounter;
	private float errorTimeLimit = 0.1f;

	private float rotSpeed;
	private float deflectionAngle;
	/// <summary>
	/// Shared by every instance; starting at float.MinValue means the first measured speed always
	/// replaces it.
	/// </summary>
	private static float maxRotation = float.MinValue;

	private Vector3 lastRotation;

	public int TransformInstanceID;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		lastRotation = this.transform.rotation.eulerAngles;

		TransformInstanceID = transform.GetInstanceID ();
	}
	
	void FixedUpdate () {
	}

	void Update(){
		if(animator.IsInTransition( 0 ) == false ){
			if(animator.GetCurrentAnimatorStateInfo(0).IsName("Sprint_WithoutBall") && animator.GetFloat("moveSpeed") < 0.1f){
				// The counter is cleared only after an error is logged, not when the state stops
				// matching, so separate short matching spells add up.
				timeCounter += Time.deltaTime;
				if(timeCounter > errorTimeLimit){
					Debug.LogError("situation not matched "+ transform.GetInstanceID());
					timeCounter = 0;
				}
			}
		}

		deflectionAngle = Vector2Angle(lastRotation, transform.rotation.eulerAngles);
		// The frame time is clamped to at least 0.0167 s, one frame at 60 fps. A 30° turn in
		// that frame reads 1800°/s.
		rotSpeed = deflectionAngle / Mathf.Clamp(Time.deltaTime, 0.0167f, 1f);
		if(rotSpeed > 601f && Time.time > 5f && !Referee.instance.isGamePause){
		}
		lastRotation = this.transform.rotation.eulerAngles;
		if(rotSpeed > maxRotation){
			maxRotation = rotSpeed;
		}
	}

	float Vector2Angle(Vector3 a , Vector3 b){
		// Only the y Euler angles are compared, wrapping across 0/360: 350 and 10 differ by 340,
		// which is over 180, so the result is 20.
		return (Mathf.Abs(a.y - b.y) > 180f) ? 360f - Mathf.Abs(a.y - b.y) : Mathf.Abs(a.y - b.y);
	}

	void OnGUI(){
	}
}

/*
 * Detects the ball at the goal bar. As a trigger it raises OnBallInsideGoalBar, and as a solid
 * collider it bounces the ball back toward the field center.
 */
using UnityEngine;

public class GoalTrigger : MonoBehaviour {

	public delegate void GoalEvent();

	public event GoalEvent OnBallInsideGoalBar;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Fires only while GoalAlertTrigger has switched this collider to a trigger.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Ball")
		{
			if(OnBallInsideGoalBar != null)
			{
				OnBallInsideGoalBar.Invoke();
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Ball") {
			BounceOutBall();
		}
	}

	//May be mandatory for cornerkicks
	void OnCollisionStay(Collision collision)
	{
		if (collision.gameObject.tag == "Ball") {
			BounceOutBall();
		}
	}

	void BounceOutBall()
	{
		ObjectReferenceList.instance.theBallComponent.FreeBall();

		Vector3 moveDirection = (GameManager.instance.field.GetCenterInSpace() - transform.position).normalized;
		moveDirection = Quaternion.Euler(0,Random.Range(0,10)<5 ? 45 : -45,0) * moveDirection;
		moveDirection.y = 0;
		
		// Unlike GoalAlertTrigger's bounce, this direction stays flat, with speed set by
		// BounceBall's 300.
		ObjectReferenceList.instance.theBallComponent.BounceBall(moveDirection,300f);
	}
}

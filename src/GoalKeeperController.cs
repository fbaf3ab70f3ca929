/*
 * Drives a goalkeeper that walks along its own right axis toward the ball, held near its start
 * position. It also fires dive animations when GoalAlertTrigger asks for them.
 */
using UnityEngine;

public class GoalKeeperController : MonoBehaviour {

	Animator animator;
	Vector3 basePos;

	float goalKeeperMoveSpeed = 2;
	float maxPermissibleDstance = 1;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();

		basePos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 directionToBall = ObjectReferenceList.instance.theBall.transform.position - transform.position;
		Vector3 directionToBase = basePos - transform.position;

		Vector3 moveDir = transform.right;

		float angle = Vector3.Angle(directionToBall, moveDir);
		float inverseAngle = Vector3.Angle(directionToBase, moveDir);
		
		// True when the start position lies behind the keeper's right, so the keeper stands right
		// of base.
		bool isRight = inverseAngle > 90 ? true: false; 

		float distance = Vector3.Distance(basePos,transform.position);

		// A ball within 30 degrees of the right axis stops the walk. Otherwise the keeper steps at
		// 2 units per second toward the ball's side, but only while within 1 unit of base or when
		// the step leads back toward it.
		if(angle > 30)
		{
			if(angle < 90)
			{
				if(distance < maxPermissibleDstance || !isRight)
				{
					transform.Translate(transform.right * goalKeeperMoveSpeed * Time.deltaTime, Space.World);
					animator.SetBool("walk", true);
				}
				else
				{
					animator.SetBool("walk", false);
				}
			}
			else
			{
				if(distance < maxPermissibleDstance || isRight)
				{
					transform.Translate(-transform.right * goalKeeperMoveSpeed * Time.deltaTime, Space.World);
					animator.SetBool("walk", true);
				}
				else
				{
					animator.SetBool("walk", false);
				}

			}
		}
		else
		{
			animator.SetBool("walk", false);
		}
	}

	public void DefendLeftUp()
	{
		// Each dive clears the walk flag first so the walk does not keep playing alongside the
		// dive trigger.
		animator.SetBool("walk",false);
		animator.SetTrigger("LeftUp");
	}

	public void DefendLeftDown()
	{
		animator.SetBool("walk",false);
		animator.SetTrigger("LeftDown");
	}

	public void DefendFront()
	{
		animator.SetBool("walk",false);
		animator.SetTrigger("Front");
	}

	public void DefendRightUp()
	{
		animator.SetBool("walk",false);
		animator.SetTrigger("RightUp");
	}

	public void DefendRightDown()
	{
		animator.SetBool("walk",false);
		animator.SetTrigger("RightDown");
	}
}

/*
 * Decides whether a ball shot at one goal counts, and runs the goal sequence when it does. A
 * trigger in front of the goal reports the ball to the Referee, and GoalEvent makes the keeper
 * dive. It then rules the shot out or opens the goal for one second. The parent GoalTrigger raises
 * an event when the ball reaches the goal bar, and IEBallInsideGoalPost scores it or bounces the
 * ball back. Both goals share the static flag isWaittingForGoal, which links the ruling to the
 * later entry event.
 */
using UnityEngine;
using System.Collections;

public class GoalAlertTrigger : MonoBehaviour {
	/// <summary>
	/// Static, so it is shared by both goals. It is set only while a granted shot is allowed to
	/// cross into the goal bar, and cleared when the goal sequence ends or the ball fails to arrive
	/// in time.
	/// </summary>
	static public bool isWaittingForGoal = false;
	public enum GoalSide{ UserSide = 0, ComputerSide };
	public GoalSide mySide;

	GoalKeeperController goalKeeper;

	GoalTrigger goalBar;
	bool hasBallEntered = false;

	public enum GoalDefenceInput{ None, Left, Right };
	/// <summary>
	/// The dive the player chose for a penalty against the user's goal. GoalEvent resets it to None
	/// after each shot.
	/// </summary>
	internal GoalDefenceInput gd_input; 

	// Use this for initialization
	void Start () {
		// The trigger must be a child of the GoalTrigger object, whose event tells this component
		// that the ball reached the goal bar.
		goalBar = transform.parent.GetComponent<GoalTrigger>();
		goalBar.OnBallInsideGoalBar += BallInsideGoalPost;

		if(mySide == GoalSide.ComputerSide)
		{
			goalKeeper = ObjectReferenceList.instance.computerGoalKeeper;
		}
		else
		{
			goalKeeper = ObjectReferenceList.instance.userGoalKeeper;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		// Only the tag and this trigger are passed on, so Referee decides when GoalEvent runs.
		if(other.tag == "Ball")
		{
			Referee.instance.RegisterGoalEvent(other.tag, this);
		}
	}

	//This is mandatory to manipulate this event on corner hits
	void OnTriggerStay(Collider other)
	{
		if(other.tag == "Ball")
		{
			Referee.instance.RegisterGoalEvent(other.tag, this);
		}
	}

	void BounceOutBall()
	{
		// Sends the ball back toward the field center, turned 45 degrees either way with even
		// odds, because Random.Range over ints returns 0 to 9. For example, a flat direction
		// (0,0,1) turned 45 degrees becomes about (0.71,0,0.71), is scaled by 30 to (21.2,0,21.2),
		// and then gets a fixed upward 2.
		Vector3 moveDirection = (GameManager.instance.field.GetCenterInSpace() - transform.position).normalized;
		moveDirection = Quaternion.Euler(0,Random.Range(0,10)<5 ? 45 : -45,0) * moveDirection;
		moveDirection.y = 0;
		moveDirection = moveDirection * 300f * 0.1f;
		moveDirection.y = 2;
		
		// The ball is detached from its carrier and made a non-kinematic body with zero velocity,
		// so the force alone sets its new motion.
		ObjectReferenceList.instance.theBallComponent.StopParenting();
		ObjectReferenceList.instance.theBall.transform.parent = null;
		ObjectReferenceList.instance.theBall.GetComponent<Rigidbody>().velocity = Vector3.zero;
		ObjectReferenceList.instance.theBall.GetComponent<Rigidbody>().isKinematic = false;
		ObjectReferenceList.instance.theBall.GetComponent<Rigidbody>().AddForce(moveDirection);
	}

	internal IEnumerator GoalEvent(string itag)
	{
		bool overrideInput = true;
		if(itag == "Ball")
		{
			// Angles under 20 or over 340 count as straight on, above 180 as left, and the rest as
			// right. The same three zones decide the keeper's dive below.
			float angle = RelativePosition.FindRespectiveAngle(transform, ObjectReferenceList.instance.theBall.transform);

			// In a penalty against the user's goal, the keeper dives where the player chose, not
			// where the ball is.
			if(GameManager.instance.isPenaltyShoot && mySide == GoalSide.UserSide)
			{
				if(gd_input == GoalDefenceInput.None)
				{
					goalKeeper.DefendFront();
				}
				else if(gd_input == GoalDefenceInput.Left)
				{
					goalKeeper.DefendLeftDown();
				}
				else if(gd_input == GoalDefenceInput.Right)
				{
					goalKeeper.DefendRightDown();
				}
			
				// When the chosen dive matches the ball's zone, overrideInput becomes false, and
				// the penalty is later ruled a save.
				if(angle < 20 || angle > 340)
				{
					if(gd_input == GoalDefenceInput.None)
					{
						overrideInput = false;
					}
				}
				else if(angle > 180)
				{
					if(gd_input == GoalDefenceInput.Left)
					{
						overrideInput = false;
					}
				}
				else
				{
					if(gd_input == GoalDefenceInput.Right)
					{
						overrideInput = false;
					}
				}
			}
			else
			{
				if(angle < 20 || angle > 340)
				{
					goalKeeper.DefendFront();
				}
				else if(angle > 180)
				{
					// A ball above this height gets the high dive, and any other ball gets the low
					// dive.
					if(ObjectReferenceList.instance.theBall.transform.position.y > StaticData.maximumHeightForDownDefence)
					{
						goalKeeper.DefendLeftUp();
					}
					else
					{
						goalKeeper.DefendLeftDown();
					}
				}
				else
				{
					if(ObjectReferenceList.instance.theBall.transform.position.y > StaticData.maximumHeightForDownDefence)
					{
						goalKeeper.DefendRightUp();
					}
					else
					{
						goalKeeper.DefendRightDown();
					}
				}
			}

				// A ball still parented to a player, or one moving slower than the goal threshold,
				// cannot score and is bounced out.
				if(ObjectReferenceList.instance.theBall.transform.parent != null)
				{
					BounceOutBall();
					yield return new WaitForSeconds(1);

				}
				else if(ObjectReferenceList.instance.theBallComponent.GetBallVelocity() < StaticData.minimumVelocityToGoal)
				{
					BounceOutBall();
					yield return new WaitForSeconds(1);
				}
				else
				{
					Vector3 frompos = transform.position;
					if(mySide == GoalSide.ComputerSide)
					{
						frompos.z -= transform.localScale.z/2;
					}
					else
					{
						frompos.z += transform.localScale.z/2;
					}
					float distance = Vector3Distance(transform.position, ObjectReferenceList.instance.theBallComponent.GetLastShootPosition());
					// Shots taken from farther than circleDistance, measured flat from this
					// trigger, never score.
					if(distance>StaticData.circleDistance)
					{
						BounceOutBall();

						yield return new WaitForSeconds(1);
					}
					else
					{
						int attackerSkill    = ObjectReferenceList.instance.theBallComponent.GetLastParent().GetAttackSkill();
						
						int goalKeeperSkill = 1;
						if(mySide == GoalSide.ComputerSide)
						{
							goalKeeperSkill = GameManager.instance.teamB.GetKeeperSkill();
						}
						else
						{
							goalKeeperSkill = GameManager.instance.teamA.GetKeeperSkill();
						}
						
						int difference = attackerSkill - goalKeeperSkill;
						int probablity=1;

						// Maps skill difference to goal chance in percent, for example attacker 5
						// against keeper 3 gives 2 and 75. Differences outside -4..4 keep the
						// default of 1.
						switch(difference)
						{
						case 4: probablity = 85; break;
						case 3: probablity = 80; break;
						case 2: probablity = 75; break;
						case 1: probablity = 70; break;
						case 0: probablity = 60; break;
						case -1: probablity = 50; break;
						case -2: probablity = 45; break;
						case -3: probablity = 40; break;
						case -4: probablity = 35; break;

						}

						bool isGoal = ProbablityChance.IsSuccess(probablity);
						Debug.Log(string.Format("{0} : Difference {1}, Pro {2}, isGoal = {3}",Time.time,difference,probablity,isGoal));
						
						if(mySide == GoalSide.UserSide && GameManager.instance.isPenaltyShoot)
						{
							// For user penalties the dive guess replaces the random roll, so only
							// a wrong guess concedes.
							isGoal = overrideInput;
						}
						if(isGoal )
						{
							isWaittingForGoal = true;
							hasBallEntered = false;
							// Turning the goal bar collider into a trigger for one second lets the
							// ball pass in and fire OnBallInsideGoalBar. If that event has not set
							// hasBallEntered in time, the shared flag is cleared.
							transform.parent.GetComponent<BoxCollider>().isTrigger= true;
						yield return new WaitForSeconds(1);
						if(!hasBallEntered)
						{
							isWaittingForGoal  = false;
						}
						
						transform.parent.GetComponent<BoxCollider>().isTrigger= false;
						}
						else
						{
							BounceOutBall();
							yield return new WaitForSeconds(1);
						}
					}
				}

		}

		gd_input = GoalDefenceInput.None;
	}

	public void BallInsideGoalPost()
	{
		// Ignores repeated goal-bar events while a previous sequence is still running.
		if(isWorking)
			return;
		
		StartCoroutine(IEBallInsideGoalPost());
	}

	bool isWorking = false;

	IEnumerator IEBallInsideGoalPost()
	{
		isWorking = true;

		if(isWaittingForGoal)
		{
			SoundManager.instance.PlayGoalSound();
			hasBallEntered = true;
			GameManager.instance.PauseGame(true, false);
			InGameBanner.instance.ShowMessage("GOAL", 1.5f);
			// A ball in the computer's goal scores for the user, and the reverse.
			if(mySide == GoalSide.ComputerSide)
			{
				GameVariables.onlineMatch.userTeamScore++;
			}
			else
			{
				GameVariables.onlineMatch.computerTeamScore++;
			}

			Referee.instance.UpdateScoreBoard();

			if(GameManager.instance.isPenaltyShoot)
			{
				yield return new WaitForSeconds(1);

				Referee.instance.JobsToDoAfterPenaltyShoot(true, "Goal Alert trigger", false);
			}
			else
			{
			if(mySide == GoalSide.ComputerSide)
			{
				float timeToHold = GameCinematics.instance.PlayGoalCelebrationAnimation(true);
				yield return new WaitForSeconds(1);
				GameManager.instance.PauseGame(true, true);
				// Waits one second plus timeToHold minus one, so the total hold matches the
				// celebration length.
				yield return new WaitForSeconds(timeToHold-1);
			}
			else
			{
				float timeToHold = GameCinematics.instance.PlayGoalCelebrationAnimation(false);
				yield return new WaitForSeconds(1);
				GameManager.instance.PauseGame(true, true);
				yield return new WaitForSeconds(timeToHold-1);
			}

			GameManager.instance.ResetAllPlayersPosition();
			// The side that owns this goal is passed to DoCenterPos, and the ball is set back at
			// the field center.
			string iTag = mySide == GoalSide.ComputerSide ? StaticData.computerTag : StaticData.userTag;
			ObjectReferenceList.instance.theBallComponent.SetBallPosition(GameManager.instance.field.GetCenterInSpace());
			GameManager.instance.DoCenterPos(iTag);
			}
			yield return new WaitForSeconds(1);

		}
		else
		{
			// When no goal was granted, the ball is bounced back, except during penalties.
			if(!GameManager.instance.isPenaltyShoot)
			{
				BounceOutBall();
			}
			yield return new WaitForSeconds(0.5f);
		}

		// Clearing both flags here reopens the goal for the next shot.
		isWaittingForGoal = false;
		isWorking = false;
	}

	/// <summary>
	/// Distance on the ground plane only, for example (0,5,0) to (3,0,4) gives 5.
	/// </summary>
	float Vector3Distance(Vector3 a, Vector3 b)
	{
		a.y = 0;
		b.y = 0;

		return Vector3.Distance(a,b);
	}
}

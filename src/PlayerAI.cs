/*
 * Runs one hockey player each frame. LateUpdate refreshes the ball distance and who has the ball,
 * and picks the ball up when it is close. It then either leaves movement to the user or picks a
 * target through SetBehaviourTarget and SetAIAttackingTarget, and steers there by writing
 * unit-capped x/z input to the MovementControler. Update reads keys for the controlled player and
 * sends shots, hard tackles and dribbling through ShootBall, DoHardTackle and SwitchDribble. Timed
 * coroutines toggle the shared flags nextAIShoot, canGetBall and isSelectedForPass, which limit
 * how often shots, pickups and pass chases happen. myTeam must be assigned before Initialize and
 * the first LateUpdate, because both read it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This is the main class to control player's behaviour.
/// </summary>
public class PlayerAI : MonoBehaviour
{
	public bool showDebugOutput;
	/// <summary>
	/// Overwritten every LateUpdate with the flat distance (height ignored) from the ball-holder
	/// point to the ball. When the body itself is within 0.3 of the ball, that body distance is
	/// used instead. Pickup, IK and tackle range checks all read it.
	/// </summary>
	public float distanceFromBall = 1f;
	/// <summary>
	/// Marks a player whose movement can come from the user. Input applies only while the player is
	/// also its team's activePlayer, as isInUserControl checks.
	/// </summary>
	public bool canUserControl = false;

	/// <summary>
	/// Recomputed every LateUpdate from whether the ball is parented under this player.
	/// SetHasBallVariable and a successful soft tackle also set it directly.
	/// </summary>
	internal bool hasBall = false;
	/// <summary>
	/// BallAcquireTimeResetter clears it for 3 seconds after a shot or a lost ball, which blocks
	/// the pickup branch in LateUpdate.
	/// </summary>
	internal bool canGetBall = true;
	private bool hasOpponentPlayerShoot = false;
	/// <summary>
	/// Stays true for 2.5 seconds after SelectForPass. While it is set and the ball is loose,
	/// SetBehaviourTarget sends this player to the ball.
	/// </summary>
	private bool isSelectedForPass = false;
	private bool isPlayerRotating = false; //flag for player rotation.
	private GameObject playerSelector; //represents the circle aura around the player valid for control.
	private Transform theBall; //ball object referance.
	private Transform ballHolder; //transform ref of palm where ball should hold.
	private float distanceFromTarget; //distance of player with the target he is aiming towards.
	private float nextTargetSet = 0f;
	private float nextUpdate = 0f;
	private float holdInPosition = 2f;
	private int nextMovePoint = 0; //index of the random point the player moves to.
	private int playerSpeed = 1; //player speed attribute 5 is max and 1 is lowest.
	private int attackingPlayerSkill = 1; //player attacking skill.
	private int defendingPlayerSkill = 1; //player defensive skill/
	/// <summary>
	/// IENExtShoot clears it for one second after each AI shot or pass.
	/// </summary>
	private bool nextAIShoot = true; //flag for AI around player shoot by AI in timely manner.
	internal MovementControler thisPlayerControler; //movement control ref.
	/// <summary>
	/// Each LateUpdate the behaviour and attack logic overwrite it. It is then flattened to y = 0,
	/// moved aside for nearby players and clamped to the field by GetNearestPoint before steering.
	/// </summary>
	internal Vector3 target; //takes target from formation class.
	internal PlayerType playerType; //identifier for player type {valid for GK}
	internal TeamManager myTeam; //ref of the team manager this player belongs to.
	internal Player thisPlayer; //player model, abilities defined here.
	internal int myGridPos; //grif position.
	internal JerseyData jd; //jersey data.

	private Vector3 inputTarget;
	private Vector3 shootTarget;
	private float s_power;
	private int passID = 0; //used for AI passing.
	/// <summary>
	/// Holds the last opponent that triggered an attack decision. While that same opponent stays
	/// ahead in the yellow zone, no new decision is made.
	/// </summary>
	private PlayerAI previousTargetPlayer = null; //used for AI passing.
	/// <summary>
	/// Random roaming point the AI carrier heads for. It is replaced when null or once the player
	/// is within 2.5 of it.
	/// </summary>
	private GameObject selectedTarget = null; //used in trying for AI scoring.
	/// <summary>
	/// GetRespectivePos writes the last angle it computed here as a side effect.
	/// </summary>
	private float angel_from_player;
	/// <summary>
	/// HardTackleEvent sets it. DoHardTackle waits up to 3 seconds for it, then clears it and
	/// resolves the tackle.
	/// </summary>
	private bool executeHardTackleLogic = false; //used for user controlled hard tackle.

	void Start ()
	{
		//caching references.
		playerSelector = transform.Find ("Selector").gameObject;
		theBall = ObjectReferenceList.instance.theBall.transform;
		thisPlayerControler = GetComponent<MovementControler> ();
		// Every shot the controller reports is passed on to the team through
		// OnThisPlayerBallShoot.
		thisPlayerControler.OnBallShoot += OnThisPlayerBallShoot;
		nextUpdate = StaticData.updateRate;

	}

	//calculation is here.
	void LateUpdate ()
	{
		// myGridPos and distanceFromBall are refreshed before the canMove early return. Other code
		// therefore reads current values even while this player's movement is locked.
		Log ("target got from grid " + target.ToString ());
		//get my grid position.
		myGridPos = GameManager.instance.field.GetAbsoulateGridNo (transform.position);

		//fetch distance of ball hold position for global ball script.
		distanceFromBall = Vector3Distance (GetBallHolder ().position, theBall.position);

		//targeting ball with more precisions.
		distanceFromBall = Vector3Distance (transform.position, theBall.position) < 0.3f ? Vector3Distance (transform.position, theBall.position) : distanceFromBall;

		//check for keepers punching, deny ball acquisition.
		if (!thisPlayerControler.canMove)
			return;

		//basic hockey ik/ playre holding ball behaviour.
		if (distanceFromBall < StaticData.minimumBallDistance && canGetBall) {
			// The ball is taken unless it lies behind the player, and a ball behind still counts
			// when nearer than 0.5. SetParent's return value decides hasBall, so a refused pickup
			// leaves it false.
			RespectivePosition rBall = GetRespectivePos (this.transform, theBall.transform);
			if (rBall != RespectivePosition.Back || distanceFromBall < 0.5f) {
				SetHockeyIK (false, -0.1f);
				hasBall = ObjectReferenceList.instance.theBallComponent.SetParent (transform);
			} else if (ObjectReferenceList.instance.theBall.transform.root == transform) {
				hasBall = true;
			} else {
				hasBall = false;
			}
		} else if (ObjectReferenceList.instance.theBall.transform.root == transform) {
			hasBall = true;
		} else {
			hasBall = false;
		}

		// Stick IK aims only at a loose ball within minimumIkRange. SetHockeyIK reduces the
		// distance to a weight of 1 or 0.
		if (ObjectReferenceList.instance.theBallComponent.IsBallParentless () && distanceFromBall < StaticData.minimumIkRange && thisPlayerControler.canMove) {
			SetHockeyIK (true, distanceFromBall);
		} else {
			SetHockeyIK (false, 0f);
		}
		thisPlayerControler.SwitchToRunWithBall (hasBall);

		//this is change when player is control mode {user controleld.}.
		if (canUserControl && isInUserControl ()) {
			// A user-controlled player skips all AI targeting. Walk and strafe are cleared so the
			// user's own input drives the animation.
			thisPlayerControler.SwitchToWalk (false);
			thisPlayerControler.SwitchToStrafeWalk (false, false);
			return;
		}

		//standard behaviour that call probablity for player to do.
		SetBehaviourTarget ();

		if (!isInUserControl ()) {
			if (hasBall == true && canUserControl == false) {
				// This runs after SetBehaviourTarget, so for an AI carrier it overrides the
				// roaming target set there.
				SetAIAttackingTarget ();
			}

			Vector3 currPosition = transform.position;
			currPosition.y = 0f;
			target.y = 0f;

			// A sphere of radius 0.5 is cast from 1 unit above the feet toward the target, up to
			// minimumObstackleStoppingDistance, and only hits on User- or Computer-tagged objects
			// count. If the target is itself within that distance, the player stops where it
			// stands. Otherwise the heading turns 45 degrees about y and a detour point that far
			// away replaces the target.
			RaycastHit hitObstackle;
			Vector3 my_pos = transform.position;
			my_pos.y += 1;
			Vector3 direcection_point = target - transform.position;
			direcection_point.Normalize ();
			if (Physics.SphereCast (my_pos, 0.5f, direcection_point, out hitObstackle, StaticData.minimumObstackleStoppingDistance)) {
				if (hitObstackle.transform.tag == "User" || hitObstackle.transform.tag == "Computer") {
					if (Vector3Distance(transform.position, target) < StaticData.minimumObstackleStoppingDistance) {
						target = transform.position;
											} else {
					direcection_point = Quaternion.Euler (0, 45, 0) * direcection_point;
					target = transform.position + (direcection_point * StaticData.minimumObstackleStoppingDistance);
					}
				}
			}

			// Steering only happens beyond 0.4 from the target. A zero target counts as no target
			// and zeroes the input.
			if (Vector3Distance (currPosition, target) > 0.4f && target != Vector3.zero) {
				target = GameManager.instance.field.GetNearestPoint (target);
				target.y = 0f;
				Vector3 shortest = target - transform.position;
				shortest.y = 0f;
				Vector3 normalizedShortest = shortest.normalized;
				// Input is capped at unit length. An offset of (3, 0, 4) has sqrMagnitude 25 > 1,
				// so (0.6, 0.8) is sent. An offset shorter than 1 is passed on unscaled.
				if (shortest.sqrMagnitude > normalizedShortest.sqrMagnitude) {
					shortest = normalizedShortest;
				}
				// The controller's y_input takes the world z component.
				thisPlayerControler.x_input = shortest.x;
				thisPlayerControler.y_input = shortest.z;
				// nextTargetSet is reset to the holdInPosition value of 2 whenever the player is
				// steering.
				nextTargetSet = holdInPosition;
			} else {
				thisPlayerControler.x_input = 0f;
				thisPlayerControler.y_input = 0f;
			}
		}
		if (canUserControl && isInUserControl ()) {
			Vector3 fwd = transform.TransformDirection (Vector3.forward);
			fwd *= StaticData.yellowZoneDistance - 0.5f;
			Debug.DrawRay (transform.position, fwd, Color.magenta);
		}

	}

	void OnDrawGizmos ()
	{
	}

	//user shooting logic is here. 
	//shooting aggletat work are in movement controller.
	void Update ()
	{
		//for shooting and dribbling.
		if (isInUserControl ()) {

			//shooting via smart calculation.
			if (Input.GetKeyDown (KeyCode.Keypad6)) {
				// The keypad keys work as eight compass directions relative to the camera. Each
				// key's local (x, z) offset is rotated by the main camera, and only the result's x
				// and z reach ShootBall. Inside ShootBall the power of 90 is replaced by a
				// teammate's pass power or by 400/500.
				Vector3 smartFwd = Camera.main.transform.TransformDirection (new Vector3 (1f, 0f, 0f));
				ShootBall (90f, new Vector2 (smartFwd.x, smartFwd.z));
			} else if (Input.GetKeyDown (KeyCode.Keypad3)) {
				Vector3 smartFwd = Camera.main.transform.TransformDirection (new Vector3 (1f, 0f, -1f));
				ShootBall (90f, new Vector2 (smartFwd.x, smartFwd.z));
			} else if (Input.GetKeyDown (KeyCode.Keypad2)) {
				Vector3 smartFwd = Camera.main.transform.TransformDirection (new Vector3 (0f, 0f, -1f));
				ShootBall (90f, new Vector2 (smartFwd.x, smartFwd.z));
			} else if (Input.GetKeyDown (KeyCode.Keypad1)) {
				Vector3 smartFwd = Camera.main.transform.TransformDirection (new Vector3 (-1f, 0f, -1f));
				ShootBall (90f, new Vector2 (smartFwd.x, smartFwd.z));
			} else if (Input.GetKeyDown (KeyCode.Keypad4)) {
				Vector3 smartFwd = Camera.main.transform.TransformDirection (new Vector3 (-1f, 0f, 0f));
				ShootBall (90f, new Vector2 (smartFwd.x, smartFwd.z));
			} else if (Input.GetKeyDown (KeyCode.Keypad7)) {
				Vector3 smartFwd = Camera.main.transform.TransformDirection (new Vector3 (-1f, 0f, 1f));
				ShootBall (90f, new Vector2 (smartFwd.x, smartFwd.z));
			} else if (Input.GetKeyDown (KeyCode.Keypad8)) {
				Vector3 smartFwd = Camera.main.transform.TransformDirection (new Vector3 (0f, 0f, 1f));
				ShootBall (90f, new Vector2 (smartFwd.x, smartFwd.z));
			} else if (Input.GetKeyDown (KeyCode.Keypad9)) {
				Vector3 smartFwd = Camera.main.transform.TransformDirection (new Vector3 (1f, 0f, 1f));
				ShootBall (90f, new Vector2 (smartFwd.x, smartFwd.z));
			}
			//shooting regular.
			if (Input.GetKeyDown (KeyCode.X)) {
				// X shoots along the player's own facing instead of the camera's.
				Vector3 smartFwd = transform.TransformDirection (Vector3.forward);
				ShootBall (110f, new Vector2 (smartFwd.x, smartFwd.z));
			}
			if (Input.GetKeyDown (KeyCode.C)) {
				// C queues the hard tackle on the game-wide task pipe rather than starting it on
				// this object.
				GameManager.instance.taskPipe.AddCoroutine (DoHardTackle ());
			}
			// V turns dribbling on if the player holds the ball, and Space turns it off.
			if (Input.GetKeyDown (KeyCode.V)) {
				SwitchDribble (true);
			}
			if (Input.GetKeyDown (KeyCode.Space)) {
				SwitchDribble (false);
			}
		}

	}

	void OnGUI ()
	{
	}

	//turns ai shoot function on and of in timely manner so that players don't shoots all the time.
	IEnumerator IENExtShoot ()
	{
		// While nextAIShoot is false the AI neither shoots nor passes, though it still picks
		// targets.
		nextAIShoot = false;
		yield return new WaitForSeconds (1f);
		nextAIShoot = true;
	}

	//Some logic is in here.
	void SetAIAttackingTarget ()
	{
		Vector3 pointerDirection = myTeam.opponentTeam.GetTeamGoalPost ().position - transform.position;
		pointerDirection.y = 0f;

		//probablity to shoot when in the circle.
		if (Vector3Distance (myTeam.opponentTeam.GetTeamGoalPost ().position, transform.position) < StaticData.circleDistance - 1f) {
			// Within circleDistance - 1 of the opponent goal the carrier only shoots, at power 500
			// with a random yaw of -15 to 14 degrees (the integer Random.Range excludes its upper
			// bound). It then waits a second through IENExtShoot and restarts the pickup block.
			// The method returns here either way, so the target is not changed.
			if (nextAIShoot) {
				Vector3 opponentGoalDir = myTeam.opponentTeam.GetTeamGoalPost ().position - transform.position;
				int directionChange = 0;
				int pChance = Random.Range (0, 100);
				//logic for dealing with keepers blocking the shot.
				directionChange = Random.Range (-15, 15);
				opponentGoalDir = Quaternion.Euler (0f, directionChange, 0f) * opponentGoalDir;
				thisPlayerControler.ShootBall (500f, opponentGoalDir, false, true);
				StartCoroutine (IENExtShoot ());
				// Stopping the named coroutine first restarts the 3-second window instead of
				// letting an older timer reopen pickup early.
				StopCoroutine ("BallAcquireTimeResetter");
				StartCoroutine ("BallAcquireTimeResetter");
			}
			return;
		} else if (Vector3Distance (myTeam.opponentTeam.GetTeamGoalPost ().position, transform.position) <
		           StaticData.circleDistance * 1.5) {
			target = ObjectReferenceList.instance.userGoalPost.position;
		} else if(GameManager.instance.isPenaltyShoot){
			target = ObjectReferenceList.instance.userGoalPost.position;
		}else 
			if (selectedTarget == null) {
			// A new random roaming point is picked when none is held; the next branch does the
			// same once the player is within 2.5 of the current one.
			int randomSelect = Random.Range (0, ObjectReferenceList.instance.randomPoints.Length);
			target = ObjectReferenceList.instance.randomPoints [randomSelect].transform.position;
			selectedTarget = ObjectReferenceList.instance.randomPoints [randomSelect];
		} else if (Vector3Distance (transform.position, selectedTarget.transform.position) < 2.5f) {
			int randomSelect = Random.Range (0, ObjectReferenceList.instance.randomPoints.Length);
			target = ObjectReferenceList.instance.randomPoints [randomSelect].transform.position;
			selectedTarget = ObjectReferenceList.instance.randomPoints [randomSelect];
		} else {
			target = selectedTarget.transform.position;
		}

		// Each opponent that is ahead and in the yellow zone prompts a decision. The loop returns
		// on the first such opponent, so later opponents are not examined this frame.
		foreach (PlayerAI player in myTeam.opponentTeam.teamPlayers) {
			RespectiveDistance rDist = GetRespectiveDis (transform, player.transform);
			RespectivePosition rPos = GetRespectivePos (transform, player.transform);

			if (rPos == RespectivePosition.Front && rDist == RespectiveDistance.Yellow) {
				if (previousTargetPlayer != player) {
					previousTargetPlayer = player;
					//AI offence starts here;
					//select one of the following options
					//-> dribble, whirl, pass to someone, search for shoot.
					int attackingChance = 100 - (5 - GetAttackSkill ()) * 15; //chance increases with better skill.
					attackingChance = Mathf.Clamp (attackingChance, 10, 90); //clamped between 10% and 90%
					bool isDribble = ProbablityChance.IsSuccess (attackingChance);
					if (isDribble) {
						SwitchDribble (true);
						return;
					} else {
						// Forward candidates are measured to the opponent goal and backward ones
						// to this team's goal, so distanceFromGoalPost means something different
						// in each list.
						List<AIPassablePlayer> validForwardPlayers = GetPassablePlayerForAI (RespectivePosition.Front, myTeam.opponentTeam.GetTeamGoalPost ());
						List<AIPassablePlayer> validBackwardPlayers = GetPassablePlayerForAI (RespectivePosition.Back, myTeam.GetTeamGoalPost ());
						AIPassablePlayer maxPlayer = null;
						float minDistance = float.MaxValue;
						if (validForwardPlayers.Count > 0) {
							for (int i = 0; i < validForwardPlayers.Count; i++) {
								// The forward pass goes to the teammate closest to the goal. If
								// there is none, the backward pass goes to the one farthest from
								// its own goal.
								if (validForwardPlayers [i].isValid && validForwardPlayers [i].distanceFromGoalPost < minDistance) {
									minDistance = validForwardPlayers [i].distanceFromGoalPost;
									maxPlayer = validForwardPlayers [i];
								}
							}
						}

						float maxDistance = float.MinValue;
						if (maxPlayer == null) {
							for (int i = 0; i < validBackwardPlayers.Count; i++) {
								if (validBackwardPlayers [i].distanceFromGoalPost > maxDistance) {
									maxDistance = validBackwardPlayers [i].distanceFromGoalPost;
									maxPlayer = validBackwardPlayers [i];
								}
							}
						}


						Vector2 dir;
						float power;
						if (maxPlayer == null) {
							// With no candidate, the ball goes straight ahead at 400. The forward's
							// (x, z) go into the Vector2, as the shot below reads them.
							Vector3 forward = transform.TransformDirection (Vector3.forward);
							dir = new Vector2 (forward.x, forward.z);
							power = 400f;
						} else {
							dir = maxPlayer.direction;
							power = maxPlayer.power;
							// The chosen receiver chases the loose ball for 2.5 seconds.
							maxPlayer.player_ai.SelectForPass ();
						}
						// Power below minimumShortPassPower sends true as the third ShootBall
						// argument, which ShootBall elsewhere passes as its shoot-low flag.
						bool passType = true;
						if (power < StaticData.minimumShortPassPower) {
							passType = true;
						} else {
							passType = false;
						}
							
						// Even when the cooldown blocks the pass, previousTargetPlayer is already
						// set. No retry happens against the same opponent until another one
						// triggers a decision.
						if (nextAIShoot) {
							Vector3 shootipIT = new Vector3 (dir.x, 0f, dir.y);
							thisPlayerControler.ShootBall (power, shootipIT, passType, false);
							StartCoroutine (IENExtShoot ());
							StopCoroutine ("BallAcquireTimeResetter");
							StartCoroutine ("BallAcquireTimeResetter");
						}
						return;
					}

				} else {
					// The same opponent is still ahead, so nothing is done and the target set
					// above is kept.
					return;
				}
			}
		}
	}

	//gets resetted with timely manner.
	public void FreezBallAcquisitionTime ()
	{
		// Called on a carrier that loses the ball to a soft tackle, restarting its 3-second pickup
		// block.
		StopCoroutine ("BallAcquireTimeResetter");
		StartCoroutine ("BallAcquireTimeResetter");
	}

	IEnumerator BallAcquireTimeResetter ()
	{
		canGetBall = false;
		yield return new WaitForSeconds (3f);
		canGetBall = true;
	}

	/// <summary>
	/// Builds one entry per other teammate whose angle from RelativePosition.FindRespectiveAngle
	/// falls in the requested half: under 90 or over 270 is Front, anything else Back. Each entry
	/// holds the flat distances to this player and to the given goal post, a normalized x/z
	/// direction and a power from GetRequiredVelocity. The list is empty when no teammate is in
	/// that half.
	/// </summary>
	List<AIPassablePlayer> GetPassablePlayerForAI (RespectivePosition resPos, Transform goalPost)
	{
		List<AIPassablePlayer> playerlist = new List<AIPassablePlayer> ();

		PlayerAI[] team = myTeam.teamPlayers;
        {
            for (int i = 0; i < team.Length; i++)
            {
                if (team[i] == this)
                    continue;
                RespectivePosition calculated_resPos;
                float angle = RelativePosition.FindRespectiveAngle(transform, team[i].transform);

                if (angle < 90 || angle > 270)
                {
                    calculated_resPos = RespectivePosition.Front;
                }
                else
                {
                    calculated_resPos = RespectivePosition.Back;
                }
                if (calculated_resPos == resPos)
                {
                    float distance_from_player = Vector3Distance(transform.position, team[i].transform.position);
                    float distance_from_goalPost = Vector3Distance(team[i].transform.position, goalPost.position);
                    Vector3 dir = team[i].transform.position - transform.position;
                    Vector2 direction = new Vector2(dir.x, dir.z);
                    direction.Normalize();
                    float power = GetRequiredVelocity(team[i].transform.position);
                    AIPassablePlayer a_player = new AIPassablePlayer(distance_from_player, distance_from_goalPost, direction, power, team[i]);
                    playerlist.Add(a_player);
                }
            }
        }
		return playerlist;
	}

	/// <summary>
	/// Soft tackle, walk and strafe are reset each frame, then the rules run in order so later ones
	/// override the target. The nearest teammate without the ball chases it, then come defence
	/// against an opposing carrier, then roaming for an own carrier, then the chase of a pass
	/// received while the ball is loose.
	/// </summary>
	void SetBehaviourTarget ()
	{
		//soft tackling;
		DoSoftTackle (false);
		//animation switching;
		thisPlayerControler.SwitchToStrafeWalk (false, false);
		thisPlayerControler.SwitchToWalk (false);
		if (canUserControl && isInUserControl ())
			return;
		//standalone behaviours:

		if (this == myTeam.minDistanceTeamPlayer && !hasBall) {
			target = theBall.position;
		}
		//I: if opponent team has ball| AND I am not the player having ball.

		if (myTeam.opponentTeam.hasTeamBall && !hasBall) {
			// User-team players return here, before the pass-reception block at the end.
			if (myTeam.isUserTeam) {
				//haven't finished testing this for user control yet.
				return;
			}
			RespectiveDistance rDist = GetRespectiveDis (myTeam.opponentTeam.activePlayer.transform, transform);
			RespectivePosition rPos = GetRespectivePos (myTeam.opponentTeam.activePlayer.transform, transform);
			bool specialEvent = false;
			bool leftORright = (angel_from_player > 0 && angel_from_player < 180) ? false : true; 
			switch (rPos) {
				//I am in front of the ball carrier.
			case RespectivePosition.Front:
				// In front of the carrier the player only soft-tackles and keeps its current
				// target.
				DoSoftTackle (true);
				break;
				//I am on the left of the ball carrier.
			case RespectivePosition.Left:
				// Left side, yellow zone: the player strafes to a point yellowZoneDistance - 0.5
				// ahead of the carrier, along the carrier's facing.
				if (rDist == RespectiveDistance.Yellow) {
					target = myTeam.opponentTeam.activePlayer.transform.TransformDirection (Vector3.forward);
					target *= StaticData.yellowZoneDistance - 0.5f;
					target += myTeam.opponentTeam.activePlayer.transform.position;
					thisPlayerControler.SwitchToStrafeWalk (true, true);
					specialEvent = true;
				}
                // Left side, closer: the same move but to redZoneDistance - 0.5 ahead, which stays
                // tight in front of the carrier.
                if (rDist == RespectiveDistance.Red || rDist == RespectiveDistance.TackleDistance)
                {
					target = myTeam.opponentTeam.activePlayer.transform.TransformDirection (Vector3.forward);
					target *= StaticData.redZoneDistance - 0.5f;
					target += myTeam.opponentTeam.activePlayer.transform.position;
					thisPlayerControler.SwitchToStrafeWalk (true, true);
					specialEvent = true;
				}
				break;
				//I am on the right of the ball carrier.
			case RespectivePosition.Right:
				// Right side, yellow zone: the player strafes to a point redZoneDistance - 0.5 out
				// to the carrier's right, with the strafe direction flag false.
				if (rDist == RespectiveDistance.Yellow) {
					target = myTeam.opponentTeam.activePlayer.transform.TransformDirection (Vector3.right);
					target *= StaticData.redZoneDistance - 0.5f;
					target += myTeam.opponentTeam.activePlayer.transform.position;
					thisPlayerControler.SwitchToStrafeWalk (true, false);
					specialEvent = true;
				}
				// In the red zone on the right the player heads straight at the carrier. That is
				// not a special event, so the walk rules below apply.
				if (rDist == RespectiveDistance.Red)
					target = myTeam.opponentTeam.activePlayer.transform.position;
				// At tackle distance on the right, a hard tackle is queued on the task pipe.
				if (rDist == RespectiveDistance.TackleDistance) {
					GameManager.instance.taskPipe.AddCoroutine (DoHardTackle ());
					//tackling function.
				}
				break;
				//I am behind the ball carrier.
			case RespectivePosition.Back:
				// Behind, yellow zone: the player strafes to a point yellowZoneDistance - 0.5 to
				// the carrier's right.
				if (rDist == RespectiveDistance.Yellow) {
					target = myTeam.opponentTeam.activePlayer.transform.TransformDirection (Vector3.right);
					target *= StaticData.yellowZoneDistance - 0.5f;
					target += myTeam.opponentTeam.activePlayer.transform.position;
					thisPlayerControler.SwitchToStrafeWalk (true, true);
					specialEvent = true;
				}
                // Behind, closer: the same side point at redZoneDistance - 0.5.
                if (rDist == RespectiveDistance.Red || rDist == RespectiveDistance.TackleDistance)
                {
					target = myTeam.opponentTeam.activePlayer.transform.TransformDirection (Vector3.right);
					target *= StaticData.redZoneDistance - 0.5f;
					target += myTeam.opponentTeam.activePlayer.transform.position;
					thisPlayerControler.SwitchToStrafeWalk (true, true);
					specialEvent = true;
				}
				break;
			}
			// Without a strafe move, walk is off in the yellow or red zone, on when the target is
			// within minimumDistanceCoverByWalk, and off otherwise.
			if (!specialEvent && (rDist == RespectiveDistance.Yellow || rDist == RespectiveDistance.Red)) {
				thisPlayerControler.SwitchToWalk (false);
			} else if (!specialEvent && (Mathf.Abs (Vector3Distance (transform.position, target)) < StaticData.minimumDistanceCoverByWalk)) {
				thisPlayerControler.SwitchToWalk (true);
			} else if (!specialEvent) {
				thisPlayerControler.SwitchToWalk (false);
			}
		}
		//II: if my team has ball.
		//and
		//I am the player that has got the ball. 
		else if (myTeam.hasTeamBall && hasBall && !canUserControl) {
			// The AI carrier is pointed at randomPoints[nextMovePoint]. SetAIAttackingTarget runs
			// later in LateUpdate and overwrites this target.
			target = ObjectReferenceList.instance.randomPoints [nextMovePoint].transform.position;
			thisPlayerControler.SwitchToWalk (false);
		}
		//I am selected for having to retrive incoming ball.
		if (isSelectedForPass) {
			if (ObjectReferenceList.instance.theBallComponent.IsBallParentless ()) {
				target = theBall.position;
				thisPlayerControler.SwitchToWalk (false);
			}
		}
	}

	/// <summary>
	/// Sectors by angle: Front is within half of frontAngle either side of 0/360. Right runs from
	/// there to front + rightAngle, and Left from 180 + backAngle/2 to that plus leftAngle.
	/// Everything else, including any gap, is Back. With frontAngle 60, rightAngle 90, backAngle 60
	/// and leftAngle 90, that gives Front for 0–30 and 330–360, Right for 30–120, Left for 210–300
	/// and Back for the rest.
	/// </summary>
	RespectivePosition GetRespectivePos (Transform center, Transform who)
	{
		float angle = RelativePosition.FindRespectiveAngle (center, who);
		angel_from_player = angle;
		float front = (StaticData.frontAngle / 2);
		float right = front + StaticData.rightAngle;
		float left = (180 + (StaticData.backAngle / 2)) + StaticData.leftAngle;

		if (angle <= StaticData.frontAngle / 2 || angle >= 360 - (StaticData.frontAngle / 2)) {
			return RespectivePosition.Front;
		} else if (angle >= front && angle <= right) {
			return RespectivePosition.Right;
		} else if (angle >= 180 + (StaticData.backAngle / 2) && angle <= left) {
			return RespectivePosition.Left;
		} else if (angle >= 180 - (StaticData.backAngle / 2) && angle <= 180 + (StaticData.backAngle / 2)) {
			return RespectivePosition.Back;
		} else {
			return RespectivePosition.Back;
		}

	}

    /// <summary>
    /// Bands are checked from the smallest threshold up, and each bound is exclusive. With tackle
    /// 1, red 2 and yellow 4, a distance of 1.5 is Red and exactly 4 is Green.
    /// </summary>
    RespectiveDistance GetRespectiveDis(Transform center, Transform who)
    {
        float distance = RelativePosition.Find2dDistance(center.position, who.position);
        if (distance < StaticData.tackleZoneDistance)
        {
            return RespectiveDistance.TackleDistance;
        }
        else if (distance < StaticData.redZoneDistance)
        {
            return RespectiveDistance.Red;
        }
        else if (distance < StaticData.yellowZoneDistance)
        {
            return RespectiveDistance.Yellow;
        }
        else
        {
            return RespectiveDistance.Green;
        }
    }

	public void RegisterForEvent ()
	{
		// myTeam and its opponentTeam must be assigned first. Each call adds one more
		// subscription, so calling it twice runs OnOpponentTmShoot twice per shot.
		myTeam.opponentTeam.OnOpponentTeamBallShoot += OnOpponentTmShoot;
	}

	/// <summary>
	/// a and b are struct copies, so zeroing y does not touch the callers' vectors. A ball straight
	/// above a player reads as distance 0.
	/// </summary>
	float Vector3Distance (Vector3 a, Vector3 b, bool showDebug = false)
	{
		a.y = 0f;
		b.y = 0f;
		return Vector3.Distance (a, b);
	}

	/// <summary>
	/// Only the sign of distance matters: a positive distance gives weight 1, and zero or negative
	/// gives 0. LateUpdate passes -0.1 on pickup, so the weight is 0 there.
	/// </summary>
	void SetHockeyIK (bool setIK, float distance)
	{
		float minDis = StaticData.minimumIkRange;
		float h = distance > 0f ? 1f : 0f;
		thisPlayerControler.SetHockeyIK (setIK, h);

	}

	IEnumerator LatePlayerControllerChange (bool toUser)
	{
		// ChangePlayerControl runs one second after the coroutine starts.
		yield return new WaitForSeconds (1f);
		ChangePlayerControl (toUser);
	}

	IEnumerator PlayerSelectedForPass ()
	{
		yield return new WaitForSeconds (2.5f);
		isSelectedForPass = false;
	}

	void Log (object s)
	{
	}

	//interface functions; called by other class to trigger action in this class.
	public void Initialize (int speed, int attackSkill, int defSkill, Player p, JerseyData jData)
	{
		playerSpeed = speed;
		attackingPlayerSkill = attackSkill;
		defendingPlayerSkill = defSkill;
		thisPlayer = p;
		jd = jData;
		// Max speed scales with the 1–5 rating: 5 gives 5.5, 3 gives 5.5 * 0.8 = 4.4, and 1 gives
		// 5.5 * 0.6 = 3.3.
		float maxSpeed = 5.5f * (1f - (5 - speed) * 0.1f);
		GetComponent<MovementControler>().SetPlayerSpeed(maxSpeed);
		// Reads myTeam.isUserTeam, so the team must be assigned before Initialize.
		PlayerModelStyle.instance.UpdatePlayerStyle (transform, p, jd, myTeam.isUserTeam, string.Empty);
	}

	public void ChangePlayerCircleColor (bool isOrange)
	{
		// The circle is white unless isOrange is set.
		Color playerColor = Color.white;
		if (isOrange)
			playerColor = new Color (255f / 256f, 55f / 256f, 22f / 256f, 1f);
		if (playerSelector != null)
			playerSelector.GetComponent<Renderer> ().material.color = playerColor;
	}

	public int GetPlayerSpeed ()
	{
		return playerSpeed;
	}

	public int GetAttackSkill ()
	{
		return attackingPlayerSkill;
	}

	public int GetDefenceSkill ()
	{
		return defendingPlayerSkill;
	}

	public void SelectForPass ()
	{
		// Restarting by name extends the 2.5-second window on a repeat selection, so an older
		// timer cannot clear the flag early.
		StopCoroutine ("PlayerSelectedForPass");
		isSelectedForPass = true;
		StartCoroutine ("PlayerSelectedForPass");
	}

	public bool isInUserControl ()
	{
		// Requires both conditions. The team's activePlayer alone is not enough without
		// canUserControl.
		if (myTeam.activePlayer == this && canUserControl == true) {
			return true;
		}
		return false;
	}

	public void ChangePlayerControl (bool toUser)
	{
		if (playerSelector == null)
			return;
		// Shows or hides the control circle. Handing control back to the AI also switches walking
		// on.
		playerSelector.SetActive (toUser);
		if (!toUser) {
			thisPlayerControler.SwitchToWalk (true);
		}
	}

	public Transform GetBallHolder ()
	{
		// The lookup runs only while the cache is null. It searches the left hand's cube first and
		// then the right hand's, and caches that cube's BallHolder child.
		if (ballHolder == null) {
			Transform leftHand = transform.FindChild ("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:LeftShoulder/mixamorig:LeftArm/mixamorig:LeftForeArm/mixamorig:LeftHand");
			Transform rightHand = transform.FindChild ("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:RightShoulder/mixamorig:RightArm/mixamorig:RightForeArm/mixamorig:RightHand");
			Transform ballHoldHand = leftHand.FindChild ("pasted__pCube3");
			if (ballHoldHand == null)
				ballHoldHand = rightHand.FindChild ("pasted__pCube3");
			ballHolder = ballHoldHand.FindChild ("BallHolder");
			return ballHolder;
		} else {
			return ballHolder;
		}
	}

	public bool HasPlayerBall ()
	{
		return hasBall;
	}

	public void SetHasBallVariable ()
	{
		hasBall = true;
		// Sets the animator's hasBall parameter as well as the field.
		this.gameObject.GetComponent<Animator> ().SetBool ("hasBall", true);
	}

	public void ChangePlayerColor (Color c)
	{
	}

	/// <summary>
	/// Does nothing unless the team's shootSwitch is on. dir is normalized, and a teammate within
	/// angleRangeForPassing of it is preferred. The teammate nearest that axis supplies the
	/// direction and power, and a pass shorter than minimumShortPassDistance is shot low. With no
	/// such teammate, power below minimumShortPassPower becomes a low shot at 400 and anything else
	/// a high shot at 500.
	/// </summary>
	public void ShootBall (float power, Vector2 dir)
	{
		if (!myTeam.shootSwitch) {
			return;
		}
		var shouldShootLow = false;
		inputTarget = dir;

		#region Smart Shooting
		dir.Normalize ();

		#region PASS SHOOTING CODE
		List<PassablePlayer> validPlayers = GetPassablePlayerList (dir);
		if (validPlayers.Count > 0) {
			//yayyy found a passable player.
			float leastAngle = 360;
			PassablePlayer leastAnglePlayer = null;
			foreach (PassablePlayer player in validPlayers) {
				if (player.angleWithAxis < leastAngle) {
					leastAngle = player.angleWithAxis;
					leastAnglePlayer = player;
				}
			}
			dir = leastAnglePlayer.direction;
			power = leastAnglePlayer.power;
			// A receiver is marked to chase the ball only when this player actually has it.
			if (hasBall)
				leastAnglePlayer.player_ai.SelectForPass ();
			if (leastAnglePlayer.distance < StaticData.minimumShortPassDistance) {
				shouldShootLow = true;
			} else {
				shouldShootLow = false;
			}

			// passID is counted once per shot that goes to a teammate.
			passID++;
		} else if (power < StaticData.minimumShortPassPower) {
			power = 400f;
			shouldShootLow = true;
		} else {
			power = 500f;
			shouldShootLow = false;
		}
		#endregion

		#endregion
		var finalShootDir = new Vector3 (dir.x, 0f, dir.y);
		shootTarget = finalShootDir;
		s_power = power;
		// Without the ball nothing is shot, though shootTarget and s_power are still stored.
		if (hasBall) {
			// Within circleDistance + 2 of the opponent goal the pass choice is dropped and the
			// ball goes straight at the goal at power 500.
			if (Vector3Distance (transform.position, myTeam.opponentTeam.GetTeamGoalPost ().transform.position) < StaticData.circleDistance + 2f) {
				Vector3 dirToCenter = myTeam.opponentTeam.GetTeamGoalPost ().transform.position - transform.position;
				dirToCenter.y = 0f;
				thisPlayerControler.ShootBall (500f, dirToCenter, false, true);
			} else {
				thisPlayerControler.ShootBall (power, finalShootDir, shouldShootLow);
			}

			// The first shot starts the match. A shot while isCenterring is set calls
			// PauseGame(false, true).
			if (GameManager.instance.hasGameStarted == false) {
				GameManager.instance.StartGame ();
			}

			if (GameManager.instance.isCenterring) {
				GameManager.instance.PauseGame (false, true);
			}

			// A shot while isInverseChecking is set schedules the same PauseGame call half a
			// second later.
			if (BallOutSideBoundary.instance.isInverseChecking) {
				StartCoroutine (BallOutSideBoundaryResetter ());
			}

			StartPenaltyResetter ();
		}
	}

	public void StartPenaltyResetter ()
	{
		if (GameManager.instance.isPenaltyShoot) {
			// Started by name, so StopPenaltyResetter can cancel it.
			StartCoroutine ("PenaltyResetter");
		}
	}

	public void StopPenaltyResetter ()
	{
		StopCoroutine ("PenaltyResetter");
	}

	IEnumerator PenaltyResetter ()
	{
		yield return new WaitForSeconds (0.5f);
	}

	IEnumerator BallOutSideBoundaryResetter ()
	{
		yield return new WaitForSeconds (0.5f);
		// A restart that the end of the half-time break has ended meanwhile is not resumed.
		if (!BallOutSideBoundary.instance.isInverseChecking)
			yield break;
		// The flag is cleared only after PauseGame is called.
		GameManager.instance.PauseGame (false, true);
		BallOutSideBoundary.instance.isInverseChecking = false;
	}

	/// <summary>
	/// The shared passDummy transform is moved to this player and turned to face dir.
	/// FindRespectiveAngle then measures teammates against the shot direction instead of the body.
	/// A teammate is kept when its angle is within half of angleRangeForPassing of 0/360: with a
	/// range of 40, angles of 15 and 345 pass and 25 does not.
	/// </summary>
	List<PassablePlayer> GetPassablePlayerList (Vector2 dir)
	{
		List<PassablePlayer> playerlist = new List<PassablePlayer> ();

		Transform dummyPass = ObjectReferenceList.instance.passDummy;
		dummyPass.position = transform.position;
		dummyPass.forward = new Vector3 (dir.x, 0, dir.y);
        {
            for (int i = 0; i < myTeam.teamPlayers.Length; i++)
            {
                if (this == myTeam.teamPlayers[i])
                    continue;
                float angle = RelativePosition.FindRespectiveAngle(dummyPass, myTeam.teamPlayers[i].transform);
                if
                       (angle < StaticData.angleRangeForPassing / 2 || angle > 360 - (StaticData.angleRangeForPassing / 2))
                {
                    Vector3 dirToPlayer = myTeam.teamPlayers[i].transform.position - transform.position;
                    dirToPlayer.Normalize();
                    float requiredPower = GetRequiredVelocity(myTeam.teamPlayers[i].transform.position);
                    PassablePlayer p = new PassablePlayer(dirToPlayer, requiredPower, myTeam.teamPlayers[i]);
                    p.distance = Vector3Distance(myTeam.teamPlayers[i].transform.position, transform.position);
                    p.SetAngle(angle);
                    playerlist.Add(p);
                }
            }
        }
		return playerlist;
	}


	/// <summary>
	/// Power is the flat distance times deltaVelocity, clamped to 400–500. With deltaVelocity 20, a
	/// teammate 22 away gets 440, while one 10 away still gets 400.
	/// </summary>
	float GetRequiredVelocity (Vector3 pos)
	{
		float distance = Vector3Distance (pos, transform.position);
		float velocity = distance * StaticData.deltaVelocity;
		velocity = Mathf.Clamp (velocity, 400f, 500f);
		return velocity;
	}

	public void OnOpponentTmShoot (PlayerAI OpponentPlayer)
	{
		//resetter for hasShootByOpponentpLayer;
		StartCoroutine (IEOnOpponentTmShoot ());
	}

	IEnumerator IEOnOpponentTmShoot ()
	{
		hasOpponentPlayerShoot = true;
		yield return new WaitForSeconds (1f);
		hasOpponentPlayerShoot = false;
	}

	public void OnThisPlayerBallShoot ()
	{
		// Relays this controller's shot event to the team, passing this player as the shooter.
		myTeam.CallBallShootEvent (this);
	}

	public void HardTackle ()
	{

		// Starts the tackle directly on this object, unlike the C key path, which queues it on the
		// task pipe.
		StartCoroutine (DoHardTackle ());

	}

	public void FreezTranslation ()
	{
		if (thisPlayerControler) {
			// canMove stays true, so LateUpdate and tackles keep running, but translation stops.
			// GetComponent covers calls made before Start has cached the controller.
			thisPlayerControler.canMove = true;
			thisPlayerControler.canTranslate = false;
		} else {
			GetComponent<MovementControler> ().canMove = true;
			GetComponent<MovementControler> ().canTranslate = false;
		}
	}

	public void HardTackleEvent ()
	{
		// Releases the wait loop in DoHardTackle.
		executeHardTackleLogic = true;
	}

	/// <summary>
	/// Gives up unless hardTackleSwitch is on, the player can move and, on the user team, it is the
	/// controlled player. A user without the ball always plays the animation. The tackle only
	/// resolves when an opponent holds the ball within redZoneDistance: it waits up to 3 seconds
	/// for HardTackleEvent, then checks again at redZoneDistance - 0.5.
	/// </summary>
	IEnumerator DoHardTackle ()
	{
		if (!myTeam.hardTackleSwitch) {
			yield break;
		}

		if (!thisPlayerControler.canMove) {
			yield break;
		}
		if (myTeam.isUserTeam && !isInUserControl ()) {
			yield break;
		}
		if (!hasBall && myTeam.isUserTeam) {
			//player pressed shoot and has no ball so just play animation.
			thisPlayerControler.DoHardTackle ();
		}
		//normal hard tackle behaviour.
		if (theBall.root.tag == myTeam.opponentTeam.teamTag && distanceFromBall < StaticData.redZoneDistance) {
			if (!myTeam.isUserTeam) {
				thisPlayerControler.DoHardTackle ();
			}
			float waitTime = 0f;
			do {
				// Frame times add up until the event arrives. After 3 seconds without it the
				// tackle is dropped and executeHardTackleLogic is left as it was.
				waitTime += Time.deltaTime;
				if (waitTime > 3f) {
					yield break;
				}
				yield return new WaitForEndOfFrame ();
			} while (executeHardTackleLogic == false);
			executeHardTackleLogic = false;
			if (theBall.root.tag == myTeam.opponentTeam.teamTag && distanceFromBall < StaticData.redZoneDistance - 0.5f
			) {
				int attackerSkill = theBall.root.gameObject.GetComponent<PlayerAI> ().GetAttackSkill ();
				int defenderSkill = GetDefenceSkill ();
				// chance is the odds of a foul and grows as the defender gets weaker against the
				// attacker. Defender 5 against attacker 1 (difference 4) gives 4. Equal skills
				// give 30, and defender 2 against attacker 4 (difference -2) gives 40. Differences
				// beyond ±4 fall back to 40.
				int difference = defenderSkill - attackerSkill;
				int chance = 1;
				if (difference == 4) {
					chance = 4;
				} else if (difference == 3) {
					chance = 10;
				} else if (difference == 2) {
					chance = 15;
				} else if (difference == 1) {
					chance = 25;
				} else if (difference == 0) {
					chance = 30;
				} else if (difference == -1) {
					chance = 35;
				} else if (difference == -2) {
					chance = 40;
				} else if (difference == -3) {
					chance = 45;
				} else if (difference == -4) {
					chance = 50;
				} else {
					chance = 40;
				}

				// The user team always has a fixed 15 percent foul chance.
				if (myTeam.teamTag == StaticData.userTag) {
					chance = 15;
				}

				bool faultChance = ProbablityChance.IsSuccess (chance);
				MovementControler mc = theBall.root.gameObject.GetComponent<MovementControler> ();
				// A carrier that is shooting or dribbling cannot be tackled cleanly by the AI,
				// which always fouls then. For the user team only a successful foul roll is a
				// foul, so a shooting or dribbling carrier still loses the ball.
				if (mc.isShooting || mc.isDribbling || faultChance) {
					if (myTeam.teamTag == StaticData.userTag) {
						if (faultChance) {
							Referee.instance.RegisterFaultEvent (this, theBall.root);
						} else {
							ObjectReferenceList.instance.theBallComponent.BallHardTackled (transform.TransformDirection (Vector3.forward));
						}
					} else {
						// player failed
						Referee.instance.RegisterFaultEvent (this, theBall.root);
					}
				} else {
					// player won
					ObjectReferenceList.instance.theBallComponent.BallHardTackled (transform.TransformDirection (Vector3.forward));
				}

			}
		}


	}

	public void DoSoftTackle (bool isTackleOn)
	{
		// Does nothing when soft tackling is switched off or this player holds the ball. Otherwise
		// it sets the controller's soft-tackle state and checks at once for a steal.
		if (!myTeam.softTackleSwitch) {
			return;
		}
		if (hasBall) {
			return;
		}


		thisPlayerControler.SoftTackle (isTackleOn);
		SoftTackleCheck ();
	}

	void SoftTackleCheck ()
	{
		// A steal needs all of these: the controller is soft tackling, the ball is within
		// minimumDistanceForSoftTackling of this player's holder, the ball sits under an
		// opponent-tagged root, and this player is within softTackleAngle of that carrier's
		// facing.
		if (thisPlayerControler.IsSoftTackling2 ()) {
			if (Vector3Distance (ObjectReferenceList.instance.theBall.transform.position, GetBallHolder ().position) < StaticData.minimumDistanceForSoftTackling) {
				if (theBall.parent == null)
					return;
				if (theBall.root.tag == myTeam.opponentTeam.teamTag) {
					float respPos = RelativePosition.FindRespectiveAngle (theBall.transform.root, transform);
					RespectivePosition rPos = RespectivePosition.Back;
					if (respPos <= StaticData.softTackleAngle / 2 || respPos >= 360 - (StaticData.softTackleAngle / 2)) {
						rPos = RespectivePosition.Front;
					}
					if (rPos == RespectivePosition.Front) {
						PlayerAI player = theBall.root.gameObject.GetComponent<PlayerAI> ();
						MovementControler mContorler = theBall.root.gameObject.GetComponent<MovementControler> ();
						int differenceInSkill = player.GetAttackSkill () - GetDefenceSkill ();
						int chance = 100;
						bool isSucess = true;
						isSucess = ProbablityChance.IsSuccess (chance);
						if (isSucess) {
							DoSoftTackle (false);
							// The carrier's pickup is blocked before the ball is freed. Otherwise
							// the carrier's next LateUpdate could take the ball straight back
							// before this player's SetParent holds.
							ObjectReferenceList.instance.theBall.transform.root.gameObject.GetComponent<PlayerAI> ().FreezBallAcquisitionTime ();
							ObjectReferenceList.instance.theBallComponent.FreeBall ();
							hasBall = ObjectReferenceList.instance.theBallComponent.SetParent (transform);
						}
					}

				}
			}
		}
	}


	public void SwitchDribble (bool isDribbleOn)
	{
		// Dribbling turns on only while the player holds the ball. Any other request switches it
		// off.
		if (isDribbleOn && hasBall) {
			thisPlayerControler.SwitchToDribble (true);
		} else {
			thisPlayerControler.SwitchToDribble (false);
		}
	}
}

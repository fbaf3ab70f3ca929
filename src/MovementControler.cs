/*
 * Drives a player's CharacterController and Animator from a two-axis input held in x_input and
 * y_input, which the keyboard fills when isDebuging is set and other code fills otherwise. Each
 * Update turns the input into a direction: camera-relative for the user-controlled player,
 * world-axis otherwise. It then rotates the facing toward that direction, smooths the speed, moves
 * the controller and feeds the animator. Coroutines started by the public methods set the flags
 * Update reads for shooting, tackling, dribbling, receiving and being tackled. A shot has two
 * steps: ShootBall turns the player and stores direction and power, and ShootEvent later hits the
 * ball with them. GlobalShootingReseter clears the flags if ShootEvent never comes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MovementControler : MonoBehaviour {

    /// <summary>
    /// Base run speed set by SetPlayerSpeed; Update multiplies it by speedPercentage to get the
    /// target speed.
    /// </summary>
    float walkSpeed = 3.0f;
    public float speedSmoothing = 10.0f;
    /// <summary>
    /// 1 for normal running and 0.6 while SwitchToWalk(true) is in effect.
    /// </summary>
    float speedPercentage = 1;
    /// <summary>
    /// Floor on the target speed of a computer-team player carrying the ball. maxSpeed is the top
    /// of the range SetPlayerSpeed maps to animationPercent.
    /// </summary>
    public const float minSpeed = 3.3f;
    public const float maxSpeed = 5.5f;
    public bool showFootprint = false;
    /// <summary>
    /// Degrees per second, recomputed every Update.
    /// </summary>
    float rotateSpeed = 500f;
    public bool showDebug = false;
    public bool isDebuging;
    float lookAtWeight = 1.0f;
    Transform lookAtObj;
    Transform hockeyObj;
    Quaternion baseHockeyRotation;
    public GameObject ball;
    bool setHockeyIK = false;
    float hockeyIKWeight;

    public GameObject footPrintObject;

    /// <summary>
    /// Read only in Update, and overwritten from the keyboard axes each frame when isDebuging is
    /// set.
    /// </summary>
    internal float x_input;
    internal float y_input;
    /// <summary>
    /// Units per second, measured from how far the transform actually moved since the previous
    /// frame.
    /// </summary>
    internal float velocity;

    bool rotManipulated = false;

    Animator animator;

    PlayerAI playerAI;

    /// <summary>
    /// When false, Update still turns the player but does not move the controller.
    /// </summary>
    internal bool canTranslate = true;

    public delegate void ShootBallAction();
    public event ShootBallAction OnBallShoot;

    float walkTimeStart, moveSpeed;

    public void ResetMoveDirection() {
        moveDirection = this.transform.forward;
    }


    Vector3 lastPosition, moveDirection, targetDirection;
    CharacterController controller;
    /// <summary>
    /// Captured once in Awake. Update pushes the player back to this height on every frame that
    /// gets past its early returns.
    /// </summary>
    float myYpos;

    /// <summary>
    /// While true, Update returns before moving or turning, leaving rotation to IEShootBall.
    /// </summary>
    internal bool isShooting = false;
    bool isGoalShooting = false;
    bool isTackling = false;
    bool isStrafeWalking = false;
    bool isLeftStrafeWalking = false;
    bool hasPlayerBall = false;
    internal bool isDribbling;
    bool isBallReciving = false;
    bool isTryingToRcv = false;

    /// <summary>
    /// When false, Update only sets moveSpeed 0 on the animator and returns.
    /// </summary>
    internal bool canMove = true;

    /// <summary>
    /// Set by SoftTackleAnimationDone and cleared when the soft tackle is switched off;
    /// IsSoftTackling2 requires it.
    /// </summary>
    bool hasSoftTackleFinished = false;

    void Awake() {
        moveDirection = transform.TransformDirection(Vector3.forward);
        animator = GetComponent<Animator>();
        controller = GetComponent<CharacterController>();
        myYpos = transform.position.y;
        playerAI = GetComponent<PlayerAI>();
    }

    void Start() {
        lookAtObj = ObjectReferenceList.instance.theBall.transform;
    }

    Vector3 reserveDir;
    float reservePower;
    bool reserverIsShortPass;

    /// <summary>
    /// True from the end of IEShootBall until the shot resolves or GlobalShootingReseter fires.
    /// ShootEvent does nothing without it.
    /// </summary>
    bool isReadyToShoot = false;

    void Update() {
        if (isDebuging) {
            x_input = Input.GetAxis("Horizontal");
            y_input = Input.GetAxis("Vertical");
        }

        velocity = Vector3.Distance(transform.position, lastPosition) / Time.deltaTime;
        lastPosition = transform.position;

        // Rotation drops to 50 only when nearly stationary and not in the turn-in-place state
        // (canMove true, canTranslate false). Moving at 1 unit/s or more always uses 500.
        if (velocity < 1) {
            if (canMove && !canTranslate ) {
                rotateSpeed = 500;
            } else {
                rotateSpeed = 50;
            }
        } else {
            rotateSpeed = 500;
        }


        Vector3 forward = Camera.main.transform.TransformDirection(Vector3.forward);
        forward.y = 0;
        // Forward flattened to the ground and rotated 90 degrees clockwise about y; for example,
        // forward (0,0,1) gives right (1,0,0).
        Vector3 right = new Vector3(forward.z, 0, -forward.x);
        Vector3 targetDirection;
        // The user's stick is read relative to the camera, while any other player's input is taken
        // as world x and z.
        if (playerAI.isInUserControl()) {
            targetDirection = x_input * right + y_input * forward;
        } else {
			targetDirection = new Vector3(x_input, 0, y_input);
        } 


        Vector3 targetDirectionRaw = targetDirection;

        Log(targetDirection);

        if (targetDirection != Vector3.zero) {
            // Below 90% of walkSpeed, a target within 5 degrees is taken at once. Otherwise, and
            // always at higher speed, the direction turns by at most rotateSpeed degrees per
            // second: 500 at 60 fps is about 8.3 degrees per frame.
            if (moveSpeed < walkSpeed * 0.9) { 
                if (Vector3.Angle(moveDirection, targetDirection) < 5) {
                    moveDirection = targetDirection.normalized;
                } else {
                    moveDirection = 
						Vector3.RotateTowards(moveDirection, targetDirection, rotateSpeed * Mathf.Deg2Rad * Time.deltaTime, 0.0f);
                    moveDirection = moveDirection.normalized;
                }
            } else {
                moveDirection = 
					Vector3.RotateTowards(moveDirection, targetDirection, rotateSpeed * Mathf.Deg2Rad * Time.deltaTime, 0.0f);
                moveDirection = moveDirection.normalized;
            }


        } else {
            // With no input and no ball, the player keeps turning to face the ball on the ground
            // plane.
            if (!GetComponent<PlayerAI>().HasPlayerBall()) {
                Vector3 _dir =
					(ObjectReferenceList.instance.theBall.transform.position - transform.position).normalized;
                _dir.y = 0.0f;
                moveDirection = 
					Vector3.RotateTowards(moveDirection, _dir, rotateSpeed * Mathf.Deg2Rad * Time.deltaTime, 0.0f);
            }
        }

        float tspeed = speedSmoothing * Time.deltaTime;

        // After normalizing, the length is 1 with input and 0 without, so the target speed is
        // either walkSpeed times speedPercentage or zero.
        targetDirection.Normalize();
        float _tspeed = Mathf.Min(targetDirection.magnitude, 1.0f);

        _tspeed *= walkSpeed * speedPercentage;

        // A computer-team carrier runs at 70% but never below minSpeed: walkSpeed 4 gives 2.8,
        // raised to 3.3. The floor applies even with no input, where 0 becomes 3.3.
        if (hasPlayerBall && !playerAI.myTeam.isUserTeam) {
            _tspeed *= 0.7f;
            _tspeed = Mathf.Clamp(_tspeed, minSpeed, float.MaxValue);
        }

        // Eases toward the target by speedSmoothing times the frame time, which is about one sixth
        // of the gap per frame at 10 and 60 fps.
        moveSpeed = Mathf.Lerp(moveSpeed, _tspeed, tspeed);


        if (moveSpeed < walkSpeed * 0.3) {
            walkTimeStart = Time.time;
        }

        Vector3 delta = moveDirection * moveSpeed;


        delta *= Time.deltaTime;

        // A locked player, a goal shot and an ordinary shot each skip tackle handling, movement,
        // height pinning and rotation.
        if (!canMove) {
            animator.SetFloat("moveSpeed", 0.0f);
            return;
        }

        if (isGoalShooting) {
            // During a goal shot the player slides forward at 2 units per second in local space,
            // bypassing the controller.
            transform.Translate(Vector3.forward * Time.deltaTime * 2.0f);
            return;
        }

        if (isShooting) {
            return;
        }

        if (hasPlayerBall) {
            isTackling = false;
            animator.SetBool("sTackle", false);
            animator.SetBool("isTackling", false);
        }

        if (isTackling) {
            // If the ball now sits in this player's hierarchy, the soft tackle is switched off and
            // the frame ends.
            if ((ObjectReferenceList.instance.theBall.transform.root == transform.root)) {
                SoftTackle(false);
                return;
            }

            // A user-controlled soft tackle keeps the stick direction at 60% speed. Any other
            // tackle snaps the player to face the ball.
            if (playerAI.myTeam.isUserTeam && playerAI.isInUserControl() && IsSoftTackling()) {
                delta *= 0.6f;
            } else {
                Vector3 _d =
					(ObjectReferenceList.instance.theBall.transform.position - transform.position).normalized;
                _d.y = 0;
                transform.rotation = Quaternion.LookRotation(_d);
                moveDirection = _d;
            }

        }

        if (canTranslate && playerAI.myTeam.movementSwitch) {

            // When the raw input is no longer than this frame's step, the raw vector itself is
            // moved and speed resets to 0. For example, a 0.05 input against a 0.1 step moves 0.05
            // and stops.
            if (targetDirectionRaw.sqrMagnitude > delta.sqrMagnitude) {
                controller.Move(delta);
            } else {
                controller.Move(targetDirectionRaw);
                moveSpeed = 0;
            }

        }

        var _pos = this.transform.position;

        _pos.y = myYpos;
        this.transform.position = _pos;

        moveDirection.y = 0;

        transform.rotation = Quaternion.LookRotation(moveDirection);
        animator.SetFloat("moveSpeed", moveSpeed);
        animator.SetFloat("speedPercent", speedPercentage);

        animator.SetBool("hasBall", hasPlayerBall);

        if (showDebug) {
            Vector3 rayDirection = transform.TransformDirection(Vector3.forward) * 10;
            Debug.DrawRay(transform.position, rayDirection, Color.magenta);
        }

        if (playerAI.isInUserControl()) {
            Debug.DrawRay(transform.position, moveDirection * 5, Color.green);
            Debug.DrawRay(transform.position, targetDirection * 5, Color.red);
        }
    }

    #region OverlapMethods
    /// <summary>
    /// Runs only when the animator layer has IK Pass enabled. Strafing makes the head track
    /// lookAtObj, which Start sets to the ball; hockey IK pulls the right hand toward the ball
    /// while moving.
    /// </summary>
    void OnAnimatorIK() {
        if (isStrafeWalking) {
            animator.SetLookAtWeight(lookAtWeight, 0.1f, 0.6f, 1.0f, 0.5f);
            animator.SetLookAtPosition(lookAtObj.position);
        }

        if (setHockeyIK && moveSpeed > 0.1f && canMove) {
            animator.SetIKPositionWeight(AvatarIKGoal.RightHand, hockeyIKWeight);
            animator.SetIKPosition(AvatarIKGoal.RightHand,
                ObjectReferenceList.instance.theBall.transform.position);

            animator.SetLookAtWeight(lookAtWeight, 0.1f, 0.6f, 1.0f, 0.5f);
            animator.SetLookAtPosition(lookAtObj.position);
        }
    }

    #region TranslateMethods
    /// <summary>
    /// Sets the movement speed of player!
    /// </summary>
    /// <param name="speed">Speed.</param>
    public void SetPlayerSpeed(float speed) {
        walkSpeed = speed;

        // The animation range starts at 60% of 75% of maxSpeed, which is 2.475. So speed 2.475
        // gives 0, 5.5 gives 1 and 4 gives about 0.5; values outside this range are not clamped.
        float _max = maxSpeed;
        float _min = _max * 0.6f * 0.75f;

        float _e_perc = (speed - _min) / (_max - _min);

        animator.SetFloat("animationPercent", _e_perc);
    }

    public void SetHockeyIK(bool setIK, float percent) {
        setHockeyIK = setIK;
        hockeyIKWeight = percent;
    }

    public void SwitchToDribble(bool isDribble) {
        StartCoroutine(IESwitchToDribble(isDribble));
    }

    IEnumerator IESwitchToDribble(bool isDribble) {
        // The trigger fires first and the bool follows at the end of the frame; isDribbling is
        // updated only after that wait.
        if (isDribble && !isDribbling) {
            animator.SetTrigger("dribble");
            yield return new WaitForEndOfFrame();
            animator.SetBool("isDribbling", true);
        }

        if (!isDribble) {
            animator.SetBool("isDribbling", false);
        }

        isDribbling = isDribble;
    }

    public void SwitchToRunWithBall(bool hasBall) {
        hasPlayerBall = hasBall;

        // Gaining the ball restores full speed and ends strafing, while losing it changes only
        // hasPlayerBall.
        if (hasBall) {
            speedPercentage = 1f;
            isStrafeWalking = false;
        }
    }

    public void SwitchToWalk(bool isWalking) {
        if (isWalking) {
            speedPercentage = 0.6f;
        } else {
            speedPercentage = 1f;
        }
    }

    public void SwitchToStrafeWalk(bool isStrafeWalk, bool isLeftStrafeWalk) {
        isStrafeWalking = isStrafeWalk;
    }

    public void PlayerGotHardTackled() {
        StartCoroutine(IEPlayerGotHardTackled());
    }

    IEnumerator IEPlayerGotHardTackled() {
        // Movement is locked for 1.5 seconds in all, while the tackled animation flag is cleared
        // after 0.8.
        canMove = false;

        animator.SetBool("gotTackled", true);
        yield return new WaitForSeconds(0.8f);

        animator.SetBool("gotTackled", false);

        yield return new WaitForSeconds(0.7f);

        canMove = true;
    }

    public void DoHardTackle() {
        // Ignored while either kind of tackle is active. HardTackle holds isTackling for one
        // second, and since sTackle stays false, Update turns the player toward the ball during
        // it.
        if (isTackling) {
            return;
        }

        StartCoroutine(HardTackle());
    }

    public void SoftTackle(bool tackleOn) {
        // Unity cannot start a coroutine on an inactive GameObject, so the request is dropped
        // there.
        if (!gameObject.activeSelf) {
            return;
        }
        StartCoroutine(IESoftTackle(tackleOn));

        if (!tackleOn) {
            hasSoftTackleFinished = false;
        }
    }

    IEnumerator IESoftTackle(bool tackleOn) {
        // A hard tackle in progress (isTackling without sTackle) blocks a soft tackle, and a
        // request that matches the current state changes nothing.
        if (isTackling && !animator.GetBool("sTackle")) {
            yield break;
        }

        if (isTackling == tackleOn) {
            yield break;
        }

        isTackling = tackleOn;
        animator.SetBool("sTackle", tackleOn);
        yield return new WaitForEndOfFrame();
        animator.SetBool("isTackling", isTackling);
    }

    public void SoftTackleAnimationDone() {
        hasSoftTackleFinished = true;
    }

    public bool IsSoftTackling() {
        // Both tackle kinds set isTackling, but only a soft tackle also sets sTackle.
        if (isTackling && animator.GetBool("sTackle")) {
            return true;
        }

        return false;
    }

    public bool IsSoftTackling2() {
        if (IsSoftTackling() && hasSoftTackleFinished) {
            return true;
        }

        return false;
    }

    #endregion


    #endregion

    public void RecieveBall() {
        if (isBallReciving) {
            return;
        }

        isBallReciving = true;

        StartCoroutine(IERecieveBall());
    }

    IEnumerator IERecieveBall() {
        // Kinematic, so physics stops moving the ball while it is taken and parented.
        ObjectReferenceList.instance.theBall.GetComponent<Rigidbody>().isKinematic = true;

        float _angle = RelativePosition.FindRespectiveAngle(
            ObjectReferenceList.instance.theBall.transform, transform);

        // Values below 50 or above 310 pick the front reception, e.g. 30 or 330, while 180 picks
        // the side one.
        if (_angle < 50.0f || _angle > 310f) {
            animator.SetTrigger("rcvFront");
        } else {
            animator.SetTrigger("rcvSide");
        }

        SetHockeyIK(true, 1.0f);

        yield return new WaitForSeconds(0.1f);

        // After 0.1 seconds the ball is parented to the holder and placed at its origin. Reentry
        // stays blocked until 0.4 seconds later.
        ObjectReferenceList.instance.theBall.transform.parent = GetComponent<PlayerAI>().GetBallHolder();

        ObjectReferenceList.instance.theBall.transform.localPosition = Vector3.zero;

        if (playerAI.myTeam.isUserTeam) {
            playerAI.ChangePlayerCircleColor(true);
        }

        yield return new WaitForSeconds(0.4f);

        SetHockeyIK(false, 0.0f);

        isBallReciving = false;
    }

    IEnumerator HardTackle() {
        isTackling = true;
        animator.SetTrigger("hTackle");

        yield return new WaitForSeconds(1.0f);

        isTackling = false;
    }

    public void ShootBall(float power, Vector3 dir, bool isShortPass, bool isGoalShoot = false) {
        StartCoroutine(IEShootBall(power, dir, isShortPass, isGoalShoot));
    }

    /// <summary>
    /// Shoots the ball.
    /// </summary>
    /// <param name="power">Power.</param>
    /// <param name="dir">Dir.</param>
    /// <param name="isShortPass">If set to <c>true</c> is short pass.</param>
    IEnumerator IEShootBall(float power, Vector3 dir, bool isShortPass, bool isGoalShoot = false) {
        // Setting isShooting first stops Update from moving or turning the player during the turn
        // below.
        isShooting = true;
        yield return new WaitForEndOfFrame();

        Vector3 _curDir = transform.TransformDirection(Vector3.forward);
        _curDir.Normalize();
        _curDir.y = 0;
        dir.Normalize();
        dir.y = 0;
        float _angle = Vector3.Angle(_curDir, dir);
        float deltaRotationPerSecond = 20f;
        Quaternion _lookRotation = Quaternion.LookRotation(dir);

        // Only a gap above 5 degrees starts turning. The loop then slerps by 20 times the frame
        // time each frame, and it ends once the angle, measured before each step, is 10 degrees or
        // less.
        if (_angle > 5) {
            do {
                _angle = Vector3.Angle(transform.TransformDirection(Vector3.forward), dir);
                transform.rotation = 
					Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * deltaRotationPerSecond);
                yield return new WaitForEndOfFrame();
            } while (_angle > 10);
        }

        if (OnBallShoot != null) {
            OnBallShoot();
        } else {
            Debug.LogWarning("No event listner is attached! " + GetInstanceID());
        }

        reserveDir = dir;
        reservePower = power;
        reserverIsShortPass = isShortPass;
        isReadyToShoot = true;


        if (isGoalShoot) {
            isGoalShooting = true;
            animator.SetTrigger("shoot");
            playerAI.StartPenaltyResetter();
        } else if (isShortPass) {
            // A short pass frees the player at once, picking the standing animation when moveSpeed
            // is below 0.1 and the running one otherwise. Long passes and goal shots keep
            // isShooting until ShootEvent or the fallback.
            isShooting = false;

            if (moveSpeed < 0.1f) {
                animator.SetTrigger("standShortPass");
            } else {
                animator.SetTrigger("runShortPass");
            }

        } else {
            animator.SetTrigger("longPass");
        }

        // Started by name so that StopCoroutine with the same string in IEShootEvent can cancel
        // it. If ShootEvent has not cleared the shot flags within 2 seconds, this does.
        StartCoroutine("GlobalShootingReseter");
    }

    public void ShootEvent() {
        StartCoroutine(IEShootEvent());
    }

    IEnumerator IEShootEvent() {
        // Without a pending shot, or once the ball is no longer with this player, the call does
        // nothing.
        if (!isReadyToShoot || ObjectReferenceList.instance.theBall.transform.root != transform) {
            yield break;
        }
        StopCoroutine("GlobalShootingReseter");
        ObjectReferenceList.instance.theBallComponent.Shoot(reserveDir, reservePower);
        if (isGoalShooting) {
            SoundManager.instance.PlayShootShound();
        } else {
            SoundManager.instance.PlayPassSound();
        }

        // Anything not flagged as a short pass keeps the flags set for one more second after the
        // ball is shot.
        if (!reserverIsShortPass) {
            yield return new WaitForSeconds(1.0f);
        }

        isDribbling = false;
        isShooting = false;
        isReadyToShoot = false;
        isGoalShooting = false;
    }

    IEnumerator GlobalShootingReseter() {
        yield return new WaitForSeconds(2.0f);
        isDribbling = false;
        isShooting = false;
        isReadyToShoot = false;
        isGoalShooting = false;
    }
    void Log(object s) {

    }
}

/*
 * Referees a match: it runs the countdown clock, queues goals, fouls and ball-out restarts through
 * a one-at-a-time task pipe, and drives half time, game over and a penalty shootout. Update lowers
 * currTime each frame. When the clock reaches zero it starts either the half-time break or the
 * game-over routine. Game over then either returns to the main menu or, when the match cannot end
 * level and the score is tied, starts a shootout. Each penalty kick ends in
 * JobsToDoAfterPenaltyShoot, which is called by the timeout countdown, by the boundary watcher or
 * from outside; it records the kick, then schedules the next one or finishes. The kick counters,
 * score arrays and flags are shared by these coroutines, and Initialize must run before any event
 * is registered because it creates the task pipe.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Referee : MonoBehaviour {
    private const float GAME_TIME = 35f;
    /// <summary>
    /// Seconds each banner message stays on screen, and also the pause between the "Ready?" and
    /// "GO" banners.
    /// </summary>
    private const float REAL_TIME = 1.5f;

    /// <summary>
    /// Set in Awake, so the last Referee to wake is the one other scripts reach.
    /// </summary>
    public static Referee instance;
    public GameObject halfTimeMenuWindow;
    public Button skipButton;
    public Text halfTime_countryNameL, halfTIme_scoreBoardL;
    public Text halfTime_countryNameR, halfTIme_scoreBoardR;
    /// <summary>
    /// Played at half time and destroyed when play resumes, so they only run in the first break.
    /// </summary>
    public ParticleSystem[] sprinklers;
    public GameObject scoreBoard;
    public GameObject penaltyScoreBoard;
    public Sprite blankGoalSprite;
    public Sprite SuccessGoalSprite;
    public Sprite missGoalSprite;
    public Text timeText;
    public Text leftTeamTagText;
    public Text rightTeamTagText;
    public Text scoreText;
    public Text penaltyCountDownTxt;

    /// <summary>
    /// Stops the clock in Update. Once it is true, every finished penalty kick is handled as part
    /// of a shootout rather than as an in-match penalty.
    /// </summary>
    private bool isGameOver;
    private bool isFirstHalf = true;
    private bool isInitialized;


    /// <summary>
    /// Remaining time in game seconds; 2100 shows as 35:00 on the clock.
    /// </summary>
    private float currTime;
    /// <summary>
    /// Game seconds that pass per real second; 2100 / 23.333334 gives 90 real seconds per half.
    /// </summary>
    private float deltaTimePerSec;

    /// <summary>
    /// Runs queued event coroutines one at a time. It is created in Initialize and is null before
    /// that.
    /// </summary>
    private SyncTask taskPipe;

    /**********************************Penalty Vars*********************************/
    private int userPenaltyCount = -1, computerPenaltyCount = -1;
    /// <summary>
    /// One slot per kick in a round of five: -1 means not taken yet, 0 missed, 1 scored. The
    /// counters above start at -1, meaning no shootout, and count down the kicks still to be
    /// scheduled in the round.
    /// </summary>
    private int[] userPenaltyScore = new int[] { -1, -1, -1, -1, -1 };
    private int[] computerPenaltyScore = new int[] { -1, -1, -1, -1, -1 };

    /// <summary>
    /// While true, Update leaves the clock alone.
    /// </summary>
    internal bool isGamePause = false;
    private bool isSecondTimePenalty = false;
    /// <summary>
    /// Blocks a second call for the same kick, for example a timeout arriving while a goal is
    /// already being handled.
    /// </summary>
    private bool penaltyJobWorking = false;
    /// <summary>
    /// True from the start of the break until play resumes; goals are ignored while it is set.
    /// </summary>
    internal bool isHalfTimeWorking;
	// Use this for initialization
	void Awake () {
        instance = this;
      
	}

    void Start()
    {
        UpdateScoreBoard();
    }

    void OnEnable()
    {
        // The listener is added on each enable and removed with all others in OnDisable, so
        // repeated enable cycles do not stack handlers.
        skipButton.onClick.AddListener(() => { skipButtonF(); });
    }

    void OnDisable()
    {
        skipButton.onClick.RemoveAllListeners();
    }

    
    void skipButtonF()
    {
        // This also ends the 30-second half-time wait, so the break is not resumed a second time
        // when that wait would have finished. The new coroutine is started by name after the stop.
        StopAllCoroutines();
        StartCoroutine("IEskipButtonF");
    }
    IEnumerator IEskipButtonF()
    {
        // Pending queued jobs are dropped, then two frames pass before play resumes.
        taskPipe.CancelJobs();
        yield return null;
        yield return null;
        ResumeGameAfterHalfTime();
    }
    #region InvokeAnyEvent Functions
    public void ExecutePenaltyShootoutGame()
    {
        // The shootout starts from 0-0. The game-over routine then sees a tie and, when draws are
        // not allowed, begins the kicks.
        GameVariables.onlineMatch.userTeamScore = 0;
        GameVariables.onlineMatch.computerTeamScore = 0;

        RegisterGameOverEvent();
    }

    public void RegisterGoalEvent(string itag,GoalAlertTrigger caller)
    {
        // Only one queued event runs at a time; goals, fouls and out-of-play calls that arrive
        // while one is running are dropped. A ball lying at a goal in the break makes none.
        if (taskPipe.IsTaskRunning() == false && !isHalfTimeWorking)
        {
            taskPipe.AddCoroutine(caller.GoalEvent(itag));
        } 
    }

    public void RegisterFaultEvent(PlayerAI faulter, Transform attacker)
    {
        // Fouls reported while another event is running are dropped.
        if (taskPipe.IsTaskRunning() == false)
            taskPipe.AddCoroutine(FaultEvent(faulter, attacker));
    }

    IEnumerator FaultEvent(PlayerAI faulter, Transform attacker)
    {
        SoundManager.instance.PlayFaultSound();
        float distance = 0;
        // Distance is measured on the ground plane to the goal post of the faulter's team:
        // userGoalPost for the "User" team, computerGoalPost otherwise.
        if (faulter.myTeam.teamTag == "User")
            distance = RelativePosition.Find2dDistance(faulter.transform.position, ObjectReferenceList.instance.userGoalPost.position);
        else
            distance = RelativePosition.Find2dDistance(faulter.transform.position, ObjectReferenceList.instance.computerGoalPost.position);
        distance += 0.5f;//To cover the goal post itself

        // Inside the circle distance the faulter's opponents get a penalty. Outside it, play
        // restarts from the attacker's position.
        if (distance < StaticData.circleDistance)
        {
            InGameBanner.instance.ShowMessage("PENALTY", REAL_TIME);
            GameManager.instance.PauseGame(true,true);
            yield return new WaitForSeconds(2);
            CameraScript.instance.SwitchToPenaltyCamera();
            // The kick goes to the faulter's opponents, and the penalty later ends through
            // JobsToDoAfterPenaltyShoot.
            ExecutePenaltyEvent(faulter.myTeam.opponentTeam.teamTag);
        }
        else
        {
            InGameBanner.instance.ShowMessage("FAULT", REAL_TIME);
            GameManager.instance.PauseGame(true, true);
            float dis1 = Vector3.Distance(faulter.transform.position, ObjectReferenceList.instance.computerGoalPost.position);
            float dis2 = Vector3.Distance(faulter.transform.position, ObjectReferenceList.instance.userGoalPost.position);

            // dis1 > dis2 means the faulter is nearer the user goal post. It is then moved 5 units
            // along its own forward axis, otherwise 5 units backward, since Translate works in
            // local space by default.
            if (dis1 > dis2)
                faulter.transform.Translate(Vector3.forward * 5f);
            else
                faulter.transform.Translate(Vector3.forward * -5f);


            yield return new WaitForSeconds(2);
            // The free kick starts where the fouled attacker stood.
            ObjectReferenceList.instance.theBallComponent.SetBallPosition(attacker.position);
            GameManager.instance.PauseGame(false, true);
        }
    }

    #region Penalty Event

    public void StartPenaltyCountdown()
    {
        // Started by name so StopPenaltyCountdown can stop it by name; StopCoroutine with a string
        // only finds coroutines that were started with a string.
        StartCoroutine("PenaltyTimeUp");
    }
    public void StopPenaltyCountdown()
    {
        StopCoroutine("PenaltyTimeUp");
        penaltyCountDownTxt.text = string.Empty;
    }
 
    void ExecutePenaltyEvent(string forTeamTag)
    {
        // PenaltyRuleViolation then watches the striker until the kick ends.
        GameManager.instance.CreatePenaltyPosition(forTeamTag);
        StartCoroutine(PenaltyRuleViolation(forTeamTag));
    }

    public void JobsToDoAfterPenaltyShoot(bool isGoal, string caller = "", bool ballWasOut = false)
    {
        if (!penaltyJobWorking)
        {
            penaltyJobWorking = true;
            // Whatever the pipe was doing is cancelled so this follow-up runs next. The flag stays
            // set until that coroutine clears it.
            taskPipe.CancelJobs();
            taskPipe.AddCoroutine(IEJobsToDoAfterPenaltyShoot(isGoal, caller, ballWasOut));
        }
        
    }

    IEnumerator IEJobsToDoAfterPenaltyShoot(bool isGoal, string caller = "", bool ballWasOut = false)
    {
        // A call that arrives after the kick has already been closed ends here without touching
        // the counters.
        if (GameManager.instance.isPenaltyShoot == false)
        {
            penaltyJobWorking = false;
            yield break;
        }

        // Stops the countdown and freezes play. After two seconds in total it clears the penalty
        // boundary and switches input out of penalty mode.
        StopPenaltyCountdown();
        GameManager.instance.PauseGame(true , false);
        yield return new WaitForSeconds(1f);
        ObjectReferenceList.instance.theBallComponent.PauseBall(true);
        yield return new WaitForSeconds(1f);
        ObjectReferenceList.instance.penaltyTimeBoundary.SetActive(false);
        UserInputController.instance.PenaltyShootSwitch(false);
        GameManager.instance.isPenaltyShoot = false;
        if (isGameOver)
        {
            // Counters at -1 mean no shootout was set up, so there is no slot to record.
            if(userPenaltyCount == -1 || computerPenaltyCount == -1)
            {
                Debug.LogError("Unhandeled Operation");
            }
            else
            {
                // Counters fall as kicks are scheduled, so a higher computer count means the user
                // just kicked. Example: at user 4, computer 5 the code records
                // userPenaltyScore[0]. After the computer's kick both counts are 4 and
                // computerPenaltyScore[0] is set, which is why the user count indexes both arrays.
                if (isGoal)
                {
                    if (computerPenaltyCount > userPenaltyCount)
                        userPenaltyScore[4 - userPenaltyCount] = 1;
                    else
                        computerPenaltyScore[4 - userPenaltyCount] = 1;
                }
                else
                {
                    if (computerPenaltyCount > userPenaltyCount)
                        userPenaltyScore[4 - userPenaltyCount] = 0;
                    else
                        computerPenaltyScore[4 - userPenaltyCount] = 0;
                }

                UpdatePenaltyScoreBoard();

                // Ends the shootout as soon as the trailing side can no longer catch up with the
                // kicks it has left.
                if (UnreachablePositionReached())
                {
                    RegisterGameOverEvent();
                    penaltyJobWorking = false;
                    yield break;
                }

                // In the second round of five, once both sides have kicked equally often, any
                // difference in the running score ends the match.
                if (isSecondTimePenalty && userPenaltyCount == computerPenaltyCount && (GameVariables.onlineMatch.userTeamScore != GameVariables.onlineMatch.computerTeamScore))
                {
                    RegisterGameOverEvent();
                    penaltyJobWorking = false;
                    yield break;
                }

                // Both sides have taken all five kicks. A tie starts another round of five with
                // the user first and blank markers; otherwise the match ends.
                if (userPenaltyCount == 0 && computerPenaltyCount == 0)
                {
                    if (GameVariables.onlineMatch.userTeamScore == GameVariables.onlineMatch.computerTeamScore)
                    {
                        isSecondTimePenalty = true;
                        // The user's first kick is scheduled before its counter drops to 4, the
                        // same as in the first round.
                        userPenaltyCount = 5;
                        computerPenaltyCount = 5;
                        ExecutePenaltyEvent(StaticData.userTag);
                        userPenaltyCount--;
                        userPenaltyScore = new int[] { -1, -1, -1, -1, -1 };
                        computerPenaltyScore = new int[] { -1, -1, -1, -1, -1 };
                        UpdatePenaltyScoreBoard();
                    }
                    else
                    {
                        RegisterGameOverEvent();                      
                    }
                }
                else
                {
                    // The side with the higher count has kicked fewer times and goes next; its
                    // counter is lowered as the kick is scheduled.
                    if (computerPenaltyCount > userPenaltyCount)
                    {
                        ExecutePenaltyEvent(StaticData.computerTag);
                        computerPenaltyCount--;
                    }
                    else
                    {
                        ExecutePenaltyEvent(StaticData.userTag);
                        userPenaltyCount--;
                    }
                }
            }
            
        }
        else
        {
            // A penalty during normal play: the camera returns to the match view.
            CameraScript.instance.ResetCameraFromPenalty();
            if (isGoal)
            {
                GameManager.instance.ResetAllPlayersPosition();
                string iTag = ObjectReferenceList.instance.theBallComponent.GetLastParentTag();
                // The tag is flipped, so the kick-off goes to the side opposite the last holder of
                // the ball.
                if (iTag == StaticData.userTag)
                    iTag = StaticData.computerTag;
                else
                    iTag = StaticData.userTag;
                ObjectReferenceList.instance.theBallComponent.SetBallPosition(GameManager.instance.field.GetCenterInSpace());
                GameManager.instance.DoCenterPos(iTag);
            }
            else
            {
                GameManager.instance.ResetAllPlayersPosition();
                string iTag = ObjectReferenceList.instance.theBallComponent.GetLastParentTag();
                PlayerAI playerTobeActive;
                // After a miss the ball goes to a first listed player: teamA's when the computer
                // last held the ball, teamB's otherwise.
                if (iTag == StaticData.computerTag)
                    playerTobeActive = GameManager.instance.teamA.teamPlayers[0];
                else
                    playerTobeActive = GameManager.instance.teamB.teamPlayers[0];
                ObjectReferenceList.instance.theBallComponent.PauseBall(true);
                // The ball is detached first, then placed in the new holder at zero offset.
                ObjectReferenceList.instance.theBall.transform.parent = null;
                ObjectReferenceList.instance.theBall.transform.parent = playerTobeActive.GetBallHolder();
                ObjectReferenceList.instance.theBall.transform.localPosition = Vector3.zero;
                playerTobeActive.hasBall = true;
                GameManager.instance.PauseGame(false, true);
            }
        }
        // This flag is cleared only when the shootout continues or the in-game kick ends; the
        // early exits above clear penaltyJobWorking themselves.
        penaltyJobWorking = false;
    }
    #endregion
    /// <summary>
    /// Reports whether the trailing side can no longer draw level with the kicks it still has to
    /// schedule. Example: user 3, computer 1 and computerPenaltyCount 1 give a difference of 2
    /// against 1 remaining, so the result is true. A level score always gives false.
    /// </summary>
    bool UnreachablePositionReached()
    {
        int differnce = 0;
        int remaining = 0;
        if (GameVariables.onlineMatch.userTeamScore < GameVariables.onlineMatch.computerTeamScore)
        {
            differnce = GameVariables.onlineMatch.computerTeamScore - GameVariables.onlineMatch.userTeamScore;
            remaining = userPenaltyCount;
        }
        else if (GameVariables.onlineMatch.userTeamScore > GameVariables.onlineMatch.computerTeamScore)
        {
            differnce = GameVariables.onlineMatch.userTeamScore - GameVariables.onlineMatch.computerTeamScore;
            remaining = computerPenaltyCount;
        }
        else
        {
            return false;
        }

        if (differnce > remaining)
            return true;

        return false;
    }

    /// <summary>
    /// Shows 5 down to 1, then "Time's up!" for the last second, six seconds in all, before the
    /// kick counts as a miss.
    /// </summary>
    IEnumerator PenaltyTimeUp() //Coroute for Penalty Time out
    {
        int timeToWait = 5;
        do
        {
            penaltyCountDownTxt.text = timeToWait.ToString();
            if (timeToWait == 0)
                penaltyCountDownTxt.text = "Time's up!";
            yield return new WaitForSeconds(1f);
            timeToWait--;
        } while (timeToWait > -1);


        // Play freezes even if the kick was already closed; only a kick that is still running is
        // ended as a timeout.
        GameManager.instance.PauseGame(true, false);
        if (GameManager.instance.isPenaltyShoot == false)
            yield break;
        JobsToDoAfterPenaltyShoot(false,"Time is Up");
        penaltyCountDownTxt.text = string.Empty;
    }

    /// <summary>
    /// Looks up the striker once, as the active player of teamA for the user tag or of teamB
    /// otherwise, and then checks it at the end of every frame.
    /// </summary>
    IEnumerator PenaltyRuleViolation(string strikerTag)
    {
        PlayerAI playerToCheck;
        if (strikerTag == StaticData.userTag)
            playerToCheck = GameManager.instance.teamA.GetActivePlayer();
        else
            playerToCheck = GameManager.instance.teamB.GetActivePlayer();

        do
        {
            yield return new WaitForEndOfFrame();
            if (GameManager.instance.isPenaltyShoot == false)
                    yield break;

            // Leaving the field's area while the kick is live ends the kick as a miss.
            if (GameManager.instance.field.Contains(playerToCheck.transform.position) == false)
            {
                JobsToDoAfterPenaltyShoot(false,"Rule violation");
                yield break;
            }
        } while (GameManager.instance.isPenaltyShoot);
    }
    #endregion
    /// <summary>
    /// Returns false when another event is running, so the caller knows this ball-out was not
    /// handled.
    /// </summary>
    public bool RegisterBallOutsideBoundaryEvent(Vector3 pos, FieldRect.RespectivePosition respos)
    {
        if (taskPipe.IsTaskRunning() == false)
        {
            taskPipe.AddCoroutine(BallOutsideBoundary(pos, respos));
            return true;
        }

        return false;
    }

    IEnumerator BallOutsideBoundary(Vector3 pos, FieldRect.RespectivePosition respos)
    {
        GameManager.instance.PauseGame(true, false);
        InGameBanner.instance.ShowMessage("OUTSIDE", REAL_TIME);
        string parentTag = ObjectReferenceList.instance.theBallComponent.GetLastParentTag();

        // If a player still holds the ball, that holder's root tag decides the restart. The holder
        // is then moved 5 units in its local space after the ball is freed.
        if (ObjectReferenceList.instance.theBall.transform.parent != null)
        {
            parentTag = ObjectReferenceList.instance.theBall.transform.root.tag;
            Vector3 dir = GameManager.instance.field.GetCenterInSpace() - pos;
            dir.Normalize();
            Transform fieldRoot = ObjectReferenceList.instance.theBall.transform.root;
            ObjectReferenceList.instance.theBallComponent.FreeBall();
            fieldRoot.Translate(dir*5,Space.Self);
        }
        // After two seconds the ball is released again before being placed for the restart.
        yield return new WaitForSeconds(2f);
        ObjectReferenceList.instance.theBallComponent.PauseBall(false);

        Transform nearestCornerPoint = null;
        float minDistane = float.MaxValue;

        // Picks the corner point nearest to where the ball now lies.
        foreach (Transform corner in ObjectReferenceList.instance.cornerPoints)
        {
            if (Vector3.Distance(corner.position, ObjectReferenceList.instance.theBall.transform.position) < minDistane)
            {
                minDistane = Vector3.Distance(corner.position, ObjectReferenceList.instance.theBall.transform.position);
                nearestCornerPoint = corner;
            }
        }

        // On the top and bottom sides, a bottom exit last touched by the user or a top exit last
        // touched by the computer restarts from the nearest corner. Other cases on these sides
        // reset all players and restart from a first listed player, teamA's if the computer
        // touched the ball last. Left and right exits keep the exit point.
        if (respos == FieldRect.RespectivePosition.BottomSide || respos == FieldRect.RespectivePosition.TopSide)
        {
            if (respos == FieldRect.RespectivePosition.BottomSide && parentTag == StaticData.userTag)
            {
                pos = nearestCornerPoint.position;
            }
            else if (respos == FieldRect.RespectivePosition.TopSide && parentTag == StaticData.computerTag)
            {
                pos = nearestCornerPoint.position;
            }
            else
            {
                GameManager.instance.ResetAllPlayersPosition();
               
                if (parentTag == StaticData.computerTag)
                    pos = GameManager.instance.teamA.teamPlayers[0].transform.position;
                else
                    pos = GameManager.instance.teamB.teamPlayers[0].transform.position;
            }
        }
        Vector3 playerPos = pos;
        Vector3 fieldCenter = GameManager.instance.field.GetCenterInSpace();
        // With z copied from the exit point, facing fieldCenter turns the thrower straight across
        // the field along x.
        fieldCenter.z = pos.z;
        if (playerPos.x > fieldCenter.x)
            playerPos.x += 0.5f;
        else
            playerPos.x -= 0.5f;
        PlayerAI playerBallThrough = GameManager.instance.SetBallThroughPlayer(parentTag, pos);
        // The controller stays off until the throw is ready. The computer branch and
        // EnableMovementControllerAfterBallOut turn it back on.
        playerBallThrough.thisPlayerControler.enabled = false;
        ObjectReferenceList.instance.theBallComponent.PauseBall(true);
        ObjectReferenceList.instance.theBall.transform.parent = playerBallThrough.transform;
        ObjectReferenceList.instance.theBall.transform.localPosition = new Vector3(0.5499959f, 0.2631197f, 0.3880073f);
        playerBallThrough.transform.LookAt(fieldCenter);

        playerBallThrough.gameObject.GetComponent<Animator>().SetBool("hasBall", true);


        // The player is parented to the ball and the ball is moved to pos. This carries the player
        // along, so the ball lands on the restart point with the player at the same offset, and
        // the ball keeps its own height.
        ObjectReferenceList.instance.theBall.transform.parent = null;

        playerBallThrough.gameObject.transform.parent = ObjectReferenceList.instance.theBall.transform;
        pos.y = ObjectReferenceList.instance.theBall.transform.position.y;
        ObjectReferenceList.instance.theBall.transform.position = pos;

        playerBallThrough.gameObject.transform.parent = null;
        // The hierarchy is then swapped back so the ball rides in the player's holder.
        ObjectReferenceList.instance.theBall.transform.parent = playerBallThrough.GetBallHolder();

        playerBallThrough.hasBall = true;

        GameManager.instance.PauseGame(false, false);
        playerBallThrough.thisPlayerControler.enabled = false;
        // A user thrower takes control but cannot move until there is input. A computer thrower
        // throws at once toward the centre with force 400.
        if (playerBallThrough.myTeam.teamTag == StaticData.userTag)
        {

            playerBallThrough.myTeam.activePlayer.ChangePlayerControl(false);
            playerBallThrough.myTeam.activePlayer = playerBallThrough;
            playerBallThrough.ChangePlayerControl(true);
            StartCoroutine(EnableMovementControllerAfterBallOut(playerBallThrough));
        }
        else
        {
            playerBallThrough.thisPlayerControler.enabled = true;
            StartCoroutine(ResetBallOutsideFiledInverCheckVariable());
            playerBallThrough.transform.LookAt(GameManager.instance.field.GetCenterInSpace());
            Vector3 drV3 = GameManager.instance.field.GetCenterInSpace()- pos;
            drV3.Normalize();
            playerBallThrough.ShootBall(400, new Vector2(drV3.x, drV3.z));
        }
    }
    /// <summary>
    /// Polls each frame until the keyboard axes or the on-screen joystick move, then enables the
    /// controller and clears the inverse check one second later.
    /// </summary>
    IEnumerator EnableMovementControllerAfterBallOut(PlayerAI p)
    {
        while (true)
        {
            if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0 || Joystick.instance.position.x != 0 || Joystick.instance.position.y != 0)
            {
                p.thisPlayerControler.ResetMoveDirection();
                p.thisPlayerControler.enabled = true;
                StartCoroutine(ResetBallOutsideFiledInverCheckVariable());
                yield break;
               
            }
            yield return null;
        }
    }

    IEnumerator ResetBallOutsideFiledInverCheckVariable()
    {
        yield return new WaitForSeconds(1f);
        // Clears the flag one second after the restart.
        BallOutSideBoundary.instance.isInverseChecking = false;
    }
    #region Half Time 
    void RegisterHalfTimeEvent()
    {
        // Queued events are dropped at half time. The flag check stops the break from starting
        // twice while the clock stays at zero.
        taskPipe.CancelJobs();
        if (isHalfTimeWorking == false)
            StartCoroutine(OnHalfTime());
    }

    IEnumerator OnHalfTime()
    {
        isHalfTimeWorking = true;
        // Set before the first yield, so the next time the clock reaches zero the match ends
        // instead of starting another break.
        isFirstHalf = false;
        GameManager.instance.PauseGame(true, true);
        SoundManager.instance.PlayGameStartStopSound();
        halfTime_countryNameL.text = GameVariables.onlineMatch.userTeam.teamTag;
        halfTime_countryNameR.text = GameVariables.onlineMatch.computerTeam.teamTag;
        halfTIme_scoreBoardL.text = GameVariables.onlineMatch.userTeamScore.ToString();
        halfTIme_scoreBoardR.text = GameVariables.onlineMatch.computerTeamScore.ToString();
        halfTimeMenuWindow.SetActive(true);
        GameManager.instance.DeactivatePlayerMesh();
        foreach (ParticleSystem sprinkler in sprinklers)
            sprinkler.Play();
        CameraScript.instance.MoveCameraForHalfTime(true);
        // The break lasts 30 seconds unless the skip button resumes play sooner.
        yield return new WaitForSeconds(30f);
        ResumeGameAfterHalfTime();
    }
    void ResumeGameAfterHalfTime()
    {
        CameraScript.instance.MoveCameraForHalfTime(false);
        halfTimeMenuWindow.SetActive(false);
        foreach (ParticleSystem sprinkler in sprinklers)
            Destroy(sprinkler.gameObject);
        GameManager.instance.ActivatePlayerMesh();
        ObjectReferenceList.instance.theBallComponent.FreeBall();
        ObjectReferenceList.instance.gameCamera.ChangeCameraAfterHalfTime();
        GameManager.instance.ResetAllPlayersPosition();
        GameManager.instance.SetHalfTimeActivePlayer();
        // The ball is at the centre: the ball-out check is armed again, ending a restart that was
        // still waiting for its throw or its reset when the break began.
        BallOutSideBoundary.instance.isInverseChecking = false;
        GameManager.instance.hasGameStarted = false;
        // The second half starts at 35:00 again.
        currTime = 2100;
        StartCoroutine(ShowReadyGoTag());
        // Cleared last, after the clock has been reset, so goals can be registered again.
        isHalfTimeWorking = false;
    }

    IEnumerator ShowReadyGoTag()
    {
        InGameBanner.instance.ShowMessage("Ready?", REAL_TIME);
        yield return new WaitForSeconds(REAL_TIME);
        InGameBanner.instance.ShowMessage("GO", 0.5f);
    }
    #endregion
    void RegisterGameOverEvent()
    {
        taskPipe.CancelJobs();
        StartCoroutine(OnGameOver());
    }

    IEnumerator OnGameOver()
    {
        // Set before the first yield. Update calls this path on every frame the clock is at zero,
        // so it stops calling once the flag is set.
        isGameOver = true;
        // Shootout-only matches skip the banner.
        if (GameVariables.onlineMatch.matchType != Match.MatchType.PenaltyShootout)
            InGameBanner.instance.ShowMessage("GAME OVER",REAL_TIME);
        GameManager.instance.PauseGame(true, true);

        yield return new WaitForEndOfFrame();
        if (GameVariables.onlineMatch != null)
        {
            // A tie in a match that cannot end in a draw goes to penalties; any other result
            // returns to the main menu.
            if (!GameVariables.onlineMatch.isDrawPossible)
            {
                if (GameVariables.onlineMatch.userTeamScore == GameVariables.onlineMatch.computerTeamScore)
                {
                    SwitchToPenaltyScoreBoard();
                    userPenaltyCount = 5;
                    computerPenaltyCount = 5;
                    // The user kicks first. Its counter drops to 4 after the kick is scheduled,
                    // and the markers start blank.
                    ExecutePenaltyEvent(StaticData.userTag);
                    userPenaltyCount--;
                    userPenaltyScore = new int[] { -1, -1, -1, -1, -1 };
                    computerPenaltyScore = new int[] { -1, -1, -1, -1, -1 };                  
                }
                else
                {
                    StartCoroutine(LoadToMainMenu());
                }
            }
            else
            {
                StartCoroutine(LoadToMainMenu());
            }
        }
    }

    public void SwitchToPenaltyScoreBoard()
    {
        scoreBoard.SetActive(false);
        penaltyScoreBoard.SetActive(true);
        UpdatePenaltyScoreBoard();
    }

    public void UpdatePenaltyScoreBoard()
    {
        // Expects Board1 and Board2 children, each with a GoalPanel whose Image children are the
        // kick markers. GetComponentsInChildren also returns an Image on the panel object itself.
        Transform userGoalPanel = penaltyScoreBoard.transform.FindChild("Board1/GoalPanel");
        Transform comGoalPanel = penaltyScoreBoard.transform.FindChild("Board2/GoalPanel");

        penaltyScoreBoard.transform.FindChild("Board1/Country").GetComponent<Text>().text = GameVariables.onlineMatch.userTeam.teamTag;
        penaltyScoreBoard.transform.FindChild("Board2/Country").GetComponent<Text>().text = GameVariables.onlineMatch.computerTeam.teamTag;
        Image[] userGimage = userGoalPanel.gameObject.GetComponentsInChildren<Image>();
        Image[] comImage = comGoalPanel.gameObject.GetComponentsInChildren<Image>();

        // The loop runs over the user panel's images and uses the same i for the computer panel
        // and both arrays, so each panel needs the same image count, at most five.
        for (int i = 0; i < userGimage.Length; i++)
        {
            if (userPenaltyScore[i] == -1)
                userGimage[i].sprite = blankGoalSprite;
            else if (userPenaltyScore[i] == 0)
                userGimage[i].sprite = missGoalSprite;
            else
                userGimage[i].sprite = SuccessGoalSprite;

            if (computerPenaltyScore[i] == -1)
                comImage[i].sprite = blankGoalSprite;
            else if (computerPenaltyScore[i] == 0)
                comImage[i].sprite = missGoalSprite;
            else
                comImage[i].sprite = SuccessGoalSprite;
        }
    }

    public void UpdateScoreBoard()
    {
        leftTeamTagText.text = GameVariables.onlineMatch.userTeam.teamTag;
        rightTeamTagText.text = GameVariables.onlineMatch.computerTeam.teamTag;
        // Shown as user-computer, for example "2-1".
        scoreText.text = string.Format("{0}-{1}", GameVariables.onlineMatch.userTeamScore, GameVariables.onlineMatch.computerTeamScore);
    }

    IEnumerator LoadToMainMenu()
    {
        SoundManager.instance.PlayGameStartStopSound();
        yield return new WaitForSeconds(1f);
        // Goes through the loading scene, which then loads the menu.
        SceneLoader.LoadScene(GameConstants.mainMenuScene);
    }

    #region  Utility Functions
    /// <summary>
    /// Must run before any event is registered: it builds the task pipe, sets the clock to 35:00
    /// and enables the clock in Update.
    /// </summary>
    public void Initialize()
    {
        taskPipe = SyncTask.CreateNewHandeler();
        // Maps the 2100 game seconds of a half onto 90 real seconds.
        deltaTimePerSec = 23.333334f;
     
        currTime = 2100;

        UpdateScoreBoard();
        isInitialized = true;
    }
    #endregion
    void OnGUI()
    {
        
    }
    // Update is called once per frame
    void Update () {
        // After game over the clock stays frozen at its last value.
        if (isGameOver)
        {
            return;
        }
	
        if (isInitialized && !isGamePause)
        {
            currTime -= deltaTimePerSec * Time.deltaTime;
            // Clamped at 0 so the display never shows negative time.
            currTime = Mathf.Clamp(currTime, 0, float.MaxValue);
            // Minutes and seconds of game time: 61.5 shows as 01:01, 2100 as 35:00.
            timeText.text = string.Format("{0:00}:{1:00}", (int)(currTime / 60f), (int)currTime % 60);

            // Fires on every frame while the clock sits at zero; the half-time and game-over paths
            // each guard against starting twice.
            if (currTime <= 0.1f)
            {
                if(isFirstHalf)
                {
                    RegisterHalfTimeEvent();                   
                }
                else
                {
                    RegisterGameOverEvent();
                }
            }
        }
    }
}

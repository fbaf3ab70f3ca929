/*
 * Turns the joystick and a multi-touch button into actions for the active player of this object's
 * TeamManager. Initialize subscribes the button events and caches the team, and Update does
 * nothing until then. buttonHoldTimer is shared by the handlers and tells a tap from a hold. A
 * hold past 0.25 s starts dribbling or a soft tackle. A tap under that shoots when the player has
 * the ball and hard-tackles when not.
 */
using UnityEngine;
using System.Collections;

public class UserInputController : MonoBehaviour
{
	public static UserInputController instance;
	public Joystick joystick;
	public MultiTouchButton button;
	public GameObject keeperControlBox;
	public bool isMultiDirectionShoot = false;

	bool isInitialized;
	bool isPenaltyShoot;
	//parameters for shoot
	float maxPower = 2000f;
	float minPower = 1000f;
	float timeToReachMaxPower = 1f;
	float buttonHoldTimer = 0;
	Color32 initialColor = new Color32(9, 120, 28, 59);
	Color32 finalColor = new Color32(255, 45, 45, 59);
	Color defaultColor = new Color32(159, 156, 156, 59);
	TeamManager myTeam;

	private string logMsg = string.Empty;
	private string msg = string.Empty;

	GoalAlertTrigger user_goal_alert_trigger;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		// The goal alert trigger under the user goal post is the target written by DefendLeft and
		// DefendRight.
		user_goal_alert_trigger = ObjectReferenceList.instance.userGoalPost.gameObject.GetComponentInChildren<GoalAlertTrigger> ();
	}

	public void Initialize ()
	{
		button.onDrag += Button_Drag;
		button.OnSingleTap += Button_SingleTap;
		button.OnDoubleTap += Button_DoubleTap;
		button.OnTapHold += Button_Hold;
		button.OnTapEnd += TapEnd;
		myTeam = GetComponent<TeamManager> ();
		isInitialized = true;
	}

	public void DefendLeft ()
	{
		// In camera view 1 the sides map directly; in any other view left and right are swapped.
		if (CameraScript.instance.GetCameraViewNum () == 1) {
			user_goal_alert_trigger.gd_input = GoalAlertTrigger.GoalDefenceInput.Left;
		} else {
			user_goal_alert_trigger.gd_input = GoalAlertTrigger.GoalDefenceInput.Right;
		}
	}

	public void DefendRight ()
	{
		if (CameraScript.instance.GetCameraViewNum () == 1) {
			user_goal_alert_trigger.gd_input = GoalAlertTrigger.GoalDefenceInput.Right;
		} else {
			user_goal_alert_trigger.gd_input = GoalAlertTrigger.GoalDefenceInput.Left;
		}
	}

	public void PenaltyShootSwitch (bool _isPenaltyShoot)
	{
		isPenaltyShoot = _isPenaltyShoot;
		// Penalty mode shows the keeper controls and hides the action button; leaving it reverses
		// both.
		keeperControlBox.SetActive (isPenaltyShoot);
		button.gameObject.SetActive (!isPenaltyShoot);
	}

	#region HANDLE INPUT ON BUTTON UI (NEW VERSION)

	void Button_Drag (float dragSpeed, float dragDistance, Vector2 dir)
	{
		myTeam.activePlayer.SwitchDribble (false);
		myTeam.activePlayer.DoSoftTackle (false);
		buttonHoldTimer = 0;
	}

	void Button_SingleTap (Vector2 dir)
	{
		logMsg = "Button single tap" + "\n" + logMsg;
		// The timer stays under 0.25 only if Button_Hold hasn't accumulated past that since the
		// last reset. A longer press instead just ends dribbling and soft tackle.
		if (buttonHoldTimer < 0.25) { //to validate if it is a one time tap on the button or multi tap + hold
			if (myTeam.activePlayer.HasPlayerBall ()) { //if player has ball , hit with ball

				if (isMultiDirectionShoot) {
					//dynamic shoot
					Vector3 camDir = Camera.main.transform.TransformDirection (new Vector3 (dir.x, 0, dir.y)); //lets calculate direction with respect to camera
					myTeam.activePlayer.ShootBall (110, new Vector2 (camDir.x, camDir.z));
				} else {
					//station shoot
					Vector3 playerDir = myTeam.activePlayer.transform.TransformDirection (Vector3.forward); //lets calculate direction respect to player
					myTeam.activePlayer.ShootBall (110, new Vector2 (playerDir.x, playerDir.z));
				}

			} else { //else need to hit player nearby
				myTeam.activePlayer.HardTackle ();
			}
		} else {
			myTeam.activePlayer.SwitchDribble (false);
			myTeam.activePlayer.DoSoftTackle (false);
		}
		buttonHoldTimer = 0;
	}

	void Button_DoubleTap (Vector2 dir)
	{
		buttonHoldTimer = 0;
	}

	void Button_Hold ()
	{
		// Adds the frame time on each call. Drag, single and double taps reset it to 0.
		buttonHoldTimer += Time.deltaTime;
		if (buttonHoldTimer > 0.25f) {
			if (myTeam.activePlayer.HasPlayerBall ()) {
				myTeam.activePlayer.SwitchDribble (true);
				msg = "dribbling";
			} else {
				myTeam.activePlayer.DoSoftTackle (true);
				msg = "soft tackle";
			}


		}
	}

	void TapEnd ()
	{
		myTeam.activePlayer.DoSoftTackle (false);
	}

	IEnumerator TurnOffDribble ()
	{
		yield return new WaitForSeconds (1);
		myTeam.activePlayer.SwitchDribble (false);
	}

	#endregion



	// Update is called once per frame
	void Update ()
	{
		if (!isInitialized) {
			return;
		}

		if (!myTeam.isUserTeam) { //already removed
			return;
		}

		if (myTeam.activePlayer == null) {
			return;
		}

		// Unity's object truth test, so input is skipped when no joystick is assigned or it was
		// destroyed.
		if (joystick) {
			myTeam.activePlayer.thisPlayerControler.x_input = joystick.position.x;
			myTeam.activePlayer.thisPlayerControler.y_input = joystick.position.y;
		}

		// Clears soft tackle every frame while the timer is under 0.1, which covers the time right
		// after a reset.
		if (buttonHoldTimer < 0.1f) { //for soft tackle
			myTeam.activePlayer.DoSoftTackle (false);
		}
	}

	void OnGUI ()
	{
	}
}

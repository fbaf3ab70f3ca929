using UnityEngine;
using System.Collections;

/// <summary>
/// Conducts a match in the game scene: sets up the pitch, the teams and the officials from
/// GameVariables.onlineMatch, plays the start cinematic, then gives the kick-off (or starts the
/// shootout), and places players and ball for every restart the Referee calls for.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	// The pitch is a flat box: its position and scale give the field rect on x and z.
	public Transform pitch;
	// Indexed by StadiumType.
	public GameObject[] stadiums;
	public TeamManager teamA;	// the user's
	public TeamManager teamB;	// the computer's

	internal FieldRect field;
	internal SyncTask taskPipe;
	internal bool hasGameStarted;
	internal bool isCenterring;
	internal bool isPenaltyShoot;

	void Awake()
	{
		instance = this;
		taskPipe = SyncTask.CreateNewHandeler();
		field = new FieldRect(pitch.position.x - pitch.localScale.x / 2f, pitch.position.z - pitch.localScale.z / 2f, pitch.localScale.x, pitch.localScale.z);
		field.BuildGrid(StaticData.h_nos, StaticData.v_nos);
	}

	void Start()
	{
		Match match = GameVariables.onlineMatch;

		int stadium = (int)GameVariables.selectedStadium;
		for (int i = 0; i < stadiums.Length; i++)
			stadiums[i].SetActive(i == stadium);
		CrowdManager.instance.theStadium = stadiums[stadium];

		// The user defends the low z end: its defence is the first quarter of the rows, the
		// computer's the last.
		FieldRect back = field.DivideRectVertically(4, 1);
		FieldRect mid = FieldRect.AddRectVertically(field.DivideRectVertically(4, 2), field.DivideRectVertically(4, 3));
		FieldRect front = field.DivideRectVertically(4, 4);
		teamA.Initialize(true, StaticData.userTag, new FieldRect[] { back, mid, front }, match.formation, match.userTeam);
		teamB.Initialize(false, StaticData.computerTag, new FieldRect[] { front, mid, back }, match.formation, match.computerTeam);

		Referee.instance.Initialize();
		BallOutSideBoundary.instance.Initialize();
		UserInputController.instance.Initialize();
		CameraScript.instance.LoadSavedCamera();

		StartCoroutine(KickOff());
	}

	IEnumerator KickOff()
	{
		// The players' own Start runs first; they are held from the next frame.
		yield return null;
		PauseGame(true, true);
		yield return new WaitForSeconds(GameCinematics.instance.PlayGameStartAnimation());
		if (GameVariables.onlineMatch.matchType == Match.MatchType.PenaltyShootout)
			Referee.instance.ExecutePenaltyShootoutGame();
		else
			DoCenterPos(StaticData.userTag);
	}

	/// <summary>
	/// Stops or restarts the clock; with players set, the players and the ball too. A restart always
	/// releases the ball, a pause without players leaves it running.
	/// </summary>
	public void PauseGame(bool pause, bool players)
	{
		// Nothing restarts play in the half-time break; only its end does, with the centre pass.
		if (!pause && Referee.instance.isHalfTimeWorking)
			return;
		Referee.instance.isGamePause = pause;
		if (players || !pause)
			ObjectReferenceList.instance.theBallComponent.PauseBall(pause);
		if (players)
		{
			teamA.ActivatePlayers(!pause);
			teamB.ActivatePlayers(!pause);
			if (!pause)
				isCenterring = false;
		}
	}

	public void StartGame()
	{
		hasGameStarted = true;
		SoundManager.instance.PlayGameStartStopSound();
	}

	/// <summary>
	/// Players back to their spawn points and the ball at the centre with one player of that team,
	/// everything held until that player's first shot. The computer takes its shot by itself.
	/// </summary>
	public void DoCenterPos(string teamTag)
	{
		TeamManager tm = GetTeam(teamTag);
		ResetAllPlayersPosition();
		Vector3 centre = field.GetCenterInSpace();
		centre.y = 0;
		PlayerAI p = tm.PlaceAPlayer(centre);
		GiveBall(p, tm.opponentTeam.GetTeamGoalPost().position);
		// The ball is held too, so a shot left from the play before cannot take it; the first
		// shot lifts the hold before its kick lands.
		PauseGame(true, true);
		isCenterring = true;
		if (!tm.isUserTeam)
			StartCoroutine(ComputerCenterPass(p));
	}

	IEnumerator ComputerCenterPass(PlayerAI p)
	{
		yield return new WaitForSeconds(1.5f);
		if (isCenterring && p.hasBall)
		{
			// Back to its own half, where a team mate stands.
			Vector3 dir = p.myTeam.GetTeamGoalPost().position - p.transform.position;
			p.ShootBall(110f, new Vector2(dir.x, dir.z));
		}
	}

	/// <summary>
	/// That team shoots a penalty: its attacker and the ball at the spot in front of the other
	/// goal, every other player held; the user keeps goal when the computer shoots.
	/// </summary>
	public void CreatePenaltyPosition(string teamTag)
	{
		TeamManager tm = GetTeam(teamTag);
		isPenaltyShoot = true;
		isCenterring = false;
		ResetAllPlayersPosition();
		PauseGame(true, true);
		Vector3 goal = tm.opponentTeam.GetTeamGoalPost().position;
		goal.y = 0;
		Vector3 toCentre = field.GetCenterInSpace() - goal;
		toCentre.y = 0;
		Vector3 spot = goal + toCentre.normalized * StaticData.circleDistance * 0.6f;
		PlayerAI p = tm.teamPlayers[tm.teamPlayers.Length - 1];
		p.transform.position = spot;
		GiveBall(p, goal);
		p.thisPlayerControler.canMove = true;
		p.thisPlayerControler.canTranslate = true;
		ObjectReferenceList.instance.penaltyTimeBoundary.SetActive(true);
		UserInputController.instance.PenaltyShootSwitch(!tm.isUserTeam);
		Referee.instance.StartPenaltyCountdown();
	}

	public void ResetAllPlayersPosition()
	{
		teamA.RepositionAllPlayers();
		teamB.RepositionAllPlayers();
	}

	/// <summary>
	/// The user's team kicked off the first half, so the computer's kicks off the second.
	/// </summary>
	public void SetHalfTimeActivePlayer()
	{
		DoCenterPos(StaticData.computerTag);
	}

	/// <summary>
	/// The team that did not put the ball out restarts: its nearest player goes to pos.
	/// </summary>
	public PlayerAI SetBallThroughPlayer(string teamTag, Vector3 pos)
	{
		return GetTeam(teamTag).opponentTeam.PlaceAPlayer(pos);
	}

	public void ActivatePlayerMesh()
	{
		SwitchPlayerMesh(true);
	}

	public void DeactivatePlayerMesh()
	{
		SwitchPlayerMesh(false);
	}

	public static void DrawRect(FieldRect r, Color c)
	{
		Vector3 a = new Vector3(r.corner.x, 0, r.corner.y);
		Vector3 b = a + new Vector3(r.width, 0, 0);
		Vector3 d = a + new Vector3(0, 0, r.height);
		Vector3 e = b + new Vector3(0, 0, r.height);
		Debug.DrawLine(a, b, c);
		Debug.DrawLine(b, e, c);
		Debug.DrawLine(e, d, c);
		Debug.DrawLine(d, a, c);
	}

	TeamManager GetTeam(string teamTag)
	{
		return teamTag == StaticData.userTag ? teamA : teamB;
	}

	/// <summary>
	/// Turns p toward lookAt and puts the ball in its holder, free to be shot; p becomes its team's
	/// active player and the ball's last holder.
	/// </summary>
	void GiveBall(PlayerAI p, Vector3 lookAt)
	{
		lookAt.y = p.transform.position.y;
		p.transform.LookAt(lookAt);
		GameBall ball = ObjectReferenceList.instance.theBallComponent;
		ball.PauseBall(false);
		ball.SetBallPosition(p.GetBallHolder().position);
		ball.SetParent(p.transform);
		ball.transform.parent = p.GetBallHolder();
		ball.transform.localPosition = Vector3.zero;
		p.hasBall = true;
		p.myTeam.SetActivePlayer(p);
		p.myTeam.SetTeamBallAvialability(true);
	}

	void SwitchPlayerMesh(bool state)
	{
		foreach (TeamManager tm in new TeamManager[] { teamA, teamB })
			foreach (PlayerAI p in tm.teamPlayers)
				foreach (Renderer r in p.GetComponentsInChildren<Renderer>())
					r.enabled = state;
	}
}

/*
 * Spawns and drives one side's four skaters. Initialize builds the players from spawn points,
 * league skills and stored team data, links to the other TeamManager as the opponent, and sets the
 * keeper's jersey. After that, Update repositions teammates every few moments according to which
 * side holds the ball. Ball possession is a flag set from outside through SetTeamBallAvialability,
 * and the opponent's flag is read directly, so both managers must be initialized before Update can
 * act. On the user side the active player is the one the user steers; on the computer side it is
 * only a recorded reference that the opponent's defending layout reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamManager : MonoBehaviour {

	//this script is to manage players data in a team

	public Transform[] spawnPoints;
	public bool spawnPlayers = true;

	internal string teamTag;
	internal bool isUserTeam;
	internal PlayerAI[] teamPlayers;
	internal PlayerAI activePlayer;
	internal PlayerAI minDistanceTeamPlayer;

	internal TeamManager opponentTeam;

	public delegate void ShootEvent(PlayerAI p);
	public event ShootEvent OnOpponentTeamBallShoot;

	internal bool hasTeamBall;

	public bool hardTackleSwitch = true;
	public bool softTackleSwitch = true;
	public bool shootSwitch = true;
	public bool movementSwitch = true;

	internal float allowableMinDistance = 2f;

	GameObject playerPrefab;
	/// <summary>
	/// Countdown in seconds until the next teammate-positioning pass; it is reset to
	/// StaticData.updateRate after each pass.
	/// </summary>
	float nextUpdate;
	bool isInitialized;
	FieldRect defenceZone, midZone, attackZone;
	TeamFormation tmFormation;
	Team thisTeam;

	Transform myGoalPost;
	void Start () 
	{
	}

	void Update () 
	{
		// Nothing runs before Initialize completes or before the match starts. When neither side
		// holds the ball, teammates keep their previous targets.
		if(isInitialized == false || GameManager.instance.hasGameStarted == false)
			return;
		
		if (hasTeamBall) 
		{
			SetTeamMateAssistPosition(true);
		}
		else if(opponentTeam.hasTeamBall) 
		{
			SetTeamMateAssistPosition(false);
		}
	}

	public void Initialize(bool userTm, string tag, FieldRect[] zones, TeamFormation formation, Team tm)
	{
		// With spawning off, player switching is disabled and isInitialized stays false, so Update
		// never acts for this team.
		if(spawnPlayers == false)
		{
			this.gameObject.GetComponent<PlayerSwitch>().enabled = false;
			return;
		}
		
		playerPrefab = (tm.gender == Gender.Male ? ObjectReferenceList.instance.playerPrefab_male : ObjectReferenceList.instance.playerPrefab_female);


		// The opponent is the first object tagged TeamManager that is not this one.
		GameObject[] tmMannager = GameObject.FindGameObjectsWithTag("TeamManager");
		for(int i = 0; i < tmMannager.Length; i++)
		{
			if(tmMannager[i] != gameObject)
			{
				opponentTeam = tmMannager[i].GetComponent<TeamManager>();
				break;
			}
		}

		nextUpdate = StaticData.updateRate;
		isUserTeam = userTm;
		teamTag = tag;
		thisTeam = tm;
		// Only the first zone is required; missing mid and attack zones are stored as null.
		defenceZone = zones[0];
		midZone = (zones.Length > 1) ? zones[1] : null;
		attackZone = (zones.Length > 2) ? zones[2] : null;
		tmFormation = formation;

		// The spawn point count sets the team size, but the player types and the stored team data
		// each hold four entries, so more than four spawn points would index past them.
		teamPlayers = new PlayerAI[spawnPoints.Length];

		//get player type according to formation
		PlayerType[] playerTypes = GetPlayerTypeAccordingToFormation();

		// get skill type
		int _speed = 1, _attakeLvl = 1, _deffenceLvl = 1;
		if(tm != null)
		{
			// Speed, attack and defence levels come from the team's league, and the same three
			// values are passed to every player.
			_speed = tm.GetTeamLeague().playerSpeed;
			_attakeLvl = tm.GetTeamLeague().attackingPlayerSkill;
			_deffenceLvl = tm.GetTeamLeague().defendingPlayerSkill;
		}

		JerseyData jerseyData = isUserTeam ? GameVariables.onlineMatch.userJersey : GameVariables.onlineMatch.computerJersey;

		for(int i = 0; i < spawnPoints.Length; i++)
		{
			Transform sp = spawnPoints[i];
			GameObject pr = (GameObject)Instantiate(playerPrefab, sp.position, Quaternion.identity);
			pr.tag = teamTag;
			PlayerAI p = pr.GetComponent<PlayerAI>();
			teamPlayers[i] = p;

			p.canUserControl = isUserTeam;
			p.myTeam = this;
			p.playerType = playerTypes[i];
			// RegisterForEvent runs before Initialize for each player, and player i takes the
			// stored team's i-th player data.
			p.RegisterForEvent();
			p.Initialize(_speed, _attakeLvl, _deffenceLvl, isUserTeam ? GameVariables.onlineMatch.userTeam.teamPlayers[i] : GameVariables.onlineMatch.computerTeam.teamPlayers[i],
			             jerseyData);
		}

		if(isUserTeam)
		{
			myGoalPost = ObjectReferenceList.instance.userGoalPost;
		}
		else
		{
			myGoalPost = ObjectReferenceList.instance.computerGoalPost;
		}

		// On the user side player 0 gets control at once, and the coroutine sets it again after
		// two end-of-frame waits.
		if(isUserTeam)
		{
			teamPlayers[0].ChangePlayerControl(true);
			activePlayer = teamPlayers[0];
			StartCoroutine(SelectActivePlayerAfterFirstFrame());
		}

		Transform keeper = (isUserTeam ? ObjectReferenceList.instance.userGoalKeeper.gameObject.transform : 
		                    ObjectReferenceList.instance.computerGoalKeeper.gameObject.transform);

		if(jerseyData != null)
		{
			// A home match gives the user keeper GK1 and the computer keeper GK2; an away match
			// swaps them.
			bool isHomeJersey = ((GameVariables.onlineMatch.matchLocation == Match.MatchLocation.Home) ? true : false);
			if(isUserTeam == false)
				isHomeJersey = !isHomeJersey;
			GameObject keeperPart = keeper.FindChild("polySurface3").gameObject;
			keeperPart.GetComponent<Renderer>().materials[1].mainTexture = (isHomeJersey ? jerseyData.GK1 : jerseyData.GK2);
		}

		isInitialized = true;
	}

	public void SwitchPlayerGameObjectsState(bool state)
	{
		foreach(PlayerAI p in teamPlayers)
		{
			p.gameObject.SetActive(state);
		}
	}

	public void StopPenaltyResetter()
	{
		foreach(PlayerAI p in teamPlayers)
		{
			p.StopPenaltyResetter();
		}
	}

	public void SetTeamFormation(TeamFormation tf)
	{
		tmFormation = tf;
	}

	public Transform GetTeamGoalPost()
	{
		return myGoalPost;
	}

	public int GetKeeperSkill()
	{
		return thisTeam.GetTeamLeague().keeperLevel;
	}

	public void RepositionAllPlayers()
	{
		for(int i = 0; i < spawnPoints.Length; i++)
		{
			// Puts each player back on the spawn point with the same index.
			teamPlayers[i].transform.position = spawnPoints[i].position;
		}
	}

	/// <summary>
	/// Moves the teammate nearest to pos in 2D onto pos and turns them toward the field centre. On
	/// equal distances the lower index wins, because only a strictly smaller distance replaces the
	/// current pick.
	/// </summary>
	public PlayerAI PlaceAPlayer(Vector3 pos)
	{
		float dist = 0;
		float min = float.MaxValue;
		int index = 0;
		for(int i = 0; i < teamPlayers.Length; i++)
		{
			dist = RelativePosition.Find2dDistance(pos, teamPlayers[i].transform.position);
			if(dist < min)
			{
				min = dist;
				index = i;
			}
		}
		teamPlayers[index].transform.position = pos;
		teamPlayers[index].transform.LookAt(GameManager.instance.field.GetCenterInSpace());
		return teamPlayers[index];
	}

	public void ActivatePlayers(bool isActive)
	{
		// The controller is always enabled; only its move and translate flags follow isActive, so
		// passing false freezes players without disabling the component.
		for(int i = 0; i < teamPlayers.Length; i++)
		{
			teamPlayers[i].thisPlayerControler.enabled = true;
			teamPlayers[i].thisPlayerControler.canMove = isActive;
			teamPlayers[i].thisPlayerControler.canTranslate = isActive;
		}
	}

	public void CallBallShootEvent(PlayerAI p)
	{
		if(OnOpponentTeamBallShoot != null)
			OnOpponentTeamBallShoot(p);
	}

	//public method to set or reset when switching players
	public bool AmIActivePlayer(PlayerAI p)
	{
		return (activePlayer == p ? true : false);
	}

	public PlayerAI GetActivePlayer()
	{
		return activePlayer;
	}

	public void SetActivePlayer(PlayerAI p)
	{
		// On the user side, control passes from the previous active player to p, so activePlayer
		// must already be set (Initialize sets it to player 0). The computer side only records p.
		if(isUserTeam)
		{
			// set previous players be controlled by AI
			activePlayer.ChangePlayerControl(false);
			activePlayer = p;
			activePlayer.ChangePlayerControl(true);
		}
		else
			activePlayer = p;
	}

	public void SetTeamBallAvialability(bool hasball)
	{
		hasTeamBall = hasball;
	}

	private PlayerType[] GetPlayerTypeAccordingToFormation()
	{
		// F22 gives two defenders and two attackers, F13 one defender and three attackers, and any
		// other formation, F31 included, three defenders and one attacker. Index order matches
		// spawn point order.
		PlayerType[] tmp = new PlayerType[4];
		if(tmFormation == TeamFormation.F22)
		{
			tmp[0] = PlayerType.Defender;
			tmp[1] = PlayerType.Defender;
			tmp[2] = PlayerType.Attacker;
			tmp[3] = PlayerType.Attacker;
		}
		else if(tmFormation == TeamFormation.F13)
		{
			tmp[0] = PlayerType.Defender;
			tmp[1] = PlayerType.Attacker;
			tmp[2] = PlayerType.Attacker;
			tmp[3] = PlayerType.Attacker;
		}
		else
		{
			tmp[0] = PlayerType.Defender;
			tmp[1] = PlayerType.Defender;
			tmp[2] = PlayerType.Defender;
			tmp[3] = PlayerType.Attacker;
		}
		return tmp;
	}

	IEnumerator SelectActivePlayerAfterFirstFrame()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		teamPlayers[0].ChangePlayerControl(true);
		activePlayer = teamPlayers[0];
	}

	/// <summary>
	/// Assigns movement targets to teammates around the active player of the side holding the ball.
	/// That player's grid cell picks a row of target cells from the formation's table, each target
	/// cell goes to a nearby unassigned teammate, and each teammate receives at most one target per
	/// pass.
	/// </summary>
	void SetTeamMateAssistPosition(bool isAttacking = true)
	{
		// Each call only subtracts the frame time until nextUpdate drops to zero or below, so the
		// layout is recomputed about once per StaticData.updateRate seconds.
		if(nextUpdate > 0)
		{
			nextUpdate -= Time.deltaTime;
			return;
		}
		nextUpdate = StaticData.updateRate;

		FieldRect field = GameManager.instance.field;
		int _height = field.horizontal_parts;
		int activeIndex = 1;
		
		// When attacking, the layout keys off this team's active player's cell; when defending,
		// off the opponent's active player's cell.
		if(isAttacking)
			activeIndex = activePlayer.myGridPos;
		else
			activeIndex = opponentTeam.GetActivePlayer().myGridPos;

		// The computer side converts the cell to a point with the flag true and back to a grid
		// number before indexing the tables.
		if(isUserTeam == false)
		{
			Vector2 co = field.GetCoOrdinateFromPoint(activeIndex, !isUserTeam);
			activeIndex = field.GetGridNo(co);
		}

		int[] indexVect;
		int[,] gridToArray;
		// Attacking places three teammates, because the active player is not counted, while
		// defending places all four.
		if(isAttacking)
		{
			indexVect = new int[3];
			gridToArray = new int[3, 3];
		}
		else
		{
			indexVect = new int[4];
			gridToArray = new int[4, 3];
		}
		
		int[] arrList;
		int[] arrList2;
		if(tmFormation == TeamFormation.F22)
		{
			arrList = StaticData.teamAttackPositionF22;
			arrList2 = StaticData.teamDefencePositionF22;
		}
		else if(tmFormation == TeamFormation.F31)
		{
			arrList = StaticData.teamAttackPositionF31;
			arrList2 = StaticData.teamDefencePositionF31;
		}
		else
		{
			arrList = StaticData.teamAttackPositionF13;
			arrList2 = StaticData.teamDefencePositionF13;
		}
		
		if(isAttacking) // if attacking then find 3 positions for other 3 player's and give them a new attacking position
		{
			// The tables hold a fixed-size row per grid cell, numbered from 1. Example with four
			// players and cell 5: attacking reads arrList[12] to [14] (row size 3), and defending
			// reads arrList2[16] to [19] (row size 4).
			indexVect[0] = arrList[(activeIndex - 1) * (teamPlayers.Length - 1)];
			indexVect[1] = arrList[(activeIndex - 1) * (teamPlayers.Length - 1) + 1];
			indexVect[2] = arrList[(activeIndex - 1) * (teamPlayers.Length - 1) + 2];
		}
		else
		{
			indexVect[0] = arrList2[(activeIndex - 1) * teamPlayers.Length];
			indexVect[1] = arrList2[(activeIndex - 1) * teamPlayers.Length + 1];
			indexVect[2] = arrList2[(activeIndex - 1) * teamPlayers.Length + 2];
			indexVect[3] = arrList2[(activeIndex - 1) * teamPlayers.Length + 3];
		}

		//creating grid to matrix lookup
		for(int i = 0; i < indexVect.Length; i++)
		{
			// Each row gives the player-type order to try for that target. Cells up to 8 try
			// defender, midfielder, attacker; cells up to 24 try midfielder, defender, attacker;
			// higher cells try attacker, midfielder, defender. The values are 1-based slots into
			// minArray.
			if(indexVect[i] <= 8)
			{
				gridToArray[i, 0] = 1;
				gridToArray[i, 1] = 2;
				gridToArray[i, 2] = 3;
			}
			else if(indexVect[i] <= 24)
			{
				gridToArray[i, 0] = 2;
				gridToArray[i, 1] = 1;
				gridToArray[i, 2] = 3;
			}
			else
			{
				gridToArray[i, 0] = 3;
				gridToArray[i, 1] = 2;
				gridToArray[i, 2] = 1;
			}
		}
		
		Vector2 index1 = field.GetCoOrdinateFromPoint(indexVect[0], !isUserTeam);
		Vector2 index2 = field.GetCoOrdinateFromPoint(indexVect[1], !isUserTeam);
		Vector2 index3 = field.GetCoOrdinateFromPoint(indexVect[2], !isUserTeam);
		Vector2 index4 = new Vector2();
		if(isAttacking == false)
			index4 = field.GetCoOrdinateFromPoint(indexVect[3], !isUserTeam);
		
		Vector2[] points;
		if(isAttacking)
		{
			points = new Vector2[] {index1, index2, index3};
		}
		else
		{
			points = new Vector2[] {index1, index2, index3, index4};
		}
		
		List<int> members = new List<int>();
		// A player of a preferred type only takes a target within two and a half grid spacings;
		// for example, a spacing of 4 allows up to 10.
		float minDistance = field.GetHorizontalSpacing() * 2.5f;

		for(int i = 0; i < points.Length; i++)
		{
			float localDistance = 0;
			float[] minArray = new float[] {float.MaxValue, float.MaxValue, float.MaxValue};
			int[] tmpPlayersIndex = new int[3];
			float detectionDistance = float.MaxValue;
			int tmpIndex = 0;
			
			bool detect = false;
			
			for(int j = 0; j < teamPlayers.Length; j++)
			{
				// On the user side the human-controlled player is never moved, and any player
				// already given a target in this pass is skipped.
				if(teamPlayers[j] == activePlayer && isUserTeam == true)
					continue;
				if(members.Contains(j))
					continue;
				detect = true;
				Vector2 cVect = field.GetCoOrdinateFromPoint(teamPlayers[j].myGridPos);
				localDistance = Vector2.Distance(points[i], cVect);
				localDistance = Mathf.Abs(localDistance);

				// detecting the closest team mate for assistance
				if(localDistance < detectionDistance)
				{
					detectionDistance = localDistance;
					tmpIndex = j;
				}
				
				// Besides the overall closest free teammate, the nearest free player of each type
				// is tracked per slot. A type with no free player keeps MaxValue and so never
				// passes the distance check.
				switch(teamPlayers[j].playerType)
				{
				case PlayerType.Attacker:
					if(localDistance < minArray[2])
					{
						minArray[2] = localDistance;
						tmpPlayersIndex[2] = j;
					}
					break;
				case PlayerType.Midfielder:
					if(localDistance < minArray[1])
					{
						minArray[1] = localDistance;
						tmpPlayersIndex[1] = j;
					}
					break;
				case PlayerType.Defender:
					if(localDistance < minArray[0])
					{
						minArray[0] = localDistance;
						tmpPlayersIndex[0] = j;
					}
					break;
				}
			}
			
			// When every teammate is taken or excluded, the remaining target is left unassigned.
			// This happens, for example, on the user side when defending with four targets but
			// only three movable players.
			if(detect == false)
				continue;
			
			//add some intelligence so that the point is free of the other player who has lots of less mobility
			for(int j = 0; j < 3; j++)
			{
				// Tries the types in the row's order and takes the first whose nearest player is
				// within minDistance; if none qualifies by the third, the overall closest free
				// teammate gets the target. Example: for a target at cell 10, with the nearest
				// midfielder 12 away, the nearest defender 6 away and minDistance 10, the defender
				// gets it.
				int index = gridToArray[i, j] - 1;
				if(minArray[index] <= minDistance)
				{
					// Targets sit at height 1, with the grid point's y mapped to world z.
					teamPlayers[tmpPlayersIndex[index]].target = new Vector3(points[i].x, 1, points[i].y);
					members.Add(tmpPlayersIndex[index]);
					break;
				}
				else if(j == 2)
				{
					teamPlayers[tmpIndex].target = new Vector3(points[i].x, 1, points[i].y);
					members.Add(tmpIndex);
					break;
				}
			}
		}
	}
}

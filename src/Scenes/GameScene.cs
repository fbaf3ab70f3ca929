/*
 * Builds the match scene from code: pitch, stadiums, ball, goals with nets and keepers, player
 * prefabs with their rigs, spawn points, touch controls, camera, cinematics and the officials'
 * canvas. Build reaches each object through Layout by its slash-separated path, adds components
 * and wires their references, ending in the ObjectReferenceList and GameManager fields the match
 * reads. The helpers below place objects and build the repeated parts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

/// <summary>
/// The match scene. The pitch is 22 wide (x) and 32 long (z) around the origin; the user's goal is
/// at the low z end, the computer's at the high end, each goal box facing the field.
/// </summary>
public static class GameSceneLayout {

	/// <summary>
	/// Parts are built before whatever reads them: the sprinklers before the Referee gathers them,
	/// the goals before the boundary's bars copy their positions, and the ball before the
	/// references and the camera take it.
	/// </summary>
	public static void Build()
	{
		// Pitch, stadiums, the ball and its marker.
		Layout.Path("Pitch").transform.localScale = new Vector3(22, 0.1f, 32);
		// GameManager shows only the entry at the selected StadiumType's value and hides the rest,
		// so this order must follow that enum; CrowdManager starts on the first.
		GameObject[] stadiums = { Stadium("Large"), Stadium("Medium"), Stadium("Small") };
		for (int i = 1; i <= 2; i++)
			Layout.Path("Pitch/Sprinklers/Sprinkler" + i).AddComponent<ParticleSystem>();

		// A default sphere collider radius of 0.5 at scale 0.1 gives a radius of 0.05, so this
		// centre height puts the ball's bottom at y 0.
		GameObject ball = Place("Ball", 0, 0.05f, 0);
		ball.tag = "Ball";
		ball.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		ball.AddComponent<Rigidbody>().mass = 0.1f;
		ball.AddComponent<SphereCollider>();
		GameBall gameBall = ball.AddComponent<GameBall>();
		Mesh("BallIndicator").gameObject.AddComponent<BallIndicator>();

		// Goals: the solid box with its alert zone in front, and the keepers.
		Transform userGoal = Goal("UserGoal", -1, GoalAlertTrigger.GoalSide.UserSide);
		// The field runs z -16 to 16, so a goal centred at 16.6 with its 1.2 deep box spans 16 to
		// 17.2, its front face on the end line.
		Transform computerGoal = Goal("ComputerGoal", 1, GoalAlertTrigger.GoalSide.ComputerSide);
		// Keepers stand at z ±15.5, half a unit inside the end line.
		GoalKeeperController userKeeper = Keeper("UserKeeper", -1);
		GoalKeeperController computerKeeper = Keeper("ComputerKeeper", 1);

		BallOutSideBoundary boundary = Layout.Add<BallOutSideBoundary>("BallOutSideBoundary");
		// The bars copy the goal boxes' centres and size; unrotated they still match, as the box
		// is symmetric under the goal's half turn.
		boundary.goal_bar1.position = userGoal.position;
		boundary.goal_bar1.localScale = new Vector3(3.7f, 1, 1.2f);
		boundary.goal_bar2.position = computerGoal.position;
		boundary.goal_bar2.localScale = new Vector3(3.7f, 1, 1.2f);

		// Player prefabs, kept under an inactive root as assets are.
		Layout.Path("Prefabs").SetActive(false);
		GameObject male = Player("Prefabs/PlayerMale", Gender.Male);
		GameObject female = Player("Prefabs/PlayerFemale", Gender.Female);

		ObjectReferenceList refs = Layout.Path("ObjectReferenceList").AddComponent<ObjectReferenceList>();
		refs.theBall = ball;
		refs.theBallComponent = gameBall;
		refs.userGoalPost = userGoal;
		refs.computerGoalPost = computerGoal;
		refs.userGoalKeeper = userKeeper;
		refs.computerGoalKeeper = computerKeeper;
		refs.maleHockeyTransformData = StickPoses("StickPoses/Male", Gender.Male);
		refs.femaleHockeyTransformData = StickPoses("StickPoses/Female", Gender.Female);
		refs.playerPrefab_male = male;
		refs.playerPrefab_female = female;
		refs.penaltyTimeBoundary = Place("PenaltyTimeBoundary", 0, 0, 0);
		refs.penaltyTimeBoundary.SetActive(false);
		// Half a unit inside each corner of the 22 by 32 field: 1 and 2 at the user's end, 3 and 4
		// at the computer's.
		refs.cornerPoints = new Transform[] {
			Place("CornerPoints/1", -10.5f, 0, -15.5f).transform, Place("CornerPoints/2", 10.5f, 0, -15.5f).transform,
			Place("CornerPoints/3", -10.5f, 0, 15.5f).transform, Place("CornerPoints/4", 10.5f, 0, 15.5f).transform };
		refs.passDummy = Layout.Path("PassDummy").transform;
		// All five lie in the user's half, z from -10 to -4.
		refs.randomPoints = new GameObject[] {
			Place("RandomPoints/1", 0, 0, -8), Place("RandomPoints/2", -6, 0, -10), Place("RandomPoints/3", 6, 0, -10),
			Place("RandomPoints/4", -4, 0, -4), Place("RandomPoints/5", 4, 0, -4) };

		// The conductor and both teams; the user's team carries the touch controls.
		GameManager manager = Layout.Path("GameManager").AddComponent<GameManager>();
		manager.pitch = Layout.Path("Pitch").transform;
		manager.stadiums = stadiums;
		manager.teamA = Layout.Path("GameManager/teamA").AddComponent<TeamManager>();
		manager.teamB = Layout.Path("GameManager/teamB").AddComponent<TeamManager>();
		// Four x, z pairs each: the user's spawns are (0, -11), (-6, -7), (6, -4), (-3, -2); the
		// computer's negate both coordinates, the same layout turned half a circle about the
		// centre.
		Team(manager.teamA, new float[] { 0, -11, -6, -7, 6, -4, -3, -2 });
		Team(manager.teamB, new float[] { 0, 11, 6, 7, -6, 4, 3, 2 });
		UserInputController input = Layout.Add<UserInputController>("GameManager/teamA");
		Control(input.joystick.gameObject, 0.12f);
		Control(input.button.gameObject, 0.88f);
		DirectionButtonHover hover = input.button.gameObject.AddComponent<DirectionButtonHover>();
		hover.button = input.button;
		hover.hoverTexture = (Texture)Layout.Placeholder(typeof(Texture), "hoverTexture");
		input.keeperControlBox.SetActive(false);
		// These lambdas read UserInputController.instance when clicked, not when built; both
		// buttons sit in the keeperControlBox hidden just above.
		OnClick("GameManager/teamA/keeperControlBox/defendLeftButton", () => UserInputController.instance.DefendLeft());
		OnClick("GameManager/teamA/keeperControlBox/defendRightButton", () => UserInputController.instance.DefendRight());

		Layout.Add<SoundManager>("SoundManager");
		PlayerModelStyle style = Layout.Add<PlayerModelStyle>("PlayerModelStyle");
		// Five hair colours and five skin textures per gender, one for each value 0 to 4 a Player
		// holds.
		style.hairColors = new Color[] { Color.black, Color.yellow, Color.red, Color.gray, Color.white };
		style.skinTextures = Textures("skin", 5);
		style.skinTextures_Female = Textures("skinFemale", 5);
		AdBoardImageLoader adBoards = Layout.Add<AdBoardImageLoader>("AdBoards");
		for (int i = 1; i <= 6; i++)
			Mesh("AdBoards/adBoardColllection/Board" + i);
		adBoards.defaultTexture = Textures("adBoard", 2);

		// Camera and crowds.
		GameObject cam = Place("Main Camera", -0.58f, 11.5f, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		CameraScript camera = cam.AddComponent<CameraScript>();
		camera.target = ball.transform;
		refs.gameCamera = camera;
		// GameManager.Start replaces this with the selected stadium.
		cam.AddComponent<CrowdManager>().theStadium = stadiums[0];

		// Cinematics.
		GameCinematics cinematics = Layout.Add<GameCinematics>("Cinematics");
		// Start cinematics last 3 seconds and celebrations 4; only the celebrations are stored on
		// GameCinematics here.
		Cinematic<GameStartAnimation>("Cinematics/maleGameStartAnimation", Gender.Male, 3);
		Cinematic<GameStartAnimation2>("Cinematics/femaleGameStartAnimation", Gender.Female, 3);
		cinematics.maleCelebrationAnimationList = new GameObject[] {
			Cinematic<CustomAnimation>("Cinematics/maleCelebration1", Gender.Male, 4),
			Cinematic<CelebrationAnimation2>("Cinematics/maleCelebration2", Gender.Male, 4) };
		cinematics.femaleCelebrationAnimationList = new GameObject[] {
			Cinematic<CustomAnimation>("Cinematics/femaleCelebration1", Gender.Female, 4),
			Cinematic<CelebrationAnimation2>("Cinematics/femaleCelebration2", Gender.Female, 4) };

		// The officials' screens: clock and score, shootout board, half time window, banners.
		Layout.Path("Canvas").AddComponent<Canvas>();
		Referee referee = Layout.Add<Referee>("Canvas/Referee");
		referee.sprinklers = Layout.Path("Pitch/Sprinklers").GetComponentsInChildren<ParticleSystem>();
		// With false, each element keeps its local position and scale, so it is laid out relative
		// to its new parent.
		foreach (Component c in new Component[] { referee.timeText, referee.leftTeamTagText, referee.rightTeamTagText, referee.scoreText })
			c.transform.SetParent(referee.scoreBoard.transform, false);
		foreach (Component c in new Component[] { referee.skipButton, referee.halfTime_countryNameL, referee.halfTIme_scoreBoardL, referee.halfTime_countryNameR, referee.halfTIme_scoreBoardR })
			c.transform.SetParent(referee.halfTimeMenuWindow.transform, false);
		referee.halfTimeMenuWindow.SetActive(false);
		for (int b = 1; b <= 2; b++)
		{
			string board = "Canvas/Referee/penaltyScoreBoard/Board" + b;
			Layout.Path(board + "/Country").AddComponent<Text>();
			for (int i = 1; i <= 5; i++)
				Layout.Path(board + "/GoalPanel/Goal" + i).AddComponent<Image>();
		}
		referee.penaltyScoreBoard.SetActive(false);
		Layout.Add<InGameBanner>("Canvas/InGameBanner").infoText.gameObject.SetActive(false);
		OnClick("Canvas/cameraViewButton", () => CameraScript.instance.ChangeCameraView());
	}

	/// <summary>
	/// Sets the world position, so coordinates are in the scene's frame even for a child.
	/// </summary>
	static GameObject Place(string path, float x, float y, float z)
	{
		GameObject go = Layout.Path(path);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static Renderer Mesh(string path, int materials = 1)
	{
		Renderer r = Layout.Path(path).AddComponent<MeshRenderer>();
		r.materials = new Material[materials];
		for (int i = 0; i < materials; i++)
			r.materials[i] = new Material();
		return r;
	}

	static Texture[] Textures(string name, int count)
	{
		Texture[] textures = new Texture[count];
		for (int i = 0; i < count; i++)
			textures[i] = (Texture)Layout.Placeholder(typeof(Texture), name + (i + 1));
		return textures;
	}

	static void OnClick(string path, UnityEngine.Events.UnityAction action)
	{
		Layout.Path(path).AddComponent<Button>().onClick.AddListener(action);
	}

	static GameObject Stadium(string name)
	{
		for (int i = 1; i <= 4; i++)
			Layout.Path("Stadiums/" + name + "/CrouwdCollection/Camera" + i);
		return Layout.Path("Stadiums/" + name);
	}

	// end is -1 for the low z end, 1 for the high; the box is turned to face the field. Its net (back
	// and sides, just outside the box) stops the ball; the alert zone in front sits at the ball's height.
	static Transform Goal(string name, int end, GoalAlertTrigger.GoalSide side)
	{
		// The half turn at the high end points each box's local +z at the field. The alert zone
		// spans local z 0.6 to 2.1, from the box's front face 1.5 into the field, and world y 0 to
		// 2.
		GameObject goal = Place(name, 0, 0.5f, 16.6f * end);
		goal.transform.rotation = Quaternion.Euler(0, end > 0 ? 180 : 0, 0);
		goal.AddComponent<BoxCollider>().size = new Vector3(3.7f, 1, 1.2f);
		goal.AddComponent<GoalTrigger>();
		// The back net spans local z -1.1 to -0.6, just behind the box, and 4.7 wide to reach the
		// side nets' outer edges; the side nets at x ±2.1 lie just outside the box's half width of
		// 1.85.
		Net(name + "/Net/Back", 0, -0.85f, 4.7f, 0.5f);
		Net(name + "/Net/Left", -2.1f, 0, 0.5f, 1.2f);
		Net(name + "/Net/Right", 2.1f, 0, 0.5f, 1.2f);
		GameObject alert = Layout.Path(name + "/GoalAlert");
		alert.transform.localPosition = new Vector3(0, -0.45f, 1.35f);
		BoxCollider zone = alert.AddComponent<BoxCollider>();
		zone.center = new Vector3(0, 0.95f, 0);
		zone.size = new Vector3(5, 2, 1.5f);
		zone.isTrigger = true;
		alert.AddComponent<GoalAlertTrigger>().mySide = side;
		return goal.transform;
	}

	static void Net(string path, float x, float z, float width, float depth)
	{
		GameObject net = Layout.Path(path);
		net.transform.localPosition = new Vector3(x, 0, z);
		net.AddComponent<BoxCollider>().size = new Vector3(width, 1, depth);
	}

	static GoalKeeperController Keeper(string name, int end)
	{
		// The keeper is turned to face the field, as its goal is.
		GameObject keeper = Place(name, 0, 0, 15.5f * end);
		keeper.transform.rotation = Quaternion.Euler(0, end > 0 ? 180 : 0, 0);
		Mesh(name + "/polySurface3", 2);
		keeper.AddComponent<Animator>();
		return keeper.AddComponent<GoalKeeperController>();
	}

	// The bones, stick, ball holder, hair and meshes that the player scripts find by path.
	static void Rig(string root, Gender g)
	{
		// Only the hips and the ball holder get positions; the holder hangs under the left hand's
		// pasted__pCube3, and the right hand's chain is created empty.
		string spine = root + "/mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/";
		Layout.Path(root + "/mixamorig:Hips").transform.localPosition = new Vector3(0, 1, 0);
		Layout.Path(spine + "mixamorig:LeftShoulder/mixamorig:LeftArm/mixamorig:LeftForeArm/mixamorig:LeftHand/pasted__pCube3/BallHolder")
			.transform.localPosition = new Vector3(0.3f, -0.95f, 0.7f);
		Layout.Path(spine + "mixamorig:RightShoulder/mixamorig:RightArm/mixamorig:RightForeArm/mixamorig:RightHand");
		string hairs = spine + "mixamorig:Neck/mixamorig:Head/Hairs/";
		if (g == Gender.Male)
		{
			Mesh(hairs + "Hair1 Standard");
			Mesh(hairs + "Hair2 PonyTale/group2/pasted__polySurface2/pasted__polySurface3");
			Mesh(hairs + "Hair2 PonyTale/group3/pasted__pTorus1");
			Mesh(hairs + "Hair3 Fancy");
			Mesh(hairs + "Hair4 Long/pasted__pPlane8");
			// Nine body meshes, polySurface22 to polySurface30, each with two material slots.
			for (int i = 22; i <= 30; i++)
				Mesh(root + "/PlayerMesh/polySurface" + i, 2);
		}
		else
		{
			Mesh(hairs + "Beni");
			Mesh(hairs + "Boro_Khopa");
			Mesh(hairs + "Choto_khopa");
			Mesh(root + "/polySurface10", 2);
		}
	}

	static GameObject Player(string path, Gender g)
	{
		GameObject player = Layout.Path(path);
		Rig(path, g);
		Mesh(path + "/Selector").gameObject.SetActive(false);
		player.AddComponent<CharacterController>();
		Animator animator = player.AddComponent<Animator>();
		// The missing clips' events: the kick lands, the hard tackle reaches the ball, the soft
		// tackle is in place.
		foreach (string kick in new string[] { "shoot", "standShortPass", "runShortPass", "longPass" })
			animator.SendOnTrigger(kick, "ShootEvent", 0.3f);
		animator.SendOnTrigger("hTackle", "HardTackleEvent", 0.4f);
		animator.SendOnTrigger("sTackle", "SoftTackleAnimationDone", 0.3f);
		player.AddComponent<MovementControler>();
		player.AddComponent<PlayerAI>();
		player.AddComponent<AnimationTweaker>();
		return player;
	}

	static HockeyTransformDatabase StickPoses(string path, Gender g)
	{
		HockeyTransformDatabase db = Layout.Path(path).AddComponent<HockeyTransformDatabase>();
		Rig(path + "/Model", g);
		// Each public HockeyData field gets a new HockeyData, all sharing the Model transform that
		// Rig just built; fields of other types are left alone.
		foreach (FieldInfo f in typeof(HockeyTransformDatabase).GetFields())
			if (f.FieldType == typeof(HockeyData))
				f.SetValue(db, new HockeyData { model = Layout.Path(path + "/Model").transform });
		return db;
	}

	// spawn holds x, z for each of the four players, the first the deepest defender.
	static void Team(TeamManager team, float[] spawn)
	{
		GameObject go = team.gameObject;
		go.tag = "TeamManager";
		// Spawn i takes x from spawn[2i] and z from spawn[2i+1], so an odd last value is ignored;
		// its path, e.g. GameManager/teamA/Spawn0, holds only while the team sits directly under a
		// root.
		team.spawnPoints = new Transform[spawn.Length / 2];
		for (int i = 0; i < team.spawnPoints.Length; i++)
			team.spawnPoints[i] = Place(go.transform.parent.name + "/" + go.name + "/Spawn" + i, spawn[i * 2], 0, spawn[i * 2 + 1]).transform;
		go.AddComponent<PlayerSwitch>();
		go.AddComponent<PlayerSelectorUpdater>();
	}

	// A touch control at the bottom of the screen, x as a share of its width.
	static void Control(GameObject go, float x)
	{
		// With zero scale the screen rect is position times screen size plus pixelInset: on 1280
		// by 720 the joystick spans x 73.6 to 233.6 and y 64 to 224, so 80 pixels from the centre
		// is full stick travel.
		go.transform.position = new Vector3(x, 0.2f, 0);
		go.transform.localScale = Vector3.zero;
		go.GetComponent<GUITexture>().pixelInset = new Rect(-80, -80, 160, 160);
	}

	/// <summary>
	/// T needs a public animationTime field and must implement ICinematicAnimation; otherwise
	/// GetField returns null or the cast fails, and Build throws.
	/// </summary>
	static GameObject Cinematic<T>(string path, Gender g, float time) where T : MonoBehaviour
	{
		T anim = Layout.Add<T>(path);
		typeof(T).GetField("animationTime").SetValue(anim, time);
		GameObject model = ((ICinematicAnimation)anim).animationModel;
		model.AddComponent<Animator>();
		CinematicAnimationModelStyleSet set = Layout.Add<CinematicAnimationModelStyleSet>(path + "/animObject");
		set.gender = g;
		set.modelTags = new string[] { "" };
		Rig(path + "/animObject/playerModels", g);
		return anim.gameObject;
	}
}

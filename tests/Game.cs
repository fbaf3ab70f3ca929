// The tests' shared helper: a fresh engine and data folder per test, the content server, and the few moves a player makes.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
	// The content server (stubs/ContentServer) runs once, in-process, on a free loopback port, answering from Content
	// (given with a trailing slash, as a shell completes a folder).
	protected static readonly string Content = Directory.CreateTempSubdirectory("fh-content").FullName;
	protected readonly string Data = Directory.CreateTempSubdirectory("fh-data").FullName;
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	static Game()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var main = System.Reflection.Assembly.Load("ContentServer").EntryPoint;
		new Thread(() => main.Invoke(null, new object[] { new[] { port.ToString(), Content + "/" } })) { IsBackground = true }.Start();
		HttpClient.DefaultProxy = new WebProxy("http://" + IPAddress.Loopback + ":" + port);
		Directory.CreateDirectory(Path.Combine(Content, "ingame"));
		Scenes.RegisterAll();
	}

	protected Game()
	{
		Quit();
		Application.persistentDataPath = GameConstants.persistentDataPath = Data;
		StaticData.isSoundOn = true;
		Environment.SetEnvironmentVariable("FH_FB_USER_ID", null);
		UnityEngine.Random.InitState(7);
		Serve();
		Console.SetOut(log);
	}

	// The program ends: nothing of the run is left but the data folder (the next launch starts afresh).
	protected static void Quit()
	{
		Engine.Reset();
		GameVariables.allUsers = null; GameVariables.currentUser = null; GameVariables.onlineMatch = null;
	}

	public void Dispose()
	{
		Engine.Reset();
		Console.SetOut(console);
		Directory.Delete(Data, true);
	}

	protected string Log => log.ToString();

	protected static void Load(string scene, float seconds = 0.5f)
	{
		Application.LoadLevel(scene);
		Engine.Run(seconds);
	}

	// Runs frames until the condition holds, at most seconds long; tells whether it held.
	protected static bool Until(Func<bool> done, float seconds)
	{
		for (int n = (int)(seconds / Engine.FrameTime); n > 0 && !done(); n--) Engine.Frame();
		return done();
	}

	// A match of the first two Major teams started in the game scene as the menu starts it.
	protected static Match StartMatch(Match.MatchType type, bool drawPossible = true)
	{
		Tables();
		GameVariables.onlineMatch = new Match(TeamOf(LeagueType.Major), TeamOf(LeagueType.Major, 1), type, Gender.Male, drawPossible);
		Load(GameConstants.gameScene, 1);
		return GameVariables.onlineMatch;
	}

	// The launch as a player starts it (or goes on with it), to the main menu of the first profile, signed in without Facebook.
	protected static void ToMainMenu(bool launch = true)
	{
		if (launch) Load(GameConstants.splashScene);
		Assert.True(Until(() => Engine.CurrentScene == GameConstants.mainMenuScene, 5));
		Engine.Run(0.5f);
		Click("fbLogin_loginWithoutFbBtn");
		Click("selectUser_PlayBtn");
	}

	// A tap of a finger on the match's action button.
	protected static void Tap()
	{
		Input.SetTouch(1, One<MultiTouchButton>().GetComponent<GUITexture>().GetScreenRect().center);
		Engine.Run(0.05f);
		Input.ReleaseTouch(1);
		Engine.Run(0.1f);
	}

	// A thumb on the joystick: down at its centre, pushed to x, y (-1..1) and held that long, then lifted.
	protected static void Stick(float x, float y, float seconds)
	{
		var stick = One<Joystick>().GetComponent<GUITexture>().GetScreenRect();
		Input.SetTouch(0, stick.center);
		Engine.Run(0.05f);
		Input.SetTouch(0, stick.center + new Vector2(x * (stick.width / 2 - 1), y * (stick.height / 2 - 1)));
		Engine.Run(seconds);
		Input.ReleaseTouch(0);
	}

	// Plays the match that is starting as a player would, running up the pitch with the joystick and tapping the action
	// button now and then, skipping half time, until the menu is back with the match summary; returns the match.
	protected static Match PlayMatch()
	{
		Assert.True(Until(() => Engine.CurrentScene == GameConstants.gameScene, 5));
		Engine.Run(1);
		for (int i = 0; i < 300 && Engine.CurrentScene == GameConstants.gameScene; i++)
		{
			if (Referee.instance.halfTimeMenuWindow.activeInHierarchy) Click("skipButton", 0.5f);
			else
			{
				Stick(0, 1, 1.5f);
				if (Engine.CurrentScene == GameConstants.gameScene) Tap();
			}
		}
		Assert.True(Until(() => Engine.CurrentScene == GameConstants.mainMenuScene, 5));
		Engine.Run(1.5f);
		return GameVariables.onlineMatch;
	}

	// The one live component of that type.
	protected static T One<T>() where T : Component =>
		Engine.AllObjects().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

	// An active object's component by the object's name, or for a button also by its label.
	protected static T Find<T>(string name) where T : Component
	{
		var live = Engine.AllObjects().Where(g => g.activeInHierarchy).ToArray();
		return live.Where(g => g.name == name).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null)
			?? live.Where(g => g.GetComponentsInChildren<Text>().Any(t => t.text == name)).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null)
			?? throw new Xunit.Sdk.XunitException("no active " + typeof(T).Name + " " + name);
	}

	// Clicks a button and lets the window switch that follows run its course.
	protected static void Click(string name, float seconds = 1.2f)
	{
		Find<Button>(name).Press();
		Engine.Run(seconds);
	}

	protected static void Type(string field, string text) => Find<InputField>(field).text = text;

	// Whether that window is the one on the screen (a hidden one is tweened to nothing).
	protected static bool Shown(string window) => Find<Transform>(window).localScale.x > 0.5f;

	// The message box's message, or null while it is hidden.
	protected static string Message() => Fenrinex.MessageBox.instance.transform.Find("Panel").gameObject.activeSelf ? Text("_message") : null;

	protected static string Text(string name) => Find<Text>(name).text;

	// What the content server answers: its files, each by name and text, all others missing.
	protected static void Serve(params (string file, string text)[] files)
	{
		var dir = Path.Combine(Content, "ingame");
		Directory.Delete(dir, true);
		Directory.CreateDirectory(dir);
		foreach (var f in files) File.WriteAllText(Path.Combine(dir, f.file), f.text);
	}

	// An image list as the content server and the game keep it: name and version of each image.
	protected static string ImageList(params (string name, int version)[] images) =>
		"<ImageDataCollection><ImageDataColl>" + string.Concat(images.Select(i => "<ImageData><name>" + i.name + "</name><type>addbaner</type><versionNo>"
			+ i.version + "</versionNo><url>http://content.example/ingame/" + i.name + "</url></ImageData>")) + "</ImageDataColl></ImageDataCollection>";

	protected string Saved(string file) => File.ReadAllText(Path.Combine(Data, file));

	// The team tables and an empty profile list, as the launch leaves them.
	protected static void Tables() => GameVariables.InitializeVariables();

	// The pitch of the game scene and the grid tool, with its formation grid.
	protected static FieldRect Pitch()
	{
		var f = new FieldRect(-11, -16, 22, 32);
		f.BuildGrid(StaticData.h_nos, StaticData.v_nos);
		return f;
	}

	protected static Team TeamOf(LeagueType league, int i = 0, Gender g = Gender.Male) => League.GetLeague(league, g).leagueTeams[i];
}

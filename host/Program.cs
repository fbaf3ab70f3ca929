// The start: plays the Unity player's part on the console. Loads the first scene, runs frames on simulated time
// and feeds the game the commands read from standard input, one a line.
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	const int FramesPerCommand = 6;

	static int Main(string[] args)
	{
		string scene = "SplashScreen", data = null;
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--scene") scene = args[++i];
			else if (args[i] == "--data") data = args[++i];
		data ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fieldhockey");
		Directory.CreateDirectory(data);
		Application.persistentDataPath = Path.GetFullPath(data);
		Scenes.RegisterAll();
		Application.LoadLevel(scene);
		Engine.Run(0.5f);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string rest = w.Length > 1 ? w[1].Trim() : "";
			try { Do(w[0], rest); }
			catch (Exception ex) { Console.WriteLine("! " + ex.Message); }
			RunFrames(FramesPerCommand);
		}
		if (!Engine.QuitRequested) Application.Quit();
		return 0;
	}

	static bool stickHeld;
	static void RunFrames(int n) { for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame(); }

	static void Do(string cmd, string rest)
	{
		switch (cmd)
		{
			case "click":
				var b = Active<Button>(rest) ?? Engine.AllObjects().Where(g => Shown(g.transform) && g.GetComponentsInChildren<Text>().Any(x => x.text == rest))
					.Select(g => g.GetComponent<Button>()).FirstOrDefault(x => x != null); // or by its label (the drop-down's items)
				if (b == null && GUI.buttons.Contains(rest)) GUI.Press(rest); // an OnGUI button, by its text
				else if (b == null) Console.WriteLine("! no active button " + rest);
				else if (!b.interactable) Console.WriteLine("! button " + rest + " is not interactable");
				else b.Press();
				break;
			case "toggle":
				var t = Active<Toggle>(rest);
				if (t == null) Console.WriteLine("! no active toggle " + rest);
				else t.isOn = !t.isOn;
				break;
			case "type":
				string[] p = rest.Split(' ', 2);
				var f = Active<InputField>(p[0]);
				if (f == null) { Console.WriteLine("! no active input field " + p[0]); break; }
				f.text = p.Length > 1 ? p[1] : "";
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				break;
			case "stick":
				var xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray();
				var stick = Controls.JoystickRect();
				if (stick == null) { Console.WriteLine("! no joystick"); break; }
				if (xy[0] == 0 && xy[1] == 0) { Input.ReleaseTouch(0); stickHeld = false; break; }
				// The thumb goes down at the stick's centre, then slides to the offset (the edge itself is outside).
				if (!stickHeld) { Input.SetTouch(0, stick.Value.center); RunFrames(1); stickHeld = true; }
				Input.SetTouch(0, stick.Value.center + new Vector2(xy[0] * stick.Value.width / 2, xy[1] * stick.Value.height / 2));
				break;
			case "mouse":
				// mouse X Y [BUTTON]: that button held at the screen point (X, Y); mouse up: released.
				var m = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (m[0] == "up") Input.SetMouse(Input.mousePosition, false);
				else Input.SetMouse(new Vector3(Number(m[0]), Number(m[1])), true, m.Length > 2 ? int.Parse(m[2]) : 0);
				break;
			case "tap":
			case "hold":
				var button = Controls.ActionButtonRect();
				if (button == null) { Console.WriteLine("! no action button"); break; }
				Input.SetTouch(1, button.Value.center);
				if (cmd == "tap") RunFrames(3);
				else Engine.Run(Number(rest));
				Input.ReleaseTouch(1);
				break;
			case "wait":
				Engine.Run(Number(rest));
				break;
			case "show":
				Show();
				break;
			case "load":
				Application.LoadLevel(rest);
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("! unknown command " + cmd + " (click, toggle, type, key, stick, tap, hold, mouse, wait, show, load, quit)");
				break;
		}
	}

	static float Number(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

	static T Active<T>(string name) where T : Component =>
		Engine.AllObjects().Where(g => g.name == name && Shown(g.transform)).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

	// Whether show lists the object: active, and neither it nor a parent tweened to zero scale (a hidden window).
	static bool Shown(Transform t) => t == null || t.gameObject.activeInHierarchy && t.localScale != Vector3.zero && Shown(t.parent);

	// The visible windows: for each active object under a root, its texts, buttons, toggles and input fields; then
	// the buttons the last OnGUI drew.
	static void Show()
	{
		foreach (var root in Engine.AllObjects().Where(g => g.transform.parent == null && g.activeInHierarchy))
		{
			var top = new List<string>();
			Collect(root.transform, top, false);
			if (top.Count > 0) Print(root.name, top);
			foreach (Transform child in root.transform)
			{
				if (!child.gameObject.activeInHierarchy) continue;
				var lines = new List<string>();
				Collect(child, lines, true);
				if (lines.Count > 0) Print(root.name + "/" + child.name, lines);
			}
		}
		if (GUI.buttons.Count > 0) Print("OnGUI", GUI.buttons.Select(x => "button " + Quote(x)).ToList());
		var box = Fenrinex.MessageBox.instance;
		var panel = box != null ? box.transform.Find("Panel") : null;
		if (panel != null && panel.gameObject.activeInHierarchy)
		{
			var buttons = new[] { box.yes, box.no, box.ok }.Where(x => x != null && x.gameObject.activeInHierarchy).Select(x => x.name);
			Console.WriteLine("== message box: " + box._title.text + ": " + box._message.text + " [" + string.Join(", ", buttons) + "]");
		}
	}

	static void Print(string title, List<string> lines)
	{
		Console.WriteLine("[" + title + "]");
		foreach (var l in lines) Console.WriteLine("  " + l);
	}

	// With descend false only the object itself is read (the root's own line).
	static void Collect(Transform t, List<string> lines, bool descend)
	{
		var g = t.gameObject;
		if (!g.activeInHierarchy || t.localScale == Vector3.zero) return; // a window tweened to zero scale is hidden
		string Label() => string.Join(" ", g.GetComponentsInChildren<Text>().Where(x => x.enabled && x.text != "").Select(x => Quote(x.text)));
		if (g.GetComponent<Button>() is Button b && b.enabled) { lines.Add(("button " + g.name + (b.interactable ? "" : " (off)") + " " + Label()).TrimEnd()); return; }
		if (g.GetComponent<Toggle>() is Toggle tg && tg.enabled) { lines.Add(("toggle " + g.name + (tg.isOn ? " [x] " : " [ ] ") + Label()).TrimEnd()); return; }
		if (g.GetComponent<InputField>() is InputField f && f.enabled) { lines.Add("input " + g.name + " = " + Quote(f.text)); return; }
		if (g.GetComponent<Text>() is Text x && x.enabled && x.text != "") lines.Add(Quote(x.text));
		if (descend) foreach (Transform c in t) Collect(c, lines, true);
	}

	static string Quote(string s) => "\"" + s.Replace("\n", " / ") + "\"";
}

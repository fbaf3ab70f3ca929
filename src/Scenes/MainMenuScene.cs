using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Fenrinex;

/// <summary>
/// The menu scene: MainMenuGUI on the canvas with its windows (all hidden until SwitchToWindow shows one),
/// and the singletons it calls: message box, flags, jerseys, preview models, music player and FBManager.
/// </summary>
public static class MainMenuScene
{
	public static void Build()
	{
		MainMenuGUI g = Layout.Add<MainMenuGUI>("Canvas");

		// Every control goes into the window its field's prefix names; the windows start hidden.
		Dictionary<string, Transform> windows = new Dictionary<string, Transform>
		{
			{"selectUser_", g.selectUserWindow}, {"addUser_", g.addUserWindow}, {"mm_", g.mainMenuWindow},
			{"uts_", g.userTmSelectionWindow}, {"ots_", g.oppTmSelectionWindow}, {"champ_", g.championshipWindow},
			{"champRes_", g.championshipResultWindow}, {"form_", g.formationSelectionWindow},
			{"msum_", g.matchSummaryWindow}, {"hof_", g.hofWindow}, {"cup_", g.fhgCupScheduleWindow},
			{"cupResult_", g.fhgCupResultWindow}, {"gender_", g.genderSelectionWindow}, {"credit_", g.creditWindow},
			{"tkTrophy_", g.tkTrophyMatchTableWindow}, {"tkTrophyRes_", g.tkTrophyResultWindow},
			{"fbLogin_", g.facebookLoginWindow}
		};
		foreach(FieldInfo f in typeof(MainMenuGUI).GetFields())
		{
			object v = f.GetValue(g);
			Transform t = v is Component ? ((Component)v).transform : v is GameObject ? ((GameObject)v).transform : null;
			Transform w;
			if(t != null && t.parent == g.transform && windows.TryGetValue(f.Name.Substring(0, f.Name.IndexOf('_') + 1), out w))
			{
				t.parent = w;
			}
		}
		foreach(Transform w in windows.Values)
		{
			w.gameObject.SetActive(false);
		}

		// Select user: the profile drop-down with its item prefab.
		UIComboBox combo = g.userDropDownBox;
		combo.transform.parent = g.selectUserWindow;
		string cb = "Canvas/selectUserWindow/userDropDownBox/";
		combo.menuButton = Put<Button>(cb + "menuButton");
		Put<Text>(cb + "menuButton/Text");
		combo.menuButton2 = Put<Button>(cb + "menuButton2");
		combo.scrollMask = Put<Mask>(cb + "scrollMask");
		combo.container = Layout.Path(cb + "scrollMask/container").transform;
		combo.container.gameObject.SetActive(false);
		combo.scrollBar = Put<Scrollbar>(cb + "scrollBar");
		combo.scrollBar.gameObject.SetActive(false);
		Layout.Path("Prefabs").SetActive(false);
		combo.itemPrefab = Put<Button>("Prefabs/itemPrefab").gameObject;
		Put<Text>("Prefabs/itemPrefab/Text");

		// Main menu: the quick match button (wired in the editor), the sound button's image and the Facebook side
		// window with its share options.
		Put<Button>("Canvas/mainMenuWindow/mm_quickMatchBtn").onClick.AddListener(g.QuickMatch);
		g.mm_soundBtn.gameObject.AddComponent<Image>();
		g.mm_miniFacebookWindow.gameObject.AddComponent<Animator>();
		Into(g.mm_miniFacebookWindow, g.mm_loginWithFbBtn, g.mm_minifacebook_options);
		Into(g.mm_minifacebook_options, g.mm_fb_shareStatus, g.mm_fb_shareVictory, g.mm_fb_shareMatch);
		g.mm_minifacebook_options.gameObject.SetActive(false);

		// Team selection: the option groups that UpdateUserTmSelectionWindowOptions shows or hides.
		Into(g.uts_genderSelectionGo.transform, g.uts_genderText, g.uts_genderNextBtn, g.uts_genderPrevBtn);
		Into(g.uts_homeAbroadSelectionGo.transform, g.uts_homeAbroadText, g.uts_homeAbroadNextBtn, g.uts_homeAbroadPrevBtn);
		Into(g.ots_genderSelectionGo.transform, g.ots_genderText, g.ots_genderNextBtn, g.ots_genderPrevBtn);
		g.uts_genderText.text = "Men";
		g.ots_genderText.text = "Men";
		g.uts_homeAbroadText.text = Match.MatchLocation.Home.ToString();

		// Championship: the schedule rows under the Mask, and the classement panel.
		string ch = "Canvas/championshipWindow/";
		g.champ_schedule.AddComponent<Mask>();
		g.champ_gameDeatails = Rows(ch + "champ_schedule", "Game", 6, "Text,Text 1,MatchResultLayout/Score,MatchResultLayout/Result", "Image,Image 1");
		g.champ_classementBtnTxt.transform.parent = g.champ_classementBtn.transform;
		g.champ_classementBtnTxt.text = "Classement";
		Into(g.champ_classement.transform, g.champ_classementTxt, g.champ_classementPointTxt, g.champ_classementProgressBar,
			g.champ_classemenrStatus, g.champ_scaletxt_relegation.transform, g.champ_scaletxt_hold.transform,
			g.champ_scaletxt_playoff.transform, g.champ_scaletxt_promotion.transform, g.champ_scaletxt_champion.transform);
		g.champ_scaletxt_relegation.AddComponent<Text>().text = "Relegation";
		g.champ_scaletxt_hold.AddComponent<Text>().text = "Hold";
		g.champ_scaletxt_playoff.AddComponent<Text>().text = "Play-off";
		g.champ_scaletxt_promotion.AddComponent<Text>().text = "Promotion";
		g.champ_scaletxt_champion.AddComponent<Text>().text = "Champion";
		g.champ_playoffMessage.AddComponent<Text>().text = "Play-off";
		g.champ_classement.SetActive(false);

		// Formation: the picture of the formation selected first (2-2).
		g.form_formationImage.sprite = g.form_2_2;

		// Hall of fame: the row prefab.
		g.hof_userDataPrefab.transform.parent = Layout.Path("Prefabs").transform;
		foreach(string col in "Index,UserName,CurrentDivision,SeasonPlayed,GoalFor,GoalAgainst,Cup Won".Split(','))
		{
			Put<Text>("Prefabs/hof_userDataPrefab/" + col);
		}

		// Cup: three matches a group day, the six-team pool table, the semifinals and final.
		string cup = "Canvas/fhgCupScheduleWindow/";
		Into(g.cup_groupMatchSchedule.transform, g.cup_scheduleDayTxt, g.cup_nextday, g.cup_prevDay);
		g.cup_matchDetailsViewer = Rows(cup + "cup_groupMatchSchedule", "Match", 3, "Country1,Country2,Panel/ScoreBoard", "CountryImage1,CountryImage2");
		g.cup_pointTableElements = Rows(cup + "cup_pointTable", "Row", 6, "Index,Country,Played,Won,Lost,Draw,GoalFor,GoalAgainst,GoalDiff,Points", "");
		g.cup_semifinalMatchElement = Rows(cup + "cup_semifinalSchedule", "Match", 3, "Data/Team 1/Name,Data/Team 2/Name,Data/Image/Image/ScoreBoard", "Data/Team 1/FlagImage,Data/Team 2/FlagImage");
		g.cup_classementBtnTxt.transform.parent = g.cup_classementBtn.transform;
		g.cup_classementBtnTxt.text = "Classement";
		g.cup_pointTable.SetActive(false);
		g.cup_semifinalSchedule.SetActive(false);

		// TK Trophy: the knockout table, Match1.. in each round.
		string tk = "Canvas/tkTrophyMatchTableWindow/";
		Rows(tk + "tkTrophy_matches18", "Match", 8, "", "");
		Rows(tk + "tkTrophy_matches14", "Match", 4, "", "");
		Rows(tk + "tkTrophy_matches12", "Match", 2, "", "");
		Rows(tk + "tkTrophy_final", "Match", 1, "", "");
		foreach(Transform round in new[] {g.tkTrophy_matches18, g.tkTrophy_matches14, g.tkTrophy_matches12, g.tkTrophy_final})
		{
			foreach(Transform m in round)
			{
				m.gameObject.AddComponent<Text>();
			}
		}

		g.gender_txt.text = "Gender";
		Put<Text>("Canvas/creditWindow/Title").text = "Credits";

		// The message box, hidden in its Panel until Show.
		MessageBox box = Layout.Add<MessageBox>("MessageBox");
		Transform panel = Layout.Path("MessageBox/Panel").transform;
		Into(panel, box._title, box._message, box.no, box.ok, box.yes);
		panel.gameObject.SetActive(false);

		// A flag for every team, named after the country.
		List<Sprite> flags = new List<Sprite>();
		foreach(string c in Enum.GetNames(typeof(CountryName)))
		{
			string n = c.Replace('_', ' ');
			flags.Add((Sprite)Layout.Placeholder(typeof(Sprite), n.Length > 3 ? CultureInfo.InvariantCulture.TextInfo.ToTitleCase(n.ToLowerInvariant()) : n));
		}
		Layout.Add<FlagContainer>("FlagContainer").spriteCollection = flags.ToArray();

		JerseyCollection jerseys = Layout.Add<JerseyCollection>("JerseyCollection");
		jerseys.maleJerseyCollection = Kits(Gender.Male);
		jerseys.femaleJerseyCollection = Kits(Gender.Female);

		// The preview models, with the meshes SwitchDress dresses (two material slots each).
		Layout.Add<UIPlayerModelRotation>("PlayerModels");
		foreach(string mesh in new[] {"malePlayer/PlayerMesh/polySurface22", "malePlayer/PlayerMesh/polySurface23",
			"malePlayer/PlayerMesh/polySurface28", "femalePlayer/polySurface10", "maleGK/polySurface3", "femaleGK/polySurface3"})
		{
			Put<SkinnedMeshRenderer>("PlayerModels/" + mesh).materials = new Material[] {new Material(), new Material()};
		}

		MusicPlayer music = Layout.Add<MusicPlayer>("MusicPlayer");
		music.musicClips = new AudioClip[3];
		for(int i = 0; i < 3; i++)
		{
			music.musicClips[i] = AudioClip.Create("Track " + (i + 1), 44100 * 120, 2, 44100, false);
		}
		g.mm_nextSongBtn.onClick.AddListener(music.PlayNextSong);

		Layout.Add<FBManager>("FBManager");
	}

	static T Put<T>(string path) where T : Component
	{
		return Layout.Path(path).AddComponent<T>();
	}

	static void Into(Transform parent, params Component[] children)
	{
		foreach(Component c in children)
		{
			c.transform.parent = parent;
		}
	}

	/// <summary>
	/// count children of parent named row1, row2, ..., each with a Text at every path in texts and an Image at
	/// every path in images (comma separated).
	/// </summary>
	static Transform[] Rows(string parent, string row, int count, string texts, string images)
	{
		Transform[] rows = new Transform[count];
		for(int i = 0; i < count; i++)
		{
			string path = parent + "/" + row + (i + 1);
			rows[i] = Layout.Path(path).transform;
			foreach(string t in texts.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries))
			{
				Put<Text>(path + "/" + t);
			}
			foreach(string m in images.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries))
			{
				Put<Image>(path + "/" + m);
			}
		}
		return rows;
	}

	/// <summary>
	/// A kit for every country: blank textures named after country, gender and piece.
	/// </summary>
	static JerseyData[] Kits(Gender gender)
	{
		List<JerseyData> kits = new List<JerseyData>();
		foreach(CountryName c in Enum.GetValues(typeof(CountryName)))
		{
			JerseyData d = new JerseyData {countryName = c, homeColor = (JerseyColor)((int)c % 6), abroadColor = (JerseyColor)(((int)c + 3) % 6)};
			foreach(FieldInfo f in typeof(JerseyData).GetFields())
			{
				if(f.FieldType == typeof(Texture))
				{
					f.SetValue(d, Layout.Placeholder(typeof(Texture), c + " " + gender + " " + f.Name));
				}
			}
			kits.Add(d);
		}
		return kits.ToArray();
	}
}

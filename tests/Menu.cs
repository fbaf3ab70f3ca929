// The menu's jobs that play no match: profiles, hall of fame, credits, sound and music, Facebook, Twitter and close.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Menu : Game
{
	// Job 2: profiles are added (an empty name is not), selected, and deleted on confirmation; the last one stays.
	[Fact]
	public void Profiles()
	{
		ToMainMenu();
		Click("mm_changeUserBtn");
		Click("fbLogin_loginWithoutFbBtn");
		Click("selectUser_AddBtn");
		Type("addUser_NameInput", "");
		Click("addUser_AddBtn");
		Assert.True(Shown("addUserWindow"));
		Type("addUser_NameInput", "Ann");
		Click("addUser_AddBtn");
		Assert.True(Shown("selectUserWindow"));
		Assert.Contains("Ann", Saved(GameConstants.allUserDataFileName));
		Click("menuButton");
		Click("Default Player");
		Click("selectUser_PlayBtn");
		Assert.Equal("Default Player", Text("mm_userNameTxt"));

		Click("mm_changeUserBtn");
		Click("fbLogin_loginWithoutFbBtn");
		Click("menuButton");
		Click("Ann");
		Click("selectUser_DeleteBtn");
		Assert.Equal("Do you want to delete the account \"Ann\"?", Message());
		Click("no");
		Assert.Contains("Ann", Saved(GameConstants.allUserDataFileName));
		Click("selectUser_DeleteBtn");
		Click("yes");
		Assert.DoesNotContain("Ann", Saved(GameConstants.allUserDataFileName));
		Click("selectUser_DeleteBtn");
		Assert.Equal("You can not delete this last user.", Message());
		Click("ok");
		Assert.Null(Message());
		Assert.Contains("Default Player", Saved(GameConstants.allUserDataFileName));
	}

	// Job 9: the hall of fame lists every profile with its division, seasons, goals and cups.
	[Fact]
	public void HallOfFame()
	{
		var all = new FHGUserContainer();
		all.UserDataCollection.Add(new FHGUser("Ann") { currentLeague = LeagueType.Honor, HOF_SeasonPlayed = 3, HOF_GoalFor = 12, HOF_GoalAgainst = 4, HOF_CupWon = 1 });
		all.UserDataCollection.Add(new FHGUser("Bob") { currentLeague = LeagueType.University });
		all.Save();
		ToMainMenu();
		Click("mm_hofBtn", 1.5f);
		Assert.True(Shown("hofWindow"));
		Assert.Equal(new[] { "1 Ann Division 2 3 12 4 1", "2 Bob Division 5 0 0 0 0" }, Find<Transform>("hof_container").Cast<Transform>()
			.Select(r => string.Join(" ", r.GetComponentsInChildren<Text>().Select(t => t.text))));
		Click("hof_backBtn");
		Assert.True(Shown("mainMenuWindow"));
	}

	// Job 10: the credits open scrolled to their start and go back to the menu.
	[Fact]
	public void Credits()
	{
		ToMainMenu();
		Click("mm_creditBtn");
		Assert.True(Shown("creditWindow"));
		Find<Scrollbar>("credit_scroll").value = 0;
		Click("credit_backBtn");
		Click("mm_creditBtn");
		Assert.Equal(1, Find<Scrollbar>("credit_scroll").value);
		Click("credit_backBtn");
		Assert.True(Shown("mainMenuWindow"));
	}

	// Job 11: sound off stops the music and is kept in the preferences; on again plays the next track; the next-song
	// button moves on through the tracks.
	[Fact]
	public void SoundAndMusic()
	{
		ToMainMenu();
		var music = One<MusicPlayer>().GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Click("mm_nextSongBtn");
		Assert.Equal("Track 3", Text("musicText"));
		Click("mm_soundBtn");
		Assert.False(music.isPlaying);
		Assert.Equal("mm_soundOffImage", Find<Image>("mm_soundBtn").sprite.name);
		Assert.Matches(@"Sound\s+int\s+0", Saved("PlayerPrefs.txt"));
		Engine.Run(130);
		Assert.False(music.isPlaying);
		Click("mm_soundBtn");
		Assert.True(music.isPlaying);
		Assert.Equal("Track 1", Text("musicText"));
		Assert.Equal("mm_soundOnImage", Find<Image>("mm_soundBtn").sprite.name);
		Engine.Run(121);
		Assert.Equal("Track 2", Text("musicText"));
	}

	// Job 12: a profile linked to Facebook takes the Facebook name and shows the share options, which are saved;
	// a championship start is posted; the next launch signs that profile in; changing user signs out.
	[Fact]
	public void Facebook()
	{
		System.Environment.SetEnvironmentVariable("FH_FB_USER_ID", "4242");
		System.Environment.SetEnvironmentVariable("FH_FB_USER_NAME", "Ann Lee");
		ToMainMenu();
		Click("mm_facebookOptnBtn");
		Click("mm_loginWithFbBtn");
		Assert.Equal("Ann Lee", Text("mm_userNameTxt"));
		Assert.False(Engine.AllObjects().Single(g => g.name == "mm_loginWithFbBtn").activeSelf);
		Find<Toggle>("mm_fb_shareMatch").isOn = true;
		Assert.Matches("<facebookID>4242</facebookID>(.|\n)*<shareMatchStatus>true", Saved(GameConstants.allUserDataFileName));
		Click("mm_playChampBtn");
		Assert.Contains("Facebook feed post by Ann Lee: Playing FHG and having fun!", Log);

		Quit();
		Load(GameConstants.splashScene);
		Assert.True(Until(() => Engine.CurrentScene == GameConstants.mainMenuScene, 5));
		Engine.Run(1.5f);
		Assert.True(Shown("mainMenuWindow"));
		Assert.Equal("Ann Lee", Text("mm_userNameTxt"));
		Assert.Single(FHGUserContainer.Load().UserDataCollection);
		Click("mm_changeUserBtn");
		Assert.True(Shown("facebookLoginWindow"));
		Assert.False(FB.IsLoggedIn);
	}

	// Jobs 13 and 14: the Twitter button opens the game's page; the analytics session runs from the splash, its hits
	// sent once the content list is fetched, to the close button, which quits.
	[Fact]
	public void TwitterCloseAndAnalytics()
	{
		Serve(("imagelist.xml", ImageList()));
		ToMainMenu();
		Click("mm_twitterBtn");
		Assert.Contains("OpenURL: https://twitter.com/ExampleGameAccount", Log);
		Click("mm_closeBtn");
		Assert.True(Engine.QuitRequested);
		Assert.Matches("session start.*\\n.*screen view MainMenu(.|\\n)*dispatching 2 hits(.|\\n)*session end\\s*$", Log);
	}
}

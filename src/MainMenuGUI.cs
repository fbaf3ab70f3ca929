/*
 * Runs the menu scene. It lets the player pick or create a local profile, or sign in through
 * Facebook. The player then chooses a game mode, a team, a gender, home or away and a formation,
 * and the code stores the resulting Match in GameVariables.onlineMatch before loading the game
 * scene. Listeners are attached in OnEnable and removed in OnDisable. Each handler writes private
 * selection fields such as gameMode, the team indices, the genders, the location and the
 * formation, and later handlers read them, so the windows are meant to be visited in order. When
 * the scene opens with onlineMatch already set, Start shows the match summary, whose continue
 * button writes the result into the current user's progress and saves every profile. All window
 * changes go through SwitchToWindow, which tweens the previous window out and the next one in over
 * the following frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Fenrinex;
using Holoville.HOTween;
using Vectrosity;
using UnityEngine.Events;

/// <summary>
/// A single MonoBehaviour holding inspector-assigned widgets, grouped by the window they belong to,
/// plus the selection state that the window handlers share.
/// </summary>
public class MainMenuGUI : MonoBehaviour
{
	[Header("Select User")]
	public UIComboBox userDropDownBox;
	public Button selectUser_AddBtn;
	public Button selectUser_PlayBtn;
	public Button selectUser_DeleteBtn;

	private int deleteUserComboBoxIndex;
	/// <summary>
	/// Index into GameVariables.allUsers.UserDataCollection, not into the drop-down.
	/// selectUser_DeleteBtnF writes it and callback_deleteUserAccount reads it once the user
	/// confirms the deletion.
	/// </summary>
	private int userToDelete_index = 0;

	[Header("Add User")]
	public Button addUser_AddBtn;
	public Button addUser_CancelBtn;
	public InputField addUser_NameInput;


	[Header("Main Menu")]
	public Text mm_userNameTxt;
	public Text mm_userSeasonPlayedTxt;
	public Text mm_userCurDivisionTxt;
	public Text mm_userCupWonTxt;

	public Button mm_changeUserBtn;
	public Button mm_nextSongBtn;
	public Button mm_playFrndlyBtn;
	public Button mm_playChampBtn;
	public Button mm_playCupBtn;
	public Button mm_playTkTrophyBtn;
	public Button mm_playPenaltyBtn;
	public Button mm_hofBtn;
	public Button mm_creditBtn;
	public Button mm_facebookOptnBtn;
	public Button mm_soundBtn;
	public Button mm_twitterBtn;
	public Button mm_closeBtn;

	[Header("Mini FB Options")]
	public Transform mm_miniFacebookWindow;
	public Transform mm_minifacebook_options;
	public Button mm_loginWithFbBtn;
	public Toggle mm_fb_shareStatus;
	public Toggle mm_fb_shareVictory;
	public Toggle mm_fb_shareMatch;
	public Sprite mm_soundOnImage;
	public Sprite mm_soundOffImage;

	[Header("User Team Selection")]
	public Text uts_countryName;
	public Text uts_genderText;
	public Text uts_homeAbroadText;
	public Button uts_nextCountryBtn;
	public Button uts_prevCountryBtn;
	public Button uts_homeAbroadNextBtn;
	public Button uts_homeAbroadPrevBtn;
	public Button uts_genderNextBtn;
	public Button uts_genderPrevBtn;
	public Button uts_backBtn;
	public Button uts_selectBtn;
	public GameObject uts_genderSelectionGo;
	public GameObject uts_homeAbroadSelectionGo;
	public Image uts_countryImage;

	[Header("Opponent Team Selection")]
	public Text ots_countryName;
	public Text ots_genderText;
	public Button ots_nextCountryBtn;
	public Button ots_prevCountryBtn;
	public Button ots_genderNextBtn;
	public Button ots_genderPrevBtn;
	public Button ots_backBtn;
	public Button ots_selectBtn;
	public GameObject ots_genderSelectionGo;
	public Image ots_countryImage;


	[Header("Championship")]
	public Button champ_nextBtn;
	public Button champ_backBtn;
	public Button champ_classementBtn;
	public GameObject champ_schedule;
	public GameObject champ_classement;
	public Text champ_classementTxt;
	public Text champ_classementBtnTxt;
	public Text champ_classementPointTxt;
	public Image champ_classementProgressBar;
	public Image champ_classemenrStatus;
	public Transform[] champ_gameDeatails;
	public Sprite champ_standby;
	public Sprite champ_relegation;
	public Sprite champ_playoff;
	public Sprite champ_promotion;
	public Sprite champ_champion;
	public Text champ_titleTxt;
	public GameObject champ_scaletxt_relegation;
	public GameObject champ_scaletxt_hold;
	public GameObject champ_scaletxt_playoff;
	public GameObject champ_scaletxt_promotion;
	public GameObject champ_scaletxt_champion;
	public GameObject champ_playoffMessage;

	[Header("Champ Result")]
	public Text champRes_message;
	public Text champRes_messageChamp;
	public GameObject champRes_cupImg;
	public Button champRes_continueBtn;

	[Header("Formation")]
	public Image form_formationImage;
	public Button form_nextBtn;
	public Button form_prevBtn;
	public Button form_playBtn;
	public Button form_backBtn;
	public Sprite form_2_2;
	public Sprite form_3_1;
	public Sprite form_1_3;

	[Header("MatchSummary")]
	public Text msum_countryNamesTxt;
	public Text msum_scoreBoardTxt;
	public Button msum_continueBtn;

	[Header("HofWindow")]
	public Button hof_backBtn;
	public Transform hof_container;
	public GameObject hof_userDataPrefab;
	/// <summary>
	/// Rows created by IEUpdateHallOfFameWindow. They are kept so the next rebuild can destroy them
	/// first. The array is null until the hall of fame is opened for the first time.
	/// </summary>
	private Transform[] hof_userDataObj;

	[Header("Cup")]
	public Transform[] cup_matchDetailsViewer;
	public Transform[] cup_pointTableElements;
	public Transform[] cup_semifinalMatchElement;
	public Button cup_classementBtn;
	public Button cup_nextBtn;
	public Button cup_backBtn;
	public Button cup_nextday;
	public Button cup_prevDay;
	public Text cup_scheduleDayTxt;
	public GameObject cup_pointTable;
	public GameObject cup_groupMatchSchedule;
	public GameObject cup_semifinalSchedule;
	public Text cup_titleTxt;
	public Text cup_classementBtnTxt;

	/// <summary>
	/// The group-stage day shown in the cup schedule. It cycles from 1 to 5 with the day buttons
	/// and is set to cup.curDay after a cup match or when a cup is resumed.
	/// </summary>
	private int dayToWatch = 1;

	[Header("Cup Result")]
	public Text cupResult_message_won;
	public Text cupResult_message_lost;
	public GameObject cupResult_cupImg;
	public Button cupResult_continueBtn;

	[Header("Gender Selection")]
	public Button gender_next;
	public Button gender_prev;
	public Button gender_continue;
	public Button gender_backBtn;
	public Text gender_txt;

	[Header("Credit")]
	public Button credit_backBtn;
	public Scrollbar credit_scroll;

	[Header("TK Trophy")]
	public Transform tkTrophy_matches18;
	public Transform tkTrophy_matches14;
	public Transform tkTrophy_matches12;
	public Transform tkTrophy_final;
	public Button tkTrophy_next;
	public Button tkTrophy_back;

	[Header("TK Trophy Result")]
	public Text tkTrophyRes_message_lost;
	public Text tkTrophyRes_message_won;
	public GameObject tkTrophyRes_img;
	public Button tkTrophyRes_continueBtn;

	[Header("Facebook Login")]
	public Button fbLogin_loginWithFbBtn;
	public Button fbLogin_loginWithoutFbBtn;

	/// <summary>
	/// Chooses which branch gender_continueF, uts_selectBtnF, ots_selectBtnF, form_playBtnF and
	/// form_backBtnF take.
	/// </summary>
	public enum GameMode
	{
		FriendlyGame,
		ChampionshipGame,
		WorldcupGame,
		TkTrophy,
		PenaltyShootout
	}

	public Transform selectUserWindow;
	public Transform addUserWindow;
	public Transform mainMenuWindow;
	public Transform userTmSelectionWindow;
	public Transform oppTmSelectionWindow;
	public Transform championshipWindow;
	public Transform formationSelectionWindow;
	public Transform matchSummaryWindow;
	public Transform championshipResultWindow;
	public Transform hofWindow;
	public Transform creditWindow;
	public Transform fhgCupScheduleWindow;
	public Transform fhgCupResultWindow;
	public Transform genderSelectionWindow;
	public Transform tkTrophyMatchTableWindow;
	public Transform tkTrophyResultWindow;
	public Transform facebookLoginWindow;

	/// <summary>
	/// Set by the main-menu play buttons and again by msum_continueBtnF from the type of the
	/// finished match.
	/// </summary>
	private GameMode gameMode;

	/// <summary>
	/// The last panel passed to ShowWindow. It is null at scene start, so the first HideWindow call
	/// returns without doing anything.
	/// </summary>
	private Transform currentWindow;
	/// <summary>
	/// Position in the team list for selectedUserGender. The wrap-around in the country buttons and
	/// the clamp in the gender toggle keep it inside that list.
	/// </summary>
	private int selectedUserTeamIndex;
	private int selectedComputerTeamIndex;
	/// <summary>
	/// Starts at the enum's default value and is flipped, not set, by gender_select and
	/// uts_genderChangeF.
	/// </summary>
	private Gender selectedUserGender;
	private Gender selectedComputerGender;
	private Match.MatchLocation selectedMatchLocation;
	private TeamFormation selectedFormation;
	/// <summary>
	/// These three flags tell OnFBInfoGetDone which login flow has just finished. Each flag is
	/// cleared when it is handled.
	/// </summary>
	private bool createForgottenProfile;
	private bool manualLoginActivity;
	private bool overrideProfile;

	/// <summary>
	/// Runs parallel to the drop-down entries. Profiles with a facebookID are left out of the
	/// drop-down, so a drop-down position and a collection index can differ. For example, users [A,
	/// B with Facebook, C] give entries A→0 and C→2.
	/// </summary>
	private List<ComboItemContainer> comboBoxItems = new List<ComboItemContainer>();
	public AnimationClip SideWindowIn;
	/// <summary>
	/// Flipped on every SwitchSideWindow call to choose between the "In" and "Out" animator
	/// triggers. It has to match the side panel's actual state.
	/// </summary>
	public bool isFbWindowShowing;

	void Start()
	{
		// WaitForSeconds in the hall-of-fame coroutine depends on timeScale, so normal speed is
		// restored here before any menu timing runs.
		Time.timeScale = 1;

		// With no loaded user collection, the splash scene is loaded asynchronously and Start
		// returns before any code below reads allUsers.
		if(GameVariables.allUsers == null)
		{
			Application.LoadLevelAsync(GameConstants.splashScene);
			return;
		}

		// Guarantees at least one profile, so the index-0 reads below are valid. The new default
		// profile is saved straight away.
		if(GameVariables.allUsers.UserDataCollection.Count < 1)
		{
			FHGUser defaultUser = new FHGUser("Default Player");
			GameVariables.allUsers.UserDataCollection.Add(defaultUser);
			GameVariables.allUsers.Save();
		}

		// Only profiles without a facebookID get a drop-down entry. comboBoxItems records each
		// entry's index in the collection.
		for(int i = 0; i<GameVariables.allUsers.UserDataCollection.Count; i++)
		{
			if(string.IsNullOrEmpty(GameVariables.allUsers.UserDataCollection[i].facebookID))
			{
				userDropDownBox.AddItem(GameVariables.allUsers.UserDataCollection[i].displayName);
				comboBoxItems.Add(new ComboItemContainer(GameVariables.allUsers.UserDataCollection[i], i));
			}
		}

		// The first profile is selected by display name, matched against the entry text.
		userDropDownBox.SetSelectedItem(GameVariables.allUsers.UserDataCollection[0].displayName);

		// currentUser lives in GameVariables and survives scene reloads, so it is only filled in
		// when nothing is selected yet.
		if(GameVariables.currentUser == null)
		{
			GameVariables.currentUser = GameVariables.allUsers.UserDataCollection[0];
		}



		// A null onlineMatch means the menu was entered normally, so Facebook initialisation
		// starts and OnFBInitDone decides the first window. Otherwise a match has just been played
		// and its summary is shown instead.
		if(GameVariables.onlineMatch == null)
		{
			FBManager.instance.OnInitializeDone += OnFBInitDone;
			FBManager.instance.OnBasicInfoGetDone += OnFBInfoGetDone;
			FBManager.instance.InitializeFacebook();
		}
		else
		{
			UpdateMatchSummaryWindow();
			SwitchToWindow(matchSummaryWindow);
		}

		// The sound button sprite mirrors StaticData.isSoundOn, the same way mm_soundBtnF updates
		// it after a toggle.
		if(StaticData.isSoundOn)
		{
			mm_soundBtn.GetComponent<Image>().sprite = mm_soundOnImage;
		}
		else
		{
			mm_soundBtn.GetComponent<Image>().sprite = mm_soundOffImage;
		}
	}

	void OnEnable()
	{
		// Every listener added here is removed with RemoveAllListeners in OnDisable, so disabling
		// and re-enabling the object leaves one listener per control.
		selectUser_PlayBtn.onClick.AddListener(() => {selectUser_PlayBtnF();});
		selectUser_AddBtn.onClick.AddListener(() => {selectUser_AddBtnF();});
		selectUser_DeleteBtn.onClick.AddListener(() => {selectUser_DeleteBtnF();});
		
		addUser_AddBtn.onClick.AddListener(() => {addUser_AddBtnF();});
		addUser_CancelBtn.onClick.AddListener(() => {addUser_CancelBtnF();});
		
		mm_changeUserBtn.onClick.AddListener(() => {mm_changeUserBtnF();});
		mm_playFrndlyBtn.onClick.AddListener(() => {mm_playFrndlyBtnF();});
		mm_playChampBtn.onClick.AddListener(() => {mm_playChampBtnF();});
		mm_playCupBtn.onClick.AddListener(() => {mm_playCupBtnF();});
		mm_hofBtn.onClick.AddListener(() => {mm_hofBtnF();});
		mm_creditBtn.onClick.AddListener(() => {mm_creditBtnF();});
		mm_playTkTrophyBtn.onClick.AddListener(() => {mm_playTkTrophyBtnF();});
		mm_facebookOptnBtn.onClick.AddListener(() => {mm_facebookOptnBtnF();});
		// The lambdas ignore the bool argument and read isOn directly. The number passed (1 match,
		// 2 status, 3 victory) selects which share flag mm_fb_shareMatchResultOptnChanged writes.
		mm_fb_shareMatch.onValueChanged.AddListener((bool a) => {mm_fb_shareMatchResultOptnChanged(mm_fb_shareMatch.isOn, 1);});
		mm_fb_shareStatus.onValueChanged.AddListener((bool a) => {mm_fb_shareMatchResultOptnChanged(mm_fb_shareStatus.isOn, 2);});
		mm_fb_shareVictory.onValueChanged.AddListener((bool a) => {mm_fb_shareMatchResultOptnChanged(mm_fb_shareVictory.isOn, 3);});
		mm_loginWithFbBtn.onClick.AddListener(() => {mm_loginWithFbBtnF();});
		mm_playPenaltyBtn.onClick.AddListener(() => {mm_playPenaltyBtnF();});

		// Opens an external page in the system browser.
		mm_twitterBtn.onClick.AddListener(() => {Application.OpenURL("https://twitter.com/ExampleGameAccount");});
		// Application.Quit has no effect inside the editor.
		mm_closeBtn.onClick.AddListener(() => {Application.Quit();});
		mm_soundBtn.onClick.AddListener(() => {mm_soundBtnF();});


		uts_backBtn.onClick.AddListener(() => {uts_backBtnF();});
		// Next and previous both call the same toggle, because only two genders are cycled.
		uts_genderNextBtn.onClick.AddListener(() => {uts_genderChangeF();});
		uts_genderPrevBtn.onClick.AddListener(() => {uts_genderChangeF();});
		uts_homeAbroadNextBtn.onClick.AddListener(() => {uts_homeAbroadChangeF();});
		uts_homeAbroadPrevBtn.onClick.AddListener(() => {uts_homeAbroadChangeF();});
		uts_nextCountryBtn.onClick.AddListener(() => {uts_nextCountryBtnF();});
		uts_prevCountryBtn.onClick.AddListener(() => {uts_prevCountryBtnF();});
		uts_selectBtn.onClick.AddListener(() => {uts_selectBtnF();});

		ots_backBtn.onClick.AddListener(() => {ots_backBtnF();});
		ots_genderNextBtn.onClick.AddListener(() => {ots_genderChangeF();});
		ots_genderPrevBtn.onClick.AddListener(() => {ots_genderChangeF();});
		ots_nextCountryBtn.onClick.AddListener(() => {ots_nextCountryBtnF();});
		ots_prevCountryBtn.onClick.AddListener(() => {ots_prevCountryBtnF();});
		ots_selectBtn.onClick.AddListener(() => {ots_selectBtnF();});

		form_backBtn.onClick.AddListener(() => {form_backBtnF();});
		form_nextBtn.onClick.AddListener(() => {form_nextBtnF();});
		form_prevBtn.onClick.AddListener(() => {form_prevBtnF();});
		form_playBtn.onClick.AddListener(() => {form_playBtnF();});

		msum_continueBtn.onClick.AddListener(() => {msum_continueBtnF();});

		gender_next.onClick.AddListener(() => {gender_select();});
		gender_prev.onClick.AddListener(() => {gender_select();});
		gender_continue.onClick.AddListener(() => {gender_continueF();});
		gender_backBtn.onClick.AddListener(() => {gender_backBtnF();});

		champ_nextBtn.onClick.AddListener(() => {champ_nextBtnF();});
		champ_backBtn.onClick.AddListener(() => {champ_backBtnF();});
		champ_classementBtn.onClick.AddListener(() => {champ_classementBtnF();});

		champRes_continueBtn.onClick.AddListener(() => {champRes_continueBtnF();});

		cup_classementBtn.onClick.AddListener(() => {cup_classementBtnF();});
		cup_backBtn.onClick.AddListener(() => {cup_backBtnF();});
		cup_nextBtn.onClick.AddListener(() => {cup_nextBtnF();});
		cup_nextday.onClick.AddListener(() => {cup_nextdayF();});
		cup_prevDay.onClick.AddListener(() => {cup_prevdayF();});


		cupResult_continueBtn.onClick.AddListener(() => {cupResult_continueBtnF();});

		hof_backBtn.onClick.AddListener(() => {hof_backBtnF();});

		credit_backBtn.onClick.AddListener(() => {credit_backBtnF();});

		tkTrophy_next.onClick.AddListener(() => {tkTrophy_nextF();});
		tkTrophy_back.onClick.AddListener(() => {tkTrophy_backF();});

		tkTrophyRes_continueBtn.onClick.AddListener(() => {tkTrophyRes_continueBtnF();});
		fbLogin_loginWithFbBtn.onClick.AddListener(() => {fbLogin_loginWithFbBtnF();});
		fbLogin_loginWithoutFbBtn.onClick.AddListener(() => {fbLogin_loginWithoutFbBtnF();});
	}

	void OnDisable()
	{
		// Mirrors OnEnable. Every control wired there is cleared here.
		selectUser_PlayBtn.onClick.RemoveAllListeners();
		selectUser_AddBtn.onClick.RemoveAllListeners();
		selectUser_DeleteBtn.onClick.RemoveAllListeners();
		
		addUser_AddBtn.onClick.RemoveAllListeners();
		addUser_CancelBtn.onClick.RemoveAllListeners();
		
		mm_changeUserBtn.onClick.RemoveAllListeners();
		mm_playChampBtn.onClick.RemoveAllListeners();
		mm_playFrndlyBtn.onClick.RemoveAllListeners();
		mm_playCupBtn.onClick.RemoveAllListeners();
		mm_hofBtn.onClick.RemoveAllListeners();
		mm_creditBtn.onClick.RemoveAllListeners();
		mm_playTkTrophyBtn.onClick.RemoveAllListeners();
		mm_facebookOptnBtn.onClick.RemoveAllListeners();
		mm_fb_shareMatch.onValueChanged.RemoveAllListeners();
		mm_fb_shareStatus.onValueChanged.RemoveAllListeners();
		mm_fb_shareVictory.onValueChanged.RemoveAllListeners();
		mm_loginWithFbBtn.onClick.RemoveAllListeners();
		mm_playPenaltyBtn.onClick.RemoveAllListeners();

		mm_closeBtn.onClick.RemoveAllListeners();
		mm_twitterBtn.onClick.RemoveAllListeners();
		mm_soundBtn.onClick.RemoveAllListeners();
		
		uts_backBtn.onClick.RemoveAllListeners();
		uts_genderNextBtn.onClick.RemoveAllListeners();
		uts_genderPrevBtn.onClick.RemoveAllListeners();
		uts_homeAbroadNextBtn.onClick.RemoveAllListeners();
		uts_homeAbroadPrevBtn.onClick.RemoveAllListeners();
		uts_nextCountryBtn.onClick.RemoveAllListeners();
		uts_prevCountryBtn.onClick.RemoveAllListeners();
		uts_selectBtn.onClick.RemoveAllListeners();

		ots_backBtn.onClick.RemoveAllListeners();
		ots_genderNextBtn.onClick.RemoveAllListeners();
		ots_genderPrevBtn.onClick.RemoveAllListeners();
		ots_nextCountryBtn.onClick.RemoveAllListeners();
		ots_prevCountryBtn.onClick.RemoveAllListeners();
		ots_selectBtn.onClick.RemoveAllListeners();

		form_backBtn.onClick.RemoveAllListeners();
		form_nextBtn.onClick.RemoveAllListeners();
		form_prevBtn.onClick.RemoveAllListeners();
		form_playBtn.onClick.RemoveAllListeners();
		
		msum_continueBtn.onClick.RemoveAllListeners();
		
		gender_next.onClick.RemoveAllListeners();
		gender_prev.onClick.RemoveAllListeners();
		gender_continue.onClick.RemoveAllListeners();
		gender_backBtn.onClick.RemoveAllListeners();

		champ_nextBtn.onClick.RemoveAllListeners();
		champ_backBtn.onClick.RemoveAllListeners();
		champ_classementBtn.onClick.RemoveAllListeners();

		champRes_continueBtn.onClick.RemoveAllListeners();

		cup_classementBtn.onClick.RemoveAllListeners();
		cup_backBtn.onClick.RemoveAllListeners();
		cup_nextBtn.onClick.RemoveAllListeners();
		cup_nextday.onClick.RemoveAllListeners();
		cup_nextBtn.onClick.RemoveAllListeners();
		cup_prevDay.onClick.RemoveAllListeners();


		cupResult_continueBtn.onClick.RemoveAllListeners();

		hof_backBtn.onClick.RemoveAllListeners();

		credit_backBtn.onClick.RemoveAllListeners();

		tkTrophy_next.onClick.RemoveAllListeners();
		tkTrophy_back.onClick.RemoveAllListeners();

		tkTrophyRes_continueBtn.onClick.RemoveAllListeners();

		fbLogin_loginWithFbBtn.onClick.RemoveAllListeners();
		fbLogin_loginWithoutFbBtn.onClick.RemoveAllListeners();
	}


#region selectUser window
	/// <summary>
	/// Maps the drop-down position to a collection index through comboBoxItems and stores it before
	/// asking for confirmation. The deletion itself happens in callback_deleteUserAccount.
	/// </summary>
	public void selectUser_DeleteBtnF()
	{
		int selectedIndex = userDropDownBox.GetSelectedItemIndex();
		userToDelete_index = comboBoxItems[selectedIndex].index;
		deleteUserComboBoxIndex = selectedIndex;
		string userName = GameVariables.allUsers.UserDataCollection[userToDelete_index].displayName;

		// The count covers the whole collection, Facebook profiles included, so the last remaining
		// profile of any kind cannot be removed.
		if(GameVariables.allUsers.UserDataCollection.Count == 1)
		{
			MessageBox.instance.Show("You can not delete this last user.",
			      "Delete User", MessageBox.Type.OkOnly, null);
			return;
		}
		
		// A Yes/No dialog; only the callback acts on the answer.
		MessageBox.instance.Show(String.Format("Do you want to delete the account \"{0}\"?", userName), "Delete User",
		          MessageBox.Type.YesNo,
		          new Action<MessageBox.MessageResult>(callback_deleteUserAccount));
	}
#endregion selectUser window



#region quickMatch
	public void QuickMatch()
	{
		// Builds a friendly match between female teams 1 and 2 and starts it with the current
		// location and formation selections, without passing through any selection window.
		GameVariables.onlineMatch = new Match(
			GameVariables.GetHockeyTeam(1, Gender.Female),
			GameVariables.GetHockeyTeam(2, Gender.Female),
			Match.MatchType.Friendly, Gender.Female, false
			);
		
		GameVariables.onlineMatch.matchLocation = selectedMatchLocation;
		GameVariables.onlineMatch.formation = selectedFormation;
		// Image resources are loaded on the match object before the game scene is loaded, the same
		// order form_playBtnF uses.
		GameVariables.onlineMatch.LoadImageResource();
		
		//start the game
		SceneLoader.LoadScene(GameConstants.gameScene);
	}
#endregion quickMatch






#region mainMenu window
	/// <summary>
	/// Reads the stored "Sound" preference (1 when the key is missing) and flips it between 1 and
	/// 0. For example, with no key stored the value becomes 0, StaticData.isSoundOn becomes false,
	/// music stops and the off sprite is shown.
	/// </summary>
	void mm_soundBtnF()
	{
		int soundID = PlayerPrefs.GetInt("Sound", 1);
		
		if(soundID == 1)
		{
			soundID = 0;
		}
		else
		{
			soundID = 1;
		}
		
		// The flag and the preference are updated together, so Start picks the correct sprite on
		// the next scene load.
		StaticData.isSoundOn = (soundID == 1) ? true : false;
		PlayerPrefs.SetInt("Sound", soundID);
		
		if(soundID == 0)
		{
			MusicPlayer.instance.StopMusic();
		}
		if(soundID == 1)
		{
			MusicPlayer.instance.PlayNextSong();
		}

		if(StaticData.isSoundOn)
		{
			mm_soundBtn.GetComponent<Image>().sprite = mm_soundOnImage;
		}
		else
		{
			mm_soundBtn.GetComponent<Image>().sprite = mm_soundOffImage;
		}
	}

	/// <summary>
	/// The 3D player models shown during gender selection are hidden before going back.
	/// </summary>
	void gender_backBtnF()
	{
		SwitchToWindow(mainMenuWindow);
		UIPlayerModelRotation.instance.TurnOffModels();
	}

	/// <summary>
	/// A penalty shootout starts from team index 0 on both sides and shows the gender and
	/// home/abroad options. The path then runs through uts_selectBtnF and ots_selectBtnF, which
	/// starts the match without formation selection.
	/// </summary>
	void mm_playPenaltyBtnF()
	{
		gameMode = GameMode.PenaltyShootout;
		selectedUserTeamIndex = 0;
		selectedComputerTeamIndex = 0;
		
		UpdateUserTmSelectionWindow(selectedUserTeamIndex);
		UpdateUserTmSelectionWindowOptions(true);
		SwitchToWindow(userTmSelectionWindow);
	}

	void mm_loginWithFbBtnF()
	{
		// Sets overrideProfile, so OnFBInfoGetDone attaches the Facebook name and id to the
		// current profile instead of creating or searching for one. Login is only requested once
		// the SDK reports it is initialised.
		overrideProfile = true;
		FBManager.instance.OnBasicInfoGetDone += OnFBInfoGetDone;
		if(FBManager.instance.isInit)
		{
			FBManager.instance.LoginFacebook();
		}
	}

	void mm_fb_shareMatchResultOptnChanged(bool isON, int optNo)
	{
		// Option 1 writes shareMatchStatus, option 2 writes shareStatus, and any other value
		// writes shareVictoryStatus. Every change saves the whole collection. Setting isOn from
		// UpdateMiniFacebookOptionWindow also reaches this method when the value actually changes.
		if(optNo == 1) //share match opt updated
		{
			GameVariables.currentUser.shareMatchStatus = isON;
		}
		else if(optNo == 2)
		{
			GameVariables.currentUser.shareStatus = isON;
		}
		else
		{
			GameVariables.currentUser.shareVictoryStatus = isON;
		}
		
		GameVariables.allUsers.Save();
	}

	void mm_facebookOptnBtnF()
	{
		// The panel animation is toggled first, then its content is refreshed to match the current
		// profile and login state.
		SwitchSideWindow(mm_miniFacebookWindow);
		UpdateMiniFacebookOptionWindow();
	}

	/// <summary>
	/// Skips Facebook and shows the local profile picker.
	/// </summary>
	void fbLogin_loginWithoutFbBtnF()
	{
		SwitchToWindow(selectUserWindow);
	}

	/// <summary>
	/// Sets manualLoginActivity, so OnFBInfoGetDone later finds or creates the profile for the
	/// signed-in account.
	/// </summary>
	void fbLogin_loginWithFbBtnF()
	{
		manualLoginActivity = true;
		FBManager.instance.LoginFacebook();
	}
#endregion mainMenu window





#region tkTrophy Match Table Window
	/// <summary>
	/// Back buttons that return to the main menu refresh its labels first, so they show any
	/// progress saved since the menu was last drawn.
	/// </summary>
	void tkTrophy_backF()
	{
		UpdateMainMenu();
		SwitchToWindow(mainMenuWindow);
	}
#endregion tkTrophy Match Schedule Window





#region tkTrophy Result window
	/// <summary>
	/// Same refresh as the other return paths; the trophy itself was already cleared in
	/// msum_continueBtnF.
	/// </summary>
	void tkTrophyRes_continueBtnF()
	{
		UpdateMainMenu();
		SwitchToWindow(mainMenuWindow);
	}
#endregion tkTrophy Result Window







#region tkTrophy window
	/// <summary>
	/// Unlike champ_nextBtnF, this keeps whatever formation and image were selected last.
	/// </summary>
	void tkTrophy_nextF()
	{
		SwitchToWindow(formationSelectionWindow);
	}

	/// <summary>
	/// A saved trophy prompts the user, and callback_tkTrophyContinue handles the answer. Otherwise
	/// the model preview is reset and gender_select flips the gender and shows its models before
	/// the gender window opens.
	/// </summary>
	void mm_playTkTrophyBtnF()
	{
		gameMode = GameMode.TkTrophy;
		if(GameVariables.currentUser.currentTkTrophy != null)
		{
			MessageBox.instance.Show("Do you want to continue previous game?", "TkTrophy",
			             MessageBox.Type.YesNo,
			             new Action<MessageBox.MessageResult>(callback_tkTrophyContinue));
		}
		else
		{
			UIPlayerModelRotation.instance.Reset();
			gender_select();
			SwitchToWindow(genderSelectionWindow);
		}
	}
#endregion tkTrophy window





#region credit window
	/// <summary>
	/// Returns from the credits to a refreshed main menu.
	/// </summary>
	void credit_backBtnF()
	{
		UpdateMainMenu();
		SwitchToWindow(mainMenuWindow);
	}
#endregion credit Window






#region hall of fame Window
	/// <summary>
	/// Returns from the hall of fame to a refreshed main menu.
	/// </summary>
	void hof_backBtnF()
	{
		UpdateMainMenu();
		SwitchToWindow(mainMenuWindow);
	}
#endregion hall of fame Window






#region cupResult window
	/// <summary>
	/// Returns from the cup result to a refreshed main menu; the cup was already cleared in
	/// msum_continueBtnF.
	/// </summary>
	void cupResult_continueBtnF()
	{
		UpdateMainMenu();
		SwitchToWindow(mainMenuWindow);
	}
#endregion cupResult window




#region cup window
	void cup_prevdayF()
	{
		// Wraps below day 1 to day 5. For example, pressing previous on day 1 shows day 5.
		dayToWatch--;
		if(dayToWatch < 1)
		{
			dayToWatch = 5;
		}
		UpdateCupScheduleWindow(dayToWatch);
	}

	void cup_nextdayF()
	{
		// Wraps above day 5 back to day 1.
		dayToWatch++;
		if(dayToWatch > 5)
		{
			dayToWatch = 1;
		}
		UpdateCupScheduleWindow(dayToWatch);
	}

	/// <summary>
	/// The formation window opens with the last formation chosen.
	/// </summary>
	void cup_nextBtnF()
	{
		SwitchToWindow(formationSelectionWindow);
	}

	/// <summary>
	/// Leaves the cup in place on the profile, so the next cup button press offers to continue it.
	/// </summary>
	void cup_backBtnF()
	{
		UpdateMainMenu();
		SwitchToWindow(mainMenuWindow);
	}

	void cup_classementBtnF()
	{
		// Both views are flipped, which relies on exactly one of them being active. The button
		// label then names the view a further press would show.
		cup_groupMatchSchedule.SetActive(!cup_groupMatchSchedule.activeSelf);
		cup_pointTable.SetActive(!cup_pointTable.activeSelf);
		
		if(cup_pointTable.activeSelf)
		{
			cup_classementBtnTxt.text = "Fixture";
		}
		else
		{
			cup_classementBtnTxt.text = "Classement";
		}
	}

	/// <summary>
	/// Same flow as the trophy button: continue an existing cup via callback_cupContinue, or start
	/// a new one through gender selection.
	/// </summary>
	void mm_playCupBtnF()
	{
		gameMode = GameMode.WorldcupGame;
		if(GameVariables.currentUser.cup != null)
		{
			MessageBox.instance.Show("Do you want to continue previous CUP?", "FHG Cup",
			             MessageBox.Type.YesNo,
			             new Action<MessageBox.MessageResult>(callback_cupContinue));
		}
		else
		{
			UIPlayerModelRotation.instance.Reset();
			gender_select();
			
			SwitchToWindow(genderSelectionWindow);
		}
	}
#endregion cup window





#region champResult window
	void champ_classementBtnF()
	{
		// The current view is read back from the label text. "Classement" means the schedule is
		// showing and the standings are about to be shown.
		if(champ_classementBtnTxt.text == "Classement")
		{
			champ_classementBtnTxt.text = "Game Schedule";
			champ_classement.SetActive(true);
			champ_schedule.SetActive(false);
		}
		else
		{
			champ_classementBtnTxt.text = "Classement";
			champ_classement.SetActive(false);
			champ_schedule.SetActive(true);
		}
	}

	/// <summary>
	/// Refreshes the main menu labels and returns to it.
	/// </summary>
	void champRes_continueBtnF()
	{
		//update scene
		UpdateMainMenu();
		SwitchToWindow(mainMenuWindow);
	}
#endregion champResult window






#region championship window
	/// <summary>
	/// The championship stays on the profile, so the championship button later resumes it directly.
	/// </summary>
	void champ_backBtnF()
	{
		UpdateMainMenu();
		SwitchToWindow(mainMenuWindow);
	}

	void champ_nextBtnF()
	{
		// The formation is reset to 2-2 and its sprite is set with it, so the image and the value
		// stay in step.
		selectedFormation = TeamFormation.F22;
		form_formationImage.sprite = form_2_2;
		SwitchToWindow(formationSelectionWindow);
	}

	void mm_playChampBtnF()
	{
		gameMode = GameMode.ChampionshipGame;
		// An existing championship is resumed without a prompt, unlike cup and trophy. Only a new
		// championship passes through gender selection and can post the share-code-1 message.
		if(GameVariables.currentUser.currentChampionship != null)
		{
			UpdateChampionshipScheduleWindow();
			SwitchToWindow(championshipWindow);
		}
		else
		{
			UIPlayerModelRotation.instance.Reset();
			gender_select();

			SwitchToWindow(genderSelectionWindow);

			if(GameVariables.currentUser.shareStatus)
			{
				FacebookShare(1);
			}
		}
	}
#endregion championship window






#region GenderSelectionWindow
	void gender_continueF()
	{
		UIPlayerModelRotation.instance.TurnOffModels();

		// All three tournament modes reset the user team to index 0 and hide the gender and
		// home/abroad options. The location and opponent gender chosen earlier for a friendly stay
		// in effect. Friendly and penalty modes never reach this window.
		if(gameMode == GameMode.ChampionshipGame)
		{
			selectedUserTeamIndex = 0;
			UpdateUserTmSelectionWindowOptions(false);
			UpdateUserTmSelectionWindow(selectedUserTeamIndex);
			SwitchToWindow(userTmSelectionWindow);
		}
		else if(gameMode == GameMode.WorldcupGame)
		{
			selectedUserTeamIndex = 0;
			UpdateUserTmSelectionWindow(selectedUserTeamIndex);
			UpdateUserTmSelectionWindowOptions(false);
			SwitchToWindow(userTmSelectionWindow);
		}
		else if(gameMode == GameMode.TkTrophy)
		{
			selectedUserTeamIndex = 0;
			UpdateUserTmSelectionWindow(selectedUserTeamIndex);
			UpdateUserTmSelectionWindowOptions(false);
			SwitchToWindow(userTmSelectionWindow);
		}
	}

	void gender_select()
	{
		// Flips rather than sets the gender. Each entry into the gender window also calls this, so
		// every visit starts on the opposite gender of the last one. Starting from Male, the call
		// shows the Female models.
		if(selectedUserGender == Gender.Male)
		{
			selectedUserGender = Gender.Female;
		}
		else
		{
			selectedUserGender = Gender.Male;
		}

		 UIPlayerModelRotation.instance.TurnOnModels(selectedUserGender);
	}
#endregion GenderSelectionWindow






#region msum window
	/// <summary>
	/// Turns the finished onlineMatch into a result, adds it to the profile's lifetime goal totals,
	/// then branches on the match type. Each branch updates that mode's progress, picks the next
	/// window and may post to Facebook. A single save at the end writes every change, including
	/// tournaments cleared to null.
	/// </summary>
	void msum_continueBtnF()
	{
		//update match results
		if(GameVariables.onlineMatch.userTeamScore > GameVariables.onlineMatch.computerTeamScore)
		{
			// A higher user score is Won, a lower one is Lost, and equal scores are Draw. For
			// example, 3-1 gives Won and 2-2 gives Draw.
			GameVariables.onlineMatch.matchResult = Match.ResultType.Won;
		}
		else if(GameVariables.onlineMatch.userTeamScore < GameVariables.onlineMatch.computerTeamScore)
		{
			GameVariables.onlineMatch.matchResult = Match.ResultType.Lost;
		}
		else
		{
			GameVariables.onlineMatch.matchResult = Match.ResultType.Draw;
		}

		//update users goal records
		GameVariables.currentUser.HOF_GoalFor += GameVariables.onlineMatch.userTeamScore;
		// Goal totals grow for every match type, penalty shootouts included.
		GameVariables.currentUser.HOF_GoalAgainst += GameVariables.onlineMatch.computerTeamScore;

		if(GameVariables.onlineMatch.matchType == Match.MatchType.Friendly)
		{
			gameMode = GameMode.FriendlyGame;
			UpdateMainMenu();
			SwitchToWindow(mainMenuWindow);

			//facebook activity update
			if(GameVariables.currentUser.shareMatchStatus)
			{
				FacebookShare(0);
			}
			//end
		}
		else if(GameVariables.onlineMatch.matchType == Match.MatchType.PenaltyShootout)
		{
			// Penalty shootouts only update the goal totals and return to the menu, with no
			// sharing.
			gameMode = GameMode.PenaltyShootout;
			UpdateMainMenu();
			SwitchToWindow(mainMenuWindow);
		}
		else if(GameVariables.onlineMatch.matchType == Match.MatchType.Championship)
		{
			// GetStatus is checked after the match was played. Ended shows the season result,
			// anything else returns to the schedule.
			Championship.ChampionshipStatus stat = GameVariables.currentUser.currentChampionship.GetStatus();
			// gameMode becomes FriendlyGame here, and stays so until a menu button or the next
			// summary sets it again.
			if(stat == Championship.ChampionshipStatus.Ended)
			{
				gameMode = GameMode.FriendlyGame;
				UpdateChampionshipResultWindow(GameVariables.currentUser.currentChampionship.GetResult(),
					GameVariables.currentUser.currentChampionship.HasRelegationOccured());
				//update user season count
				SwitchToWindow(championshipResultWindow);

				// A finished season counts towards HOF_SeasonPlayed whatever its result. A victory
				// post needs both the share flag and a Champion result.
				GameVariables.currentUser.HOF_SeasonPlayed++;
				if(GameVariables.currentUser.shareVictoryStatus &&
				   GameVariables.currentUser.currentChampionship.champResult == Championship.ResultType.Champion)
				{
					FacebookShare(2);
				}

				// The championship is cleared after its result has been shown and shared, so the
				// next championship press starts a new season.
				GameVariables.currentUser.currentChampionship = null;
			}
			else//ChampionshipState.Active
			{
				gameMode = GameMode.ChampionshipGame;
				UpdateChampionshipScheduleWindow();
				SwitchToWindow(championshipWindow);

				//facebook activity update
				if(GameVariables.currentUser.shareMatchStatus)
				{
					FacebookShare(0);
				}
				//end
			}
		}
		else if(GameVariables.onlineMatch.matchType == Match.MatchType.Cup)
		{
			// The cup receives the played match before its cupResult is read, so the check below
			// sees the updated tournament.
			gameMode = GameMode.WorldcupGame;

			//copy stored match to current cup
			GameVariables.currentUser.cup.SaveMatchScore(GameVariables.onlineMatch);


			// While the cup is still Playing, the schedule opens on the cup's current day and
			// dayToWatch follows it, so the day buttons step from there.
			if(GameVariables.currentUser.cup.cupResult == FHGCup.CupResult.Playing)
			{
				UpdateCupScheduleWindow(GameVariables.currentUser.cup.curDay);
				dayToWatch = GameVariables.currentUser.cup.curDay;
				SwitchToWindow(fhgCupScheduleWindow);

				//facebook activity update
				if(GameVariables.currentUser.shareMatchStatus)
				{
					FacebookShare(0);
				}
				//end
			}
			else
			{
				// A Won or Lost cup shows its result. A win adds one to HOF_CupWon before the cup
				// is cleared.
				UpdateCupResultWindow(GameVariables.currentUser.cup.cupResult);
				SwitchToWindow(fhgCupResultWindow);

				if(GameVariables.currentUser.cup.cupResult == FHGCup.CupResult.Won)
				{
					GameVariables.currentUser.HOF_CupWon += 1;

					//facebook activity update
					if(GameVariables.currentUser.shareVictoryStatus)
					{
						FacebookShare(2);
					}
					//end
				}

				// Clearing the cup makes the next cup press start fresh instead of prompting to
				// continue.
				GameVariables.currentUser.cup = null;
			}
		}
		else if(GameVariables.onlineMatch.matchType == Match.MatchType.TkTrophy)
		{
			gameMode = GameMode.TkTrophy;
			//recalculate tournament
			GameVariables.currentUser.currentTkTrophy.Eavluate();

			// Eavluate runs first, so GetStatus and GetResult reflect the match just played.
			if(GameVariables.currentUser.currentTkTrophy.GetStatus() == TkTrophy.TkTrophyStatus.ended)
			{
				UpdateTkTrophyResultWindow(GameVariables.currentUser.currentTkTrophy.GetResult());
				SwitchToWindow(tkTrophyResultWindow);

				// A trophy win also increments HOF_CupWon, the same counter used for cups.
				if(GameVariables.currentUser.currentTkTrophy.GetResult() == TkTrophy.Result.Won)
				{
					GameVariables.currentUser.HOF_CupWon += 1;

					//facebook activity update
					if(GameVariables.currentUser.shareVictoryStatus)
					{
						FacebookShare(2);
					}
					//end
				}

				GameVariables.currentUser.currentTkTrophy = null;
			}
			else
			{
				// A trophy still in progress returns to the bracket table.
				UpdateTkTrophyWindow();
				SwitchToWindow(tkTrophyMatchTableWindow);

				//facebook activity update
				if(GameVariables.currentUser.shareMatchStatus)
				{
					FacebookShare(0);
				}
				//end
			}
		}
		// The only save in this method, reached after every branch.
		GameVariables.allUsers.Save();
		Debug.Log("User data saved");
	}
#endregion msum window






#region formation window
	void form_playBtnF()
	{
		// Friendly matches are built from the two selected team indices and genders. The user's
		// gender is passed as the match gender.
		if(gameMode == GameMode.FriendlyGame)
		{
			Team userTeam = GameVariables.GetHockeyTeam(selectedUserTeamIndex, selectedUserGender);
			Team computerTeam = GameVariables.GetHockeyTeam(selectedComputerTeamIndex, selectedComputerGender);

			GameVariables.onlineMatch = new Match(userTeam, computerTeam, Match.MatchType.Friendly, selectedUserGender, true);

			//select stadium
			int ran = UnityEngine.Random.Range(0, 3);
			// The integer overload of Random.Range excludes its maximum, so the value is 0, 1 or
			// 2, used directly as a StadiumType.
			GameVariables.selectedStadium = (StadiumType)ran;
		}
		else if(gameMode == GameMode.ChampionshipGame)
		{
			// Championship matches come from the tournament object instead of the selection
			// windows, and the stadium is random as for friendlies.
			GameVariables.onlineMatch = GameVariables.currentUser.currentChampionship.GetNextMatch();

			//select stadium
			GameVariables.selectedStadium = (StadiumType)UnityEngine.Random.Range(0, 3);
		}
		else if(gameMode == GameMode.WorldcupGame)
		{
			GameVariables.onlineMatch = GameVariables.currentUser.cup.GetNextMatch();
			// Cup semifinal and final matches use the Large stadium; group matches get a random
			// one.
			if(GameVariables.currentUser.cup.cupStatus == FHGCup.CupStatus.FinalMatch ||
			   GameVariables.currentUser.cup.cupStatus == FHGCup.CupStatus.SemifinalMatch)
			{
				GameVariables.selectedStadium = StadiumType.Large;
			}
			else
			{
				GameVariables.selectedStadium = (StadiumType)UnityEngine.Random.Range(0, 3);
			}
		}
		else if(gameMode == GameMode.TkTrophy)
		{
			// Every TK Trophy match uses the Large stadium.
			GameVariables.onlineMatch = GameVariables.currentUser.currentTkTrophy.GetNextMatch();
			GameVariables.selectedStadium = StadiumType.Large;
		}
		else if(gameMode == GameMode.PenaltyShootout)
		{
			Debug.LogError("Unhandeled situation occured");
		}

		// Location and formation from the selection windows are applied to every mode's match,
		// including matches taken from a tournament.
		GameVariables.onlineMatch.matchLocation = selectedMatchLocation;
		GameVariables.onlineMatch.formation = selectedFormation;
		GameVariables.onlineMatch.LoadImageResource();

		//start the game
		SceneLoader.LoadScene(GameConstants.gameScene);
	}

	void form_prevBtnF()
	{
		// Previous cycles F22 → F13 → F31 → F22, with the sprite changed alongside the value.
		switch(selectedFormation)
		{
		case TeamFormation.F13:
			selectedFormation = TeamFormation.F31;
			form_formationImage.sprite = form_3_1;
			break;
		case TeamFormation.F22:
			selectedFormation = TeamFormation.F13;
			form_formationImage.sprite = form_1_3;
			break;
		case TeamFormation.F31:
			selectedFormation = TeamFormation.F22;
			form_formationImage.sprite = form_2_2;
			break;
		}
	}

	void form_nextBtnF()
	{
		// Next cycles F13 → F22 → F31 → F13, the reverse of form_prevBtnF.
		switch(selectedFormation)
		{
		case TeamFormation.F13:
			selectedFormation = TeamFormation.F22;
			form_formationImage.sprite = form_2_2;
			break;
		case TeamFormation.F22:
			selectedFormation = TeamFormation.F31;
			form_formationImage.sprite = form_3_1;
			break;
		case TeamFormation.F31:
			selectedFormation = TeamFormation.F13;
			form_formationImage.sprite = form_1_3;
			break;
		}
	}

	void form_backBtnF()
	{
		// Back returns to the window that led here. Friendly goes to opponent selection,
		// championship to its refreshed schedule, cup to its schedule reset to day 1, and TK
		// Trophy to the bracket without redrawing it.
		if(gameMode == GameMode.FriendlyGame)
		{
			UpdateComputerTmSelectionWindow(selectedComputerTeamIndex);
			SwitchToWindow(oppTmSelectionWindow);
		}
		else if(gameMode == GameMode.ChampionshipGame)
		{
			UpdateChampionshipScheduleWindow();
			SwitchToWindow(championshipWindow);
		}
		else if(gameMode == GameMode.WorldcupGame)
		{
			UpdateCupScheduleWindow();
			SwitchToWindow(fhgCupScheduleWindow);
		}
		else if(gameMode == GameMode.TkTrophy)
		{
			SwitchToWindow(tkTrophyMatchTableWindow);
		}
	}
#endregion formation Window






#region opponent selection window
	void ots_selectBtnF()
	{
		UIPlayerModelRotation.instance.TurnOffModels();

		// A penalty shootout builds its match here and loads the game scene directly. No formation
		// is assigned to this match.
		if(gameMode == GameMode.PenaltyShootout)
		{
			Team userTeam = GameVariables.GetHockeyTeam(selectedUserTeamIndex, selectedUserGender);
			Team computerTeam = GameVariables.GetHockeyTeam(selectedComputerTeamIndex, selectedComputerGender);
			
			GameVariables.onlineMatch = new Match(userTeam, computerTeam, Match.MatchType.PenaltyShootout, selectedUserGender, false);
			
			//select stadium
			int ran = UnityEngine.Random.Range(0, 3);
			GameVariables.selectedStadium = (StadiumType)ran;
			
			
			GameVariables.onlineMatch.matchLocation = selectedMatchLocation;
			GameVariables.onlineMatch.LoadImageResource();
			
			//start the game
			SceneLoader.LoadScene(GameConstants.gameScene);
		}

		// For friendly games this leads on to formation selection.
		SwitchToWindow(formationSelectionWindow);
	}

	void ots_prevCountryBtnF()
	{
		selectedComputerTeamIndex--;
		// Wraps below 0 to the last team of the opponent's gender. For example, with 8 teams,
		// index 0 goes to 7.
		if(selectedComputerTeamIndex < 0)
		{
			selectedComputerTeamIndex = GameVariables.GetHockeyTeamLength(selectedComputerGender) - 1;
		}
		UpdateComputerTmSelectionWindow(selectedComputerTeamIndex);
	}

	void ots_nextCountryBtnF()
	{
		selectedComputerTeamIndex++;
		// Wraps past the last team of the opponent's gender back to 0.
		if(selectedComputerTeamIndex > GameVariables.GetHockeyTeamLength(selectedComputerGender) - 1)
		{
			selectedComputerTeamIndex = 0;
		}
		UpdateComputerTmSelectionWindow(selectedComputerTeamIndex);
	}

	void ots_genderChangeF()
	{
		if(selectedComputerGender == Gender.Male)
		{
			selectedComputerGender = Gender.Female;
		}
		else
		{
			selectedComputerGender = Gender.Male;
		}
		
		// Switching gender can shorten the team list, so the index is clamped into it. For
		// example, index 9 with 8 teams becomes 7.
		selectedComputerTeamIndex = Mathf.Clamp(selectedComputerTeamIndex, 0,
		                                        GameVariables.GetHockeyTeamLength(selectedComputerGender) - 1);
		UpdateComputerTmSelectionWindow(selectedComputerTeamIndex);
		ots_genderText.text = (selectedComputerGender == Gender.Male)? "Men": "Women";
	}

	/// <summary>
	/// Redraws the user team's kit on the model before returning, because the opponent window
	/// changed the model.
	/// </summary>
	void ots_backBtnF()
	{
		UIPlayerModelRotation.instance.TurnOffModels();
		UpdateUserTmSelectionWindow(selectedUserTeamIndex);
		SwitchToWindow(userTmSelectionWindow);
	}

	void uts_selectBtnF()
	{
		UIPlayerModelRotation.instance.TurnOffModels();

		// Friendly and penalty modes move on to opponent selection, starting at index 0. The
		// tournament modes each create a new tournament on the profile for the chosen team,
		// replacing any earlier one. It is written to disk at the next allUsers.Save.
		if(gameMode == GameMode.FriendlyGame)
		{
			selectedComputerTeamIndex = 0;
			UpdateComputerTmSelectionWindow(selectedComputerTeamIndex);
			SwitchToWindow(oppTmSelectionWindow);
		}
		else if(gameMode == GameMode.ChampionshipGame)
		{
			//create "new championship" into current user
			GameVariables.currentUser.currentChampionship =
				new Championship(GameVariables.GetHockeyTeam(selectedUserTeamIndex, selectedUserGender),
				        GameVariables.currentUser.currentLeague, selectedUserGender);

			// The new championship is created in the profile's currentLeague.
			UpdateChampionshipScheduleWindow();
			SwitchToWindow(championshipWindow);
		}
		else if(gameMode == GameMode.WorldcupGame)
		{
			// The cup schedule is drawn with the default day, which resets it to the group view on
			// day 1.
			GameVariables.currentUser.cup = new FHGCup(
				GameVariables.GetHockeyTeam(selectedUserTeamIndex, selectedUserGender), selectedUserGender);
			UpdateCupScheduleWindow();
			SwitchToWindow(fhgCupScheduleWindow);
		}
		else if(gameMode == GameMode.TkTrophy)
		{
			// A new trophy replaces any saved one, then the bracket is drawn from it.
			GameVariables.currentUser.currentTkTrophy =
				new TkTrophy(GameVariables.GetHockeyTeam(selectedUserTeamIndex, selectedUserGender), selectedUserGender);

			UpdateTkTrophyWindow();
			SwitchToWindow(tkTrophyMatchTableWindow);
		}
		else if(gameMode == GameMode.PenaltyShootout)
		{
			selectedComputerTeamIndex = 0;
			UpdateComputerTmSelectionWindow(selectedComputerTeamIndex);
			SwitchToWindow(oppTmSelectionWindow);
		}
	}
#endregion opponent selection window






#region user team selection window
	void uts_prevCountryBtnF()
	{
		selectedUserTeamIndex--;
		if(selectedUserTeamIndex < 0)
		{
			// Wraps below 0 to the last team of the user's gender.
			selectedUserTeamIndex = GameVariables.GetHockeyTeamLength(selectedUserGender) - 1;
		}
		UpdateUserTmSelectionWindow(selectedUserTeamIndex);
	}
	
	void uts_nextCountryBtnF()
	{
		selectedUserTeamIndex++;
		if(selectedUserTeamIndex > GameVariables.GetHockeyTeamLength(selectedUserGender) - 1)
		{
			// Wraps past the last team back to 0.
			selectedUserTeamIndex = 0;
		}
		UpdateUserTmSelectionWindow(selectedUserTeamIndex);
	}
	
	void uts_homeAbroadChangeF()
	{
		// Home and Abroad alternate. The label shows the enum name, and the preview is redrawn
		// because the kit depends on the location.
		if(selectedMatchLocation == Match.MatchLocation.Home)
		{
			selectedMatchLocation = Match.MatchLocation.Abroad;
		}
		else
		{
			selectedMatchLocation = Match.MatchLocation.Home;
		}
		uts_homeAbroadText.text = selectedMatchLocation.ToString();
		UpdateUserTmSelectionWindow(selectedUserTeamIndex);
	}
	
	void uts_genderChangeF()
	{
		if(selectedUserGender == Gender.Male)
		{
			selectedUserGender = Gender.Female;
		}
		else
		{
			selectedUserGender = Gender.Male;
		}
		
		// As with the opponent, the index is clamped into the new gender's team list before the
		// preview is redrawn.
		selectedUserTeamIndex = Mathf.Clamp(selectedUserTeamIndex, 0,
		                                    GameVariables.GetHockeyTeamLength(selectedUserGender) - 1);
		UpdateUserTmSelectionWindow(selectedUserTeamIndex);
		uts_genderText.text = (selectedUserGender == Gender.Male)? "Men": "Women";
	}
	
	void uts_backBtnF()
	{
		// Turns off the preview models and returns to a refreshed main menu.
		UIPlayerModelRotation.instance.TurnOffModels();
		UpdateMainMenu();
		SwitchToWindow(mainMenuWindow);
	}
#endregion user team selection window






#region mainMenu window
	void mm_creditBtnF()
	{
		SwitchToWindow(creditWindow);
		// The scrollbar is reset to 1 each time the credits open.
		credit_scroll.value = 1;
	}

	void mm_hofBtnF()
	{
		// The hall of fame rows are rebuilt by a coroutine that finishes after the window has
		// started showing.
		UpdateHallOfFameWindow();
		SwitchToWindow(hofWindow);
	}

	void mm_playFrndlyBtnF()
	{
		gameMode = GameMode.FriendlyGame;
		// Unlike penalties, a friendly keeps the team index from the previous visit.
		UpdateUserTmSelectionWindow(selectedUserTeamIndex);
		UpdateUserTmSelectionWindowOptions(true);
		SwitchToWindow(userTmSelectionWindow);
	}
	
	void mm_changeUserBtnF()
	{
		SwitchToWindow(facebookLoginWindow);
		// Changing user always returns to the login choice, and any Facebook session is ended
		// first.
		if(FB.IsLoggedIn)
		{
			FB.Logout();
		}
	}
#endregion mainMenu window






#region selectUser window
	void selectUser_PlayBtnF()
	{
		int selectedIndex = userDropDownBox.GetSelectedItemIndex();
		// The drop-down position is mapped through comboBoxItems, because Facebook profiles are
		// missing from the drop-down.
		GameVariables.currentUser = GameVariables.allUsers.UserDataCollection[comboBoxItems[selectedIndex].index];


		UpdateMainMenu();
		SwitchToWindow(mainMenuWindow);
	}
	
	void selectUser_AddBtnF()
	{
		SwitchToWindow(addUserWindow);
	}
#endregion selectUser window






#region addUser window
	void addUser_AddBtnF()
	{
		// An empty name does nothing and the add window stays open.
		if(!string.IsNullOrEmpty(addUser_NameInput.text))
		{
			FHGUser tNewUser = new FHGUser(addUser_NameInput.text);
			GameVariables.allUsers.UserDataCollection.Add(tNewUser);
			GameVariables.allUsers.Save();

			selectUserWindow.transform.localScale = new Vector3(1f, 1f, 1f);
			userDropDownBox.AddItem(addUser_NameInput.text);
			userDropDownBox.SetSelectedItem(addUser_NameInput.text);
			// The new user was appended, so its collection index is Count - 1. The drop-down
			// selects it, and it becomes currentUser at once.
			comboBoxItems.Add(new ComboItemContainer(tNewUser, GameVariables.allUsers.UserDataCollection.Count - 1));
			GameVariables.currentUser = tNewUser;
			SwitchToWindow(selectUserWindow);
		}
	}
	void addUser_CancelBtnF()
	{
		SwitchToWindow(selectUserWindow);
	}
#endregion addUser window

#region callbacks
	void callback_deleteUserAccount(MessageBox.MessageResult r)
	{
		// A No answer leaves everything unchanged.
		if(r == MessageBox.MessageResult.No)
		{
			return;
		}

		string userName = GameVariables.allUsers.UserDataCollection[userToDelete_index].displayName;
		// Removing at the stored index shifts every later profile down by one.
		GameVariables.allUsers.UserDataCollection.RemoveAt(userToDelete_index);
		GameVariables.allUsers.Save();
		
		userDropDownBox.RemoveItem(userName);
		userDropDownBox.SetSelectedItem(userName);
		// The mapping is rebuilt from scratch because indices after the removed profile shifted.
		// For example, removing index 1 from [A, B, C] moves C from 2 to 1.
		comboBoxItems.Clear();
		for(int i = 0; i<GameVariables.allUsers.UserDataCollection.Count; i++)
		{
			if(string.IsNullOrEmpty(GameVariables.allUsers.UserDataCollection[i].facebookID))
			{
				comboBoxItems.Add(new ComboItemContainer(GameVariables.allUsers.UserDataCollection[i], i));
			}
		}
		// After a deletion the drop-down selects the first profile in the collection.
		userDropDownBox.SetSelectedItem(GameVariables.allUsers.UserDataCollection[0].displayName);
	}

	void callback_tkTrophyContinue(MessageBox.MessageResult r)
	{
		// No starts a new tournament through gender selection. The saved one stays on the profile
		// until uts_selectBtnF replaces it. Yes redraws the bracket and opens it.
		if(r == MessageBox.MessageResult.No)
		{
			UIPlayerModelRotation.instance.Reset();
			gender_select();
			SwitchToWindow(genderSelectionWindow);
		}
		else
		{
			UpdateTkTrophyWindow();
			SwitchToWindow(tkTrophyMatchTableWindow);
		}
	}

	void callback_cupContinue(MessageBox.MessageResult r)
	{
		if(r == MessageBox.MessageResult.No)
		{
			UIPlayerModelRotation.instance.Reset();
			gender_select();
			SwitchToWindow(genderSelectionWindow);
		}
		else
		{
			// Continuing a cup opens its current day and keeps dayToWatch in step for the day
			// buttons.
			UpdateCupScheduleWindow(GameVariables.currentUser.cup.curDay);
			dayToWatch = GameVariables.currentUser.cup.curDay;
			SwitchToWindow(fhgCupScheduleWindow);
		}
	}
#endregion callbacks

#region FBActions
	void OnFBInitDone()
	{
		// With an active Facebook session, the first profile whose facebookID matches FB.UserId
		// becomes current and the main menu opens. With no match, createForgottenProfile is set,
		// so OnFBInfoGetDone creates a profile once the basic info arrives. Without a session, the
		// login choice is shown.
		if(FB.IsLoggedIn)
		{
			foreach(FHGUser u in GameVariables.allUsers.UserDataCollection)
			{
				if(u.facebookID == FB.UserId)
				{
					GameVariables.currentUser = u;

					UpdateMainMenu();
					SwitchToWindow(mainMenuWindow);

					return;
				}
			}

			//this means the user profile is forgotten by user
			//create new fb profile
			createForgottenProfile = true;
		}
		else
		{
			SwitchToWindow(facebookLoginWindow);
		}
	}

	void OnFBInfoGetDone()
	{
		// The flags are checked in a fixed order: attach to current profile, recreate a missing
		// profile, then a manual login. Only the first flag that is set is handled.
		if(overrideProfile)
		{
			overrideProfile = false;
			GameVariables.currentUser.displayName = FBManager.myName;
			GameVariables.currentUser.facebookID = FB.UserId;
			GameVariables.currentUser.isLoggedInWithFB = true;
			
			GameVariables.allUsers.Save();
			
			UpdateMainMenu();
			UpdateMiniFacebookOptionWindow();
		}
		else if(createForgottenProfile)
		{
			// Creates and saves a new profile from the Facebook name and id, then makes it
			// current.
			createForgottenProfile = false;
			
			FHGUser createdUser = new FHGUser(FBManager.myName);
			createdUser.facebookID = FB.UserId;
			createdUser.isLoggedInWithFB = true;
			GameVariables.allUsers.UserDataCollection.Add(createdUser);
			
			GameVariables.allUsers.Save();
			
			GameVariables.currentUser = createdUser;
			UpdateMainMenu();
			SwitchToWindow(mainMenuWindow);
		}
		else if(manualLoginActivity)
		{
			manualLoginActivity = false;
			
			// A manual login reuses the first profile whose facebookID matches the session's user
			// id. Otherwise it creates one as in the branch above.
			foreach(FHGUser u in GameVariables.allUsers.UserDataCollection)
			{
				if(u.facebookID == FB.UserId)
				{
					GameVariables.currentUser = u;
					
					UpdateMainMenu();
					SwitchToWindow(mainMenuWindow);
					
					return;
				}
			}
			
			//this means the user profile is forgotten by user
			//create new fb profile
			FHGUser createdUser = new FHGUser(FBManager.myName);
			createdUser.facebookID = FB.UserId;
			createdUser.isLoggedInWithFB = true;
			GameVariables.allUsers.UserDataCollection.Add(createdUser);
			
			GameVariables.allUsers.Save();
			
			GameVariables.currentUser = createdUser;
			UpdateMainMenu();
			SwitchToWindow(mainMenuWindow);
		}
		else
		{
			fbLogin_loginWithFbBtn.onClick.AddListener(() => {fbLogin_loginWithFbBtnF();});
		}
	}
#endregion FBActions

#region window updaters
	public void UpdateMiniFacebookOptionWindow()
	{
		// The share toggles are shown only when the profile has a facebookID and the SDK reports a
		// session. In every other case the login button is shown instead.
		if(!string.IsNullOrEmpty(GameVariables.currentUser.facebookID) &&
		   FB.IsLoggedIn)
		{
			mm_loginWithFbBtn.gameObject.SetActive(false);
			mm_minifacebook_options.gameObject.SetActive(true);

			mm_fb_shareMatch.isOn = GameVariables.currentUser.shareMatchStatus;
			mm_fb_shareStatus.isOn = GameVariables.currentUser.shareStatus;
			mm_fb_shareVictory.isOn = GameVariables.currentUser.shareVictoryStatus;
		}
		else
		{
			mm_loginWithFbBtn.gameObject.SetActive(true);
			mm_minifacebook_options.gameObject.SetActive(false);
		}
	}

	public void UpdateTkTrophyResultWindow(TkTrophy.Result r)
	{
		// Won shows the trophy image and the winning text. Lost hides them and shows the losing
		// text.
		if(r == TkTrophy.Result.Won)
		{
			tkTrophyRes_img.SetActive(true);
			tkTrophyRes_message_won.gameObject.SetActive(true);
			tkTrophyRes_message_lost.gameObject.SetActive(false);
			tkTrophyRes_message_won.text = "Congratulation! You have won the TK Trophy!!";
		}
		else if(r == TkTrophy.Result.Lost)
		{
			tkTrophyRes_img.SetActive(false);
			tkTrophyRes_message_won.gameObject.SetActive(false);
			tkTrophyRes_message_lost.gameObject.SetActive(true);

			tkTrophyRes_message_lost.text = "You lost the game!";

		}
		else
		{
			Debug.LogError("Unhandeled situation");
		}
	}

	/// <summary>
	/// Draws the bracket round by round into child Text objects named "Match1", "Match2" and so on.
	/// The first round has one child per matches18 entry, the next round 4, the semifinals 2 and
	/// the final 1. A pending match shows "TAG vs. TAG", a played one "TAG a-b TAG". A round that
	/// does not exist yet shows a placeholder naming the slots that feed it.
	/// </summary>
	public void UpdateTkTrophyWindow()
	{
		Text textComponent = null;
		Match m = null;

		//init 18 matches buttons
		for(int i = 0; i<GameVariables.currentUser.currentTkTrophy.matches18.Length; i++)
		{
			textComponent = tkTrophy_matches18.FindChild("Match" + (i+1).ToString()).GetComponent<Text>();
			m = GameVariables.currentUser.currentTkTrophy.matches18[i];

			if(m.matchResult == Match.ResultType.Pending)
			{
				textComponent.text = string.Format("{0} vs. {1}", m.userTeam.teamTag, m.computerTeam.teamTag);
			}
			else
			{
				textComponent.text = string.Format("{0} {1}-{2} {3}", m.userTeam.teamTag,
				                                   m.userTeamScore.ToString(), m.computerTeamScore.ToString(), 
				                                   m.computerTeam.teamTag);
			}
		}

		//init 14 matches buttons
		for(int i = 0; i < 4; i++)
		{
			textComponent = tkTrophy_matches14.FindChild("Match" + (i+1).ToString()).GetComponent<Text>();
			// Until the second round exists, slot i reads "Match{2i+1} vs. Match{2i+2}". For
			// example, i = 1 gives "Match3 vs. Match4".
			if(GameVariables.currentUser.currentTkTrophy.matches14 != null)
			{
				m = GameVariables.currentUser.currentTkTrophy.matches14[i];
				if(m.matchResult == Match.ResultType.Pending)
				{
					textComponent.text = string.Format("{0} vs. {1}", m.userTeam.teamTag, m.computerTeam.teamTag);
				}
				else
				{
					textComponent.text = string.Format("{0} {1}-{2} {3}", m.userTeam.teamTag,
					                                   m.userTeamScore.ToString(), m.computerTeamScore.ToString(), 
					                                   m.computerTeam.teamTag);
				}
			}
			else
			{
				textComponent.text = string.Format("Match{0} vs. Match{1}",
				                                   (i*2+1).ToString(), (i*2+2).ToString());
			}
		}

		// 2 matches buttons
		for(int i = 0; i < 2; i++)
		{
			textComponent = tkTrophy_matches12.FindChild("Match" + (i+1).ToString()).GetComponent<Text>();
			// Same placeholder rule for the two semifinal slots; slot 0 reads "Match1 vs. Match2".
			if(GameVariables.currentUser.currentTkTrophy.semifinalMatches != null)
			{
				m = GameVariables.currentUser.currentTkTrophy.semifinalMatches[i];
				if(m.matchResult == Match.ResultType.Pending)
				{
					textComponent.text = string.Format("{0} vs. {1}", m.userTeam.teamTag, m.computerTeam.teamTag);
				}
				else
				{
					textComponent.text = string.Format("{0} {1}-{2} {3}", m.userTeam.teamTag,
					          m.userTeamScore.ToString(), m.computerTeamScore.ToString(), 
					          m.computerTeam.teamTag);
				}
			}
			else
			{
				textComponent.text = string.Format("Match{0} vs. Match{1}",
				                                   (i*2+1).ToString(), (i*2+2).ToString());
			}
		}

		//final match
		textComponent = tkTrophy_final.FindChild("Match" + (1).ToString()).GetComponent<Text>();
		// The final reads element 0 of finalMatch once it exists; before that, a fixed placeholder
		// is shown.
		if(GameVariables.currentUser.currentTkTrophy.finalMatch != null)
		{
			m = GameVariables.currentUser.currentTkTrophy.finalMatch[0];
			if(m.matchResult == Match.ResultType.Pending)
			{
				textComponent.text = string.Format("{0} vs. {1}", m.userTeam.teamTag, m.computerTeam.teamTag);
			}
			else
			{
				textComponent.text = string.Format("{0} {1}-{2} {3}", m.userTeam.teamTag,
				                                   m.userTeamScore.ToString(), m.computerTeamScore.ToString(), 
				                                   m.computerTeam.teamTag);
			}
		}
		else
		{
			textComponent.text = "Semifinal1 vs. Semifinal2";
		}
	}

	/// <summary>
	/// true shows the gender and home/abroad pickers (friendly, penalty); false hides them
	/// (tournaments).
	/// </summary>
	public void UpdateUserTmSelectionWindowOptions(bool showOption)
	{
		uts_genderSelectionGo.SetActive(showOption);
		uts_homeAbroadSelectionGo.SetActive(showOption);
	}

	public void UpdateCupResultWindow(FHGCup.CupResult r)
	{
		// Only Lost and Won change the window. Any other result leaves it as last drawn.
		if(r == FHGCup.CupResult.Lost)
		{
			cupResult_cupImg.SetActive(false);
			cupResult_message_won.gameObject.SetActive(false);
			cupResult_message_lost.gameObject.SetActive(true);
			cupResult_message_lost.text = "You have lost the tournament";
		}
		else if(r == FHGCup.CupResult.Won)
		{
			cupResult_cupImg.SetActive(true);
			cupResult_message_won.gameObject.SetActive(true);
			cupResult_message_lost.gameObject.SetActive(false);
			cupResult_message_won.text = "Congratulation! You have won the CUP!";
		}
	}

	public void UpdateChampionshipResultWindow(Championship.ResultType r,  bool isRelegationOccured = false)
	{
		// Starts from the plain-message layout, and only Champion switches to the cup image and
		// champion text. A result without a case keeps whatever text champRes_message last held.
		champRes_cupImg.SetActive(false);
		champRes_messageChamp.gameObject.SetActive(false);
		champRes_message.gameObject.SetActive(true);

		switch(r)
		{
		case Championship.ResultType.Champion:
			champRes_cupImg.SetActive(true);
			champRes_messageChamp.gameObject.SetActive(true);
			champRes_message.gameObject.SetActive(false);
			champRes_messageChamp.text = "Congratulation!\nYou are Champion!";
			break;
		case Championship.ResultType.Promotion:
			champRes_message.text = "Congratulation!\nYou are Promoted!";
			break;
		case Championship.ResultType.Relegation:
			// A Relegation result shows different text depending on whether a relegation took
			// place.
			if(isRelegationOccured)
			{
				champRes_message.text = "You have been Relegated";
			}
			else
			{
				champRes_message.text = "You have lost the Championship";
			}
			break;
		case Championship.ResultType.Standby:
			champRes_message.text = "Your position is Stand-By";
			break;
		}
	}
	public void UpdateMatchSummaryWindow()
	{
		msum_countryNamesTxt.text = string.Format("{0} vs. {1}", GameVariables.onlineMatch.userTeam.teamName,
		                                          GameVariables.onlineMatch.computerTeam.teamName);
		// Scores are shown user first, for example "3-1".
		msum_scoreBoardTxt.text = string.Format("{0}-{1}", GameVariables.onlineMatch.userTeamScore.ToString(),
		                                        GameVariables.onlineMatch.computerTeamScore.ToString());
	}
	
	public void UpdateUserTmSelectionWindow(int index)
	{
		// The flag is looked up by the team name just written to the label. The model's kit uses
		// the home flag when the location is Home.
		uts_countryName.text = GameVariables.GetHockeyTeam(index, selectedUserGender).teamName;
		uts_countryImage.sprite = FlagContainer.instance.GetFlagByName(uts_countryName.text);
		//update player
		UIPlayerModelRotation.instance.SwitchDress(selectedUserGender, uts_countryName.text,
		                    (selectedMatchLocation == Match.MatchLocation.Home) ? true : false);
	}
	
	/// <summary>
	/// Same as the user preview, but with the home flag inverted, so the opponent wears the other
	/// kit to the user.
	/// </summary>
	public void UpdateComputerTmSelectionWindow(int index)
	{
		ots_countryName.text = GameVariables.GetHockeyTeam(index, selectedComputerGender).teamName;
		ots_countryImage.sprite = FlagContainer.instance.GetFlagByName(ots_countryName.text);
		//update player
		UIPlayerModelRotation.instance.SwitchDress(selectedComputerGender, ots_countryName.text,
		                    (selectedMatchLocation == Match.MatchLocation.Home) ? false : true);
	}
	
	public void UpdateHallOfFameWindow()
	{
		StartCoroutine(IEUpdateHallOfFameWindow());
	}

	public IEnumerator IEUpdateHallOfFameWindow()
	{
		// Old rows are unparented before Destroy because Unity destroys objects only at the end of
		// the frame. Detaching them takes them out of the container at once.
		if(hof_userDataObj != null)
		{
			foreach(Transform t in hof_userDataObj)
			{
				t.SetParent(null);
				Destroy(t.gameObject);
			}
		}

		// Rows are built only after 1.1 s plus an end-of-frame wait, longer than the 1 s show
		// tween that SwitchToWindow starts.
		yield return new WaitForSeconds(1.1f);
		yield return new WaitForEndOfFrame();

		// One row per profile, Facebook profiles included, in collection order.
		hof_userDataObj = new Transform[GameVariables.allUsers.UserDataCollection.Count];
		
		for(int i = 0; i < GameVariables.allUsers.UserDataCollection.Count; i++)
		{
			GameObject go = Instantiate(hof_userDataPrefab) as GameObject;
			// Assigning parent keeps the world transform, so scale and z are reset afterwards to
			// fit the container.
			go.transform.parent = hof_container;
			go.transform.localScale = Vector3.one;

			Vector3 pos = go.transform.localPosition;
			pos.z = 0;
			go.transform.localPosition = pos;
			
			Text index = go.transform.FindChild("Index").GetComponent<Text>();
			Text userName = go.transform.FindChild("UserName").GetComponent<Text>();
			Text curDivision = go.transform.FindChild("CurrentDivision").GetComponent<Text>();
			Text seasonPlayed = go.transform.FindChild("SeasonPlayed").GetComponent<Text>();
			Text goalFor = go.transform.FindChild("GoalFor").GetComponent<Text>();
			Text goalAgainst = go.transform.FindChild("GoalAgainst").GetComponent<Text>();
			Text cupWon = go.transform.FindChild("Cup Won").GetComponent<Text>();
			
			index.text = (i + 1).ToString();
			userName.text = GameVariables.allUsers.UserDataCollection[i].displayName;


			// The league value maps to a division as 4 - league + 1. For example, league 0 shows
			// "Division 5" and league 4 shows "Division 1". UpdateChampionshipScheduleWindow and
			// UpdateMainMenu use the same mapping.
			int d = (int)GameVariables.allUsers.UserDataCollection[i].currentLeague;
			d = 4 - d;
			d++;
			curDivision.text = "Division " + d.ToString();

			seasonPlayed.text = GameVariables.allUsers.UserDataCollection[i].HOF_SeasonPlayed.ToString();
			goalFor.text = GameVariables.allUsers.UserDataCollection[i].HOF_GoalFor.ToString();
			goalAgainst.text = GameVariables.allUsers.UserDataCollection[i].HOF_GoalAgainst.ToString();
			cupWon.text = GameVariables.allUsers.UserDataCollection[i].HOF_CupWon.ToString();

			//adding references
			hof_userDataObj[i] = go.transform;
		}
	}
	
	public void UpdateCupScheduleWindow(int day = -1)
	{
		FHGCup c = GameVariables.currentUser.cup;
		// The default day of -1 means day 1 and also resets the views to the group schedule. A
		// real day number keeps whichever view is active.
		if(day == -1)
		{
			day = 1;
			cup_groupMatchSchedule.SetActive(true);
			cup_semifinalSchedule.SetActive(false);
			cup_pointTable.SetActive(false);
		}

		// One match list for the chosen day serves both stages. The group stage reads as many
		// entries as there are match viewers, and the knockout stage reads indices 0 to 2.
		Match[] ms = c.GetMatchListForDay(day);

		// The group stage fills each viewer with names, flags and either "vs." or the score, then
		// fills the point table.
		if(c.cupStatus == FHGCup.CupStatus.GroupMathc)
		{
			//init group stage
			cup_titleTxt.text = "Group Round";
			cup_classementBtn.gameObject.SetActive(true);
			cup_groupMatchSchedule.gameObject.SetActive(true);
			cup_pointTable.SetActive(false);
			cup_semifinalSchedule.SetActive(false);

			Text country1 = null;
			Text country2 = null;
			Image flag1 = null;
			Image flag2 = null;
			Text scoreboard = null;

			cup_scheduleDayTxt.text = string.Format("Day {0}", day);
			for(int i = 0; i<cup_matchDetailsViewer.Length; i++)
			{
				country1 = cup_matchDetailsViewer[i].FindChild("Country1").GetComponent<Text>();
				country2 = cup_matchDetailsViewer[i].FindChild("Country2").GetComponent<Text>();
				flag1 = cup_matchDetailsViewer[i].FindChild("CountryImage1").GetComponent<Image>();
				flag2 = cup_matchDetailsViewer[i].FindChild("CountryImage2").GetComponent<Image>();
				scoreboard = cup_matchDetailsViewer[i].FindChild("Panel/ScoreBoard").GetComponent<Text>();
				
				country1.text = ms[i].userTeamName;
				country2.text = ms[i].computerTeamName;
				flag1.sprite = FlagContainer.instance.GetFlagByName(ms[i].userTeamName);
				flag2.sprite = FlagContainer.instance.GetFlagByName(ms[i].computerTeamName);
				if(ms[i].matchResult == Match.ResultType.Pending)
				{
					scoreboard.text = "vs.";
				}
				else
				{
					scoreboard.text = string.Format("{0}-{1}", ms[i].userTeamScore.ToString(),
					                          ms[i].computerTeamScore.ToString());
				}
			}
			
			//init point table
			WCTeam[] wcts = c.poolCollection[0].poolTeams;
			// Only the first pool is shown. Sort uses WCTeam's own comparison, and Reverse puts
			// the greatest first, so row 1 is the top team.
			Array.Sort(wcts);
			Array.Reverse(wcts);

			Text index = null;
			Text country = null;
			Text played = null;
			Text won = null;
			Text lost = null;
			Text draw = null;
			Text goalFor = null;
			Text goalAgainst = null;
			Text goalDiff = null;
			Text points = null;
			
			// One table row per element, reading the same index from the sorted teams.
			for(int i = 0; i<cup_pointTableElements.Length; i++)
			{
				index = cup_pointTableElements[i].FindChild("Index").GetComponent<Text>();
				country = cup_pointTableElements[i].FindChild("Country").GetComponent<Text>();
				played = cup_pointTableElements[i].FindChild("Played").GetComponent<Text>();
				won = cup_pointTableElements[i].FindChild("Won").GetComponent<Text>();
				lost = cup_pointTableElements[i].FindChild("Lost").GetComponent<Text>();
				draw = cup_pointTableElements[i].FindChild("Draw").GetComponent<Text>();
				goalFor = cup_pointTableElements[i].FindChild("GoalFor").GetComponent<Text>();
				goalAgainst = cup_pointTableElements[i].FindChild("GoalAgainst").GetComponent<Text>();
				goalDiff = cup_pointTableElements[i].FindChild("GoalDiff").GetComponent<Text>();
				points = cup_pointTableElements[i].FindChild("Points").GetComponent<Text>();
				
				index.text = (i+1).ToString();
				country.text = wcts[i].refTeamName;
				played.text = wcts[i].matchPlayed.ToString();
				won.text = wcts[i].matchWon.ToString();
				lost.text = wcts[i].matchLost.ToString();
				draw.text = wcts[i].matchDrawn.ToString();
				goalFor.text = wcts[i].goalFor.ToString();
				goalAgainst.text = wcts[i].goalAgainst.ToString();
				goalDiff.text = wcts[i].GetGoalDifference().ToString();
				points.text = wcts[i].points.ToString();
			}
		}
		else
		{
			// The knockout view hides the classement toggle and the group views.
			cup_titleTxt.text = "Knockout Stage";
			cup_classementBtn.gameObject.SetActive(false);
			cup_groupMatchSchedule.gameObject.SetActive(false);
			cup_pointTable.SetActive(false);
			cup_semifinalSchedule.SetActive(true);

			Text country1 = null;
			Text country2 = null;
			Text scoreboard = null;
			Image flag1 = null;
			Image flag2 = null;
			// The two semifinal rows show team tags. Their scores appear once the cup has reached
			// FinalMatch status; before that they read "vs.".
			for(int i = 0; i < 2; i++)
			{
				country1 = cup_semifinalMatchElement[i].FindChild("Data/Team 1/Name").GetComponent<Text>();
				country2 = cup_semifinalMatchElement[i].FindChild("Data/Team 2/Name").GetComponent<Text>();
				scoreboard = cup_semifinalMatchElement[i].FindChild("Data/Image/Image/ScoreBoard").GetComponent<Text>();
				flag1 = cup_semifinalMatchElement[i].FindChild("Data/Team 1/FlagImage").GetComponent<Image>();
				flag2 = cup_semifinalMatchElement[i].FindChild("Data/Team 2/FlagImage").GetComponent<Image>();

				country1.text = ms[i].userTeam.teamTag;
				country2.text = ms[i].computerTeam.teamTag;
				flag1.sprite = FlagContainer.instance.GetFlagByName(ms[i].userTeamName);
				flag2.sprite = FlagContainer.instance.GetFlagByName(ms[i].computerTeamName);

				if(c.cupStatus == FHGCup.CupStatus.FinalMatch)
				{
					scoreboard.text = string.Format("{0}-{1}", ms[i].userTeamScore.ToString(),
					                                ms[i].computerTeamScore.ToString());
				}
				else
				{
					scoreboard.text = "vs.";
				}
			}

			country1 = cup_semifinalMatchElement[2].FindChild("Data/Team 1/Name").GetComponent<Text>();
			country2 = cup_semifinalMatchElement[2].FindChild("Data/Team 2/Name").GetComponent<Text>();
			scoreboard = cup_semifinalMatchElement[2].FindChild("Data/Image/Image/ScoreBoard").GetComponent<Text>();
			flag1 = cup_semifinalMatchElement[2].FindChild("Data/Team 1/FlagImage").GetComponent<Image>();
			flag2 = cup_semifinalMatchElement[2].FindChild("Data/Team 2/FlagImage").GetComponent<Image>();

			// The third element is the final. Its teams are shown only in FinalMatch status;
			// before that it reads "SF 1" against "SF 2" with no flags.
			if(c.cupStatus == FHGCup.CupStatus.FinalMatch)
			{
				country1.text = ms[2].userTeamName;
				country2.text = ms[2].computerTeamName;
				scoreboard.text = "vs.";
				flag1.sprite = FlagContainer.instance.GetFlagByName(ms[2].userTeamName);
				flag2.sprite = FlagContainer.instance.GetFlagByName(ms[2].computerTeamName);
			}
			else
			{
				country1.text = "SF 1";
				country2.text = "SF 2";
				scoreboard.text = "vs.";
				flag1.sprite = null;
				flag2.sprite = null;
			}
		}
	}
	
	public void UpdateChampionshipScheduleWindow()
	{
		bool playOFF = false;
		// Fewer than 3 scheduled matches is treated as the play-off layout. It changes the day
		// labels and the window controls below.
		if(GameVariables.currentUser.currentChampionship.matches.Length < 3)
		{
			playOFF = true;
		}


		for(int i = 0; i<champ_gameDeatails.Length; i++)
		{
			Text country1 = champ_gameDeatails[i].FindChild("Text").GetComponent<Text>();
			Text country2 = champ_gameDeatails[i].FindChild("Text 1").GetComponent<Text>();
			Text result = champ_gameDeatails[i].FindChild("MatchResultLayout/Score").GetComponent<Text>();
			Text scoreboard = champ_gameDeatails[i].FindChild("MatchResultLayout/Result").GetComponent<Text>();
			Image flag1 = champ_gameDeatails[i].FindChild("Image").GetComponent<Image>();
			Image flag2 = champ_gameDeatails[i].FindChild("Image 1").GetComponent<Image>();
			
			
			// Rows beyond the match list show dashes but still take their flags from match 0, so
			// at least one match is needed.
			if(i < GameVariables.currentUser.currentChampionship.matches.Length)
			{
				
				country1.text = GameVariables.currentUser.currentChampionship.matches[i].userTeam.teamTag;
				country2.text = GameVariables.currentUser.currentChampionship.matches[i].computerTeam.teamTag;
				
				if(GameVariables.currentUser.currentChampionship.matches[i].matchResult != Match.ResultType.Pending)
				{
					result.text = string.Format("{0} - {1}",
					                            GameVariables.currentUser.currentChampionship.matches[i].userTeamScore.ToString(),
					                            GameVariables.currentUser.currentChampionship.matches[i].computerTeamScore.ToString());
					scoreboard.text = GameVariables.currentUser.currentChampionship.matches[i].matchResult.ToString();
				}
				else
				{
					result.text = "vs.";
					// Pending matches are labelled by day. In play-off layout index 0 reads "On
					// Day 7"; otherwise index 2 reads "On Day 3".
					scoreboard.text = string.Format("On Day {0}", (playOFF)? (i + 7).ToString(): (i + 1).ToString());
				}
				
				flag1.sprite = FlagContainer.instance.GetFlagByName(GameVariables.currentUser.currentChampionship.matches[i].userTeamName);
				flag2.sprite = FlagContainer.instance.GetFlagByName(GameVariables.currentUser.currentChampionship.matches[i].computerTeamName);
			}
			else
			{
				country1.text = "-";
				country2.text = "-";
				result.text = "-";
				scoreboard.text = "-";
				
				flag1.sprite = FlagContainer.instance.GetFlagByName(
					GameVariables.currentUser.currentChampionship.matches[0].userTeamName);
				flag2.sprite = FlagContainer.instance.GetFlagByName(
					GameVariables.currentUser.currentChampionship.matches[0].computerTeamName);
			}
		}
		
		// The play-off layout turns the schedule mask on, hides the classement button and shows
		// the play-off message. The regular layout does the reverse.
		if(playOFF)
		{
			//playoff walkover scrolling is off
			champ_schedule.GetComponent<Mask>().enabled = true;
			champ_classementBtn.gameObject.SetActive(false);
			champ_playoffMessage.SetActive(true);
		}
		else
		{
			champ_classementBtn.gameObject.SetActive(true);
			champ_schedule.GetComponent<Mask>().enabled = false;
			champ_playoffMessage.SetActive(false);
		}
		// Progress is earnedPoint / 18, clamped to 0.01–1. For example, 9 points fills half the
		// bar, 0 points still shows 0.01, and 20 points shows a full bar.
		float amt = ((float)GameVariables.currentUser.currentChampionship.earnedPoint / 18f);
		amt = Mathf.Clamp(amt, 0.01f, 1f);
		
		champ_classementProgressBar.fillAmount = amt;
		// The bar colour and the status alpha are reset before the result switch, so a red bar or
		// hidden icon from an earlier redraw does not carry over.
		champ_classementProgressBar.color = new Color(114f/256f, 156f/256f, 55f/256f);
		champ_classementPointTxt.text = string.Format("{0} Points", GameVariables.currentUser.currentChampionship.earnedPoint.ToString());
		
		champ_classemenrStatus.color = new Color(1f, 1f, 1f, 1f);

		// These labels are reset to visible on every redraw.
		champ_scaletxt_relegation.SetActive(true);
		champ_scaletxt_promotion.SetActive(true);
		champ_scaletxt_playoff.SetActive(true);
		champ_scaletxt_hold.SetActive(true);
		champ_scaletxt_champion.SetActive(true);

		// University has no relegation or hold labels, and Major has no play-off or promotion
		// labels. All five are re-enabled above first, so switching leagues starts from a full
		// set.
		if(GameVariables.currentUser.currentLeague == LeagueType.University)
		{
			champ_scaletxt_relegation.SetActive(false);
			champ_scaletxt_hold.SetActive(false);
		}
		else if(GameVariables.currentUser.currentLeague == LeagueType.Major)
		{
			champ_scaletxt_playoff.SetActive(false);
			champ_scaletxt_promotion.SetActive(false);
		}
		
		// The status sprite and the points-needed text depend on the projected result. Each text
		// subtracts earnedPoint from a fixed target.
		switch(GameVariables.currentUser.currentChampionship.GetResult())
		{
		case Championship.ResultType.Relegation:
			if(GameVariables.currentUser.currentLeague == LeagueType.University)
			{
				// In University, alpha 0 hides the status icon while keeping its sprite.
				champ_classemenrStatus.color = new Color(1f, 1f, 1f, 0f);
				champ_classementTxt.text = string.Format("You need {0} more points for Play-off",
				                                         (12 - GameVariables.currentUser.currentChampionship.earnedPoint).ToString());
				champ_classementProgressBar.color = new Color(236f/256f, 28f/256f, 36f/256f);
			}
			else
			{
				champ_classemenrStatus.sprite = champ_relegation;
				// Outside University, relegation asks for 8 - earnedPoint more points. For
				// example, 5 points reads "You need 3 more points to hold in division".
				champ_classementTxt.text = string.Format("You need {0} more points to hold in division",
				                                         (8 - GameVariables.currentUser.currentChampionship.earnedPoint).ToString());
				champ_classementProgressBar.color = new Color(236f/256f, 28f/256f, 36f/256f);
			}
			break;
		case Championship.ResultType.Standby:
			champ_classemenrStatus.sprite = champ_standby;
			if(GameVariables.currentUser.currentLeague == LeagueType.University)
			{
				champ_classemenrStatus.color = new Color(1f, 1f, 1f, 0f);
			}

			if(GameVariables.currentUser.currentLeague == LeagueType.Major)
			{
				// Standby targets 15 points in Major and 12 elsewhere. For example, 7 points in
				// Major reads "You need 8 more points to be the Champion".
				champ_classementTxt.text = string.Format("You need {0} more points to be the Champion",
				                                         (15 - GameVariables.currentUser.currentChampionship.earnedPoint).ToString());
			}
			else
			{
				champ_classementTxt.text = string.Format("You need {0} more points for Play-off",
				                                         (12 - GameVariables.currentUser.currentChampionship.earnedPoint).ToString());
			}
			break;
		case Championship.ResultType.Playoff:
			champ_classemenrStatus.sprite = champ_playoff;
			// A Playoff result targets 15 points for promotion.
			champ_classementTxt.text = string.Format("You need {0} more points for Promotion",
			                                         (15 - GameVariables.currentUser.currentChampionship.earnedPoint).ToString());
			break;
		case Championship.ResultType.Promotion:
			champ_classemenrStatus.sprite = champ_promotion;
			champ_classementTxt.text = string.Empty;
			break;
		case Championship.ResultType.Champion:
			champ_classemenrStatus.sprite = champ_champion;
			champ_classementTxt.text = string.Empty;
			break;
		}
		// Same league-to-division mapping as the hall of fame, used for the window title.
		int d = (int)GameVariables.currentUser.currentLeague;
		d = 4 - d;
		d++;
		champ_titleTxt.text = "Division " + d.ToString();
	}
	
	public void UpdateMainMenu()
	{
		// Shows only the current profile's name, seasons, cups won and division; the goal totals
		// are not shown here.
		mm_userNameTxt.text = GameVariables.currentUser.displayName;
		mm_userSeasonPlayedTxt.text = GameVariables.currentUser.HOF_SeasonPlayed.ToString();
		mm_userCupWonTxt.text = GameVariables.currentUser.HOF_CupWon.ToString();

		int d = (int)GameVariables.currentUser.currentLeague;
		d = 4 - d;
		d++;
		mm_userCurDivisionTxt.text = "Division " + d.ToString();
	}
#endregion window updaters

	private void FacebookShare(int shareCode)
	{
		//share code 0 means normal personal match score
		//1 means start champ or cup
		//2 means won championship and cup
		if(FB.IsLoggedIn)
		{
			// Posting happens only with an active session. Code 0 posts only for a win, using the
			// result name ("Won") in the text.
			if(shareCode == 0)
			{
				string result = GameVariables.onlineMatch.matchResult.ToString();
				if(GameVariables.onlineMatch.matchResult == Match.ResultType.Won)
				{
					FBManager.instance.FeedPost(string.Format("Just {0} a match on FHG2016", result));
				}
			}

			if(shareCode == 1)
			{
				FBManager.instance.FeedPost("Playing FHG and having fun!");
			}

			if(shareCode == 2)
			{
				// The text names the type of the last played match. For example, after the final
				// cup match it reads "Just won the Cup".
				string championship = GameVariables.onlineMatch.matchType.ToString();
				FBManager.instance.FeedPost(string.Format("Just won the {0}", championship));
			}
		}
		else if(GameVariables.currentUser.isLoggedInWithFB)
		{
			// Without a session, a profile marked as Facebook-linked starts a login and nothing is
			// posted for this call.
			FBManager.instance.LoginFacebook();
		}
	}

	public void SwitchSideWindow(Transform sideWindow)
	{
		// Plays the "In" or "Out" trigger on the panel's Animator according to isFbWindowShowing,
		// then flips the flag.
		Animator a = sideWindow.GetComponent<Animator>();
		if(isFbWindowShowing)
		{
			a.SetTrigger("Out");
		}
		else
		{
			a.SetTrigger("In");
		}
		isFbWindowShowing = !isFbWindowShowing;
	}

#region UI manager
	public void SwitchToWindow(Transform window)
	{
		// Runs as a coroutine, so the switch happens over the next two frames rather than during
		// this call.
		StartCoroutine(IESwitchToWindow(window));
	}
	IEnumerator IESwitchToWindow(Transform window)
	{
		// One frame passes before hiding and another before showing, so the hide tween starts a
		// frame ahead of the show tween.
		yield return null;
		// HideWindow only tweens position and scale, so the previous panel stays active at zero
		// scale.
		HideWindow(currentWindow);
		yield return null;
		ShowWindow(window);
	}
	
	void ShowWindow(Transform panel)
	{
		// The panel is activated, collapsed to zero scale and moved to its start point, then
		// tweened over 1 s to x 0 at full scale.
		panel.gameObject.SetActive(true);

		panel.localScale = new Vector3(0, 0, 0);
		panel.transform.position = new Vector3(14, 1, 90);
		HOTween.To(panel, 1f,
		           new TweenParms().Prop("position", new Vector3(0, 1, 90)).Prop("localScale", new Vector3(1f, 1f, 1))
		           .Ease(EaseType.EaseInOutSine));
		// currentWindow is updated at once, so the next switch hides this panel even if its show
		// tween is still running.
		currentWindow = panel;
	}

	void ShowSideWindow(Transform panel)
	{
		panel.gameObject.SetActive(true);

		// Starts off-screen at 1.3 × screen width and slides in over 0.4 s, stopping 30 px from
		// the right edge at its centre. For example, on a 1920-wide screen a 400-wide panel ends
		// at x = 1920 - 30 - 200 = 1690.
		panel.transform.position = new Vector3(UnityEngine.Screen.width * 1.3f, UnityEngine.Screen.height / 2.2f, 0);
		HOTween.To(panel, 0.4f,
		           new TweenParms().Prop("position", new Vector3(UnityEngine.Screen.width - 30 -
		                          panel.GetComponent<RectTransform>().rect.width / 2f,
		                          UnityEngine.Screen.height / 2.2f, 0)).Ease(EaseType.EaseInSine));
	}
	
	void HideWindow(Transform panel)
	{
		// A null panel, as on the first switch, is ignored.
		if(panel == null)
		{
			return;
		}
		
		// Slides to x -14 while shrinking to zero scale over 1 s, mirroring ShowWindow.
		HOTween.To(panel, 1f,
		           new TweenParms().Prop("position", new Vector3(-14, 1, 90)).Prop("localScale", new Vector3(0, 0, 0))
		                          .Ease(EaseType.EaseInOutSine));
	}
	
	void HideSideWindow(Transform panel)
	{
		if(panel == null)
		{
			return;
		}

		// Slides back to the same off-screen point that ShowSideWindow starts from.
		HOTween.To(panel, 0.4f,
		           new TweenParms().Prop("position", new Vector3(UnityEngine.Screen.width * 1.3f, UnityEngine.Screen.height / 2.2f, 0)).Ease(EaseType.EaseInOutSine));
	}
#endregion UI manager

	/// <summary>
	/// Pairs a profile with its collection index at the time the list was built. The index is only
	/// valid until the collection changes, which is why callback_deleteUserAccount rebuilds the
	/// list.
	/// </summary>
	[Serializable]
	class ComboItemContainer
	{
		public FHGUser user;
		public int index;
		public ComboItemContainer(FHGUser f, int i)
		{
			user = f;
			index = i;
		}
	}
}

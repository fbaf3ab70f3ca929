using UnityEngine;

/// <summary>
/// Keeps the Facebook session for the menu: initialisation, login, the player's name and feed
/// posts. Listeners subscribe to the events before calling InitializeFacebook or LoginFacebook.
/// </summary>
public class FBManager : MonoBehaviour {

	public static FBManager instance;

	/// <summary>
	/// The logged in player's Facebook name, filled after the basic info query.
	/// </summary>
	public static string myName;

	public bool isInit;

	public delegate void FBEvent();
	public event FBEvent OnInitializeDone;
	public event FBEvent OnLoggedInDone;
	public event FBEvent OnBasicInfoGetDone;

	void Awake()
	{
		instance = this;
		// The SDK stays initialised when the menu is loaded again after a match.
		isInit = FB.IsInitialized;
	}

	public void InitializeFacebook()
	{
		FB.Init(OnInitComplete);
	}

	void OnInitComplete()
	{
		isInit = true;
		if(OnInitializeDone != null)
		{
			OnInitializeDone();
		}

		// A session kept from an earlier start needs the name too.
		if(FB.IsLoggedIn)
		{
			GetBasicInfo();
		}
	}

	public void LoginFacebook()
	{
		FB.Login("public_profile,publish_actions", OnLoginComplete);
	}

	void OnLoginComplete(FBResult result)
	{
		if(result.Cancelled || !string.IsNullOrEmpty(result.Error) || !FB.IsLoggedIn)
		{
			Debug.Log("Facebook login cancelled");
			return;
		}

		if(OnLoggedInDone != null)
		{
			OnLoggedInDone();
		}
		GetBasicInfo();
	}

	void GetBasicInfo()
	{
		FB.API("/me?fields=name", OnBasicInfoComplete);
	}

	void OnBasicInfoComplete(FBResult result)
	{
		if(!string.IsNullOrEmpty(result.Error))
		{
			Debug.LogError(result.Error);
			return;
		}

		myName = result.Text;
		if(OnBasicInfoGetDone != null)
		{
			OnBasicInfoGetDone();
		}
	}

	public void FeedPost(string message)
	{
		FB.Feed(message);
	}
}

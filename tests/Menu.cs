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
}

// Stands in for the Facebook SDK's FB class: a plain sign-in. Init succeeds; Login signs in the
// identity named by the environment variables FH_FB_USER_ID and FH_FB_USER_NAME (a cancelled login
// when FH_FB_USER_ID is unset); the session is kept in fb_session.txt under persistentDataPath
// until Logout; the "/me?fields=name" query answers that identity's name; a feed post is printed.
using System;
using System.IO;
using UnityEngine;

public class FBResult
{
	public string Text = string.Empty;
	public string Error;
	public bool Cancelled;
}

public static class FB
{
	static string SessionFile { get { return Path.Combine(Application.persistentDataPath, "fb_session.txt"); } }

	static string[] Session { get { return File.Exists(SessionFile) ? File.ReadAllLines(SessionFile) : null; } }

	public static bool IsInitialized { get; private set; }

	public static bool IsLoggedIn { get { return Session != null; } }

	public static string UserId { get { return IsLoggedIn ? Session[0] : string.Empty; } }

	public static void Init(Action onInitComplete)
	{
		IsInitialized = true;
		onInitComplete();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		string id = Environment.GetEnvironmentVariable("FH_FB_USER_ID");
		if(!IsLoggedIn && !string.IsNullOrEmpty(id))
		{
			string name = Environment.GetEnvironmentVariable("FH_FB_USER_NAME");
			File.WriteAllLines(SessionFile, new[] { id, string.IsNullOrEmpty(name) ? id : name });
		}
		callback(IsLoggedIn ? new FBResult() : new FBResult { Cancelled = true });
	}

	public static void Logout()
	{
		File.Delete(SessionFile);
	}

	public static void API(string query, Action<FBResult> callback)
	{
		if(!IsLoggedIn) callback(new FBResult { Error = "not logged in" });
		else if(query == "/me?fields=name") callback(new FBResult { Text = Session[1] });
		else callback(new FBResult { Error = "unsupported query " + query });
	}

	public static void Feed(string message)
	{
		Debug.Log(IsLoggedIn ? "Facebook feed post by " + Session[1] + ": " + message : "Facebook feed post refused: not logged in");
	}
}

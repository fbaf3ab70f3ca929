using UnityEngine;

/// <summary>
/// The launch scene: DownloadUpdate with its splash image, progress bar and message text, and the
/// analytics tracker that stays for the whole run.
/// </summary>
public static class SplashScreenScene
{
	public static void Build()
	{
		Layout.Add<DownloadUpdate>("Canvas");
		Layout.Add<GoogleAnalyticsTracker>("GoogleAnalyticsTracker");
	}
}

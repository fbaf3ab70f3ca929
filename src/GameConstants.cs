/*
 * Holds shared scene and save-file names; persistentDataPath has no initial value and must be
 * assigned before FHGUserContainer saves or loads.
 */
using System.Xml.Serialization;
using UnityEngine;

public class GameConstants {
	public static string allUserDataFileName = "allUserData.xml";

	public static string splashScene = "SplashScreen";
	public static string mainMenuScene = "MainMenu";
	public static string gameScene = "GameScene";
	public static string loadingScene = string.Empty;
	
	public static string persistentDataPath;
}

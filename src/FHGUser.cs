/*
 * Holds per-player profile and statistics records and persists the whole list as one XML file
 * under the persistent data path. Save writes the full container each time, and Load rebuilds it
 * from that file, falling back to an empty container when no file exists yet.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;

public class FHGUser {
	public string facebookID = string.Empty;
	public string displayName = string.Empty;
	public LeagueType currentLeague = LeagueType.Major;
	public bool shareStatus = true;
	public bool isLoggedInWithFB = false;
	public FHGCup cup;
	public int HOF_SeasonPlayed;
	public int HOF_GoalAgainst;
	public int HOF_GoalFor;
	public int HOF_CupWon;
	public Championship currentChampionship;
	public TkTrophy currentTkTrophy;
	public bool shareMatchStatus;
	public bool shareVictoryStatus;

	/// <summary>
	/// XmlSerializer needs a public parameterless constructor to rebuild each record when loading.
	/// </summary>
	public FHGUser () {
	}

	public FHGUser (string name) {
		displayName = name;
	}
}

[XmlRoot("UserDataCollection")]
public class FHGUserContainer {
	[XmlArray("UserDataCollection")]
	[XmlArrayItem("FHGUserData")]
	public List<FHGUser> UserDataCollection = new List<FHGUser>();
	
	public void Save () {
		string path = Path.Combine(GameConstants.persistentDataPath, GameConstants.allUserDataFileName);
		var serializer = new XmlSerializer(typeof(FHGUserContainer));
		// FileMode.Create truncates any existing file, so every save replaces all stored users.
		using (FileStream stream = new FileStream(path, FileMode.Create)) {
			serializer.Serialize (stream, this);
			stream.Flush ();
			stream.Close ();
		}
	}

	public static FHGUserContainer Load () {
		string path = Path.Combine(GameConstants.persistentDataPath, GameConstants.allUserDataFileName);
		var serializer = new XmlSerializer(typeof(FHGUserContainer));
		if (File.Exists(path)) {
			using (var stream = new FileStream(path, FileMode.Open)) {
				return serializer.Deserialize (stream) as FHGUserContainer;
			}
		}
		
		return new FHGUserContainer ();
	}
}

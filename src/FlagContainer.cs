/*
 * Keeps a singleton lookup from country names to flag sprites, matched case-insensitively; Awake
 * builds a lowercased name list in the same order as spriteCollection, so an index found in one
 * selects from the other.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlagContainer : MonoBehaviour {
	
	public static FlagContainer instance;
	public Sprite[] spriteCollection;
	
	List<string> countryNames;
	
	void Awake () {
		instance = this;
		
		countryNames = new List<string>();
		foreach (Sprite item in spriteCollection) {
			countryNames.Add (item.name.ToLower());
		}
	}
	
	
	
	public Sprite GetFlagByName (string name) {
		name = name.ToLower();
		
		if (countryNames.Contains (name)) {
			var index = countryNames.IndexOf (name);
			return spriteCollection[index];
		}
		
		Debug.LogError ("Flag not found");
		return null;
	}
}

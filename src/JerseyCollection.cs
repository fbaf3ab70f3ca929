/*
 * Holds the jersey textures for each country and gender, and looks up a country's set by its
 * display name.
 */
using UnityEngine;

[System.Serializable]
public class JerseyData
{
	public CountryName countryName;
	public Texture socks1;
	public Texture tShirt1;
	public Texture shortz1;
	public Texture socks2;
	public Texture tShirt2;
	public Texture shortz2;
	public Texture GK1;
	public Texture GK2;
	public JerseyColor homeColor;
	public JerseyColor abroadColor;
}

public class JerseyCollection : MonoBehaviour {

	public static JerseyCollection instance;

	public JerseyData[] maleJerseyCollection;

	public JerseyData[] femaleJerseyCollection;


	void Awake()
	{
		instance = this;
	}

	public JerseyData GetJerseyCollection(string cName, Gender g)
	{
		// Turns a name into enum form, for example "new zealand" becomes "NEW_ZEALAND". Enum.Parse
		// throws when no CountryName matches.
		cName = cName.ToUpperInvariant();
		cName = cName.Replace(' ','_');
		CountryName cname = (CountryName)System.Enum.Parse(typeof(CountryName), cName);

		if(g == Gender.Female)
		{
			foreach(var item in femaleJerseyCollection)
			{
				if(item.countryName == cname)
				{
					return item;
				}
			}
		}
		else
		{
			foreach(var item in maleJerseyCollection)
			{
				if(item.countryName == cname)
				{
					return item;
				}
			}
		}

		// A country with no entry for the requested gender gets the first male set.
		return maleJerseyCollection[0];
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

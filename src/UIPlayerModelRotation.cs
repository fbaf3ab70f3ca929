/*
 * Shows a slowly turning preview of a skater and a keeper in a chosen country's jersey.
 * SwitchDress enables the models for the chosen gender and paints their textures from the jersey
 * collection, while Update spins this object at 10 degrees per second around the vertical axis.
 */
using UnityEngine;
using System.Collections;

public class UIPlayerModelRotation : MonoBehaviour {

	public static UIPlayerModelRotation instance;
	public GameObject malePlayer, femalePlayer, maleGK, femaleGK;

	bool isModelOn = false;
	bool doWait = true;

	void Awake()
	{
		// Holds whichever instance ran Awake most recently.
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		TurnOffModels();
	}

	void Update () 
	{
		transform.Rotate(Vector3.up * 10 * Time.deltaTime);
	}

	public void SwitchDress(Gender gender, string countryName, bool isHomeDress)
	{
		// Textures are applied right away while activation may come later, because the coroutine
		// waits 1.1 seconds when no model is currently shown.
		TurnOnModels(gender);
		JerseyData data = JerseyCollection.instance.GetJerseyCollection(countryName, gender);
		Transform tr = (gender == Gender.Female ? femalePlayer.transform : malePlayer.transform);

		// The male model takes shirt, shorts and socks textures on three meshes; the female model
		// only takes the shirt texture, on material 1.
		if(gender == Gender.Male)
		{
			GameObject pans = tr.FindChild("PlayerMesh/polySurface22").gameObject;
			pans.GetComponent<Renderer>().materials[0].mainTexture = (isHomeDress ? data.tShirt1 : data.tShirt2);
			pans = tr.FindChild("PlayerMesh/polySurface23").gameObject;
			pans.GetComponent<Renderer>().materials[0].mainTexture = (isHomeDress ? data.shortz1 : data.shortz2);
			pans = tr.FindChild("PlayerMesh/polySurface28").gameObject;
			pans.GetComponent<Renderer>().materials[1].mainTexture = (isHomeDress ? data.socks1 : data.socks2);
		}
		else
		{
			GameObject pans = tr.FindChild("polySurface10").gameObject;
			pans.GetComponent<Renderer>().materials[1].mainTexture = (isHomeDress ? data.tShirt1 : data.tShirt2);
		}


		tr = (gender == Gender.Female ? femaleGK.transform : maleGK.transform);
		GameObject pans2 = tr.FindChild("polySurface3").gameObject;
		pans2.GetComponent<Renderer>().materials[1].mainTexture = (isHomeDress ? data.GK1 : data.GK2);
	}

	public void TurnOnModels(Gender gender)
	{
		StartCoroutine(ModelOn(gender));
	}

	IEnumerator ModelOn(Gender gender)
	{
		if(isModelOn == false)
		{
			yield return new WaitForSeconds(1.1f);
			doWait = false;
		}

		if(gender == Gender.Female)
		{
			malePlayer.SetActive(false);
			maleGK.SetActive(false);
			femalePlayer.SetActive(true);
			femaleGK.SetActive(true);
		}
		else
		{
			malePlayer.SetActive(true);
			maleGK.SetActive(true);
			femalePlayer.SetActive(false);
			femaleGK.SetActive(false);
		}
		isModelOn = true;
	}

	public void TurnOffModels()
	{
		// Also clears isModelOn, so the next TurnOnModels waits again before showing models.
		malePlayer.SetActive(false);
		maleGK.SetActive(false);		
		femalePlayer.SetActive(false);
		femaleGK.SetActive(false);
		isModelOn = false;
	}

	public void Reset()
	{
		doWait = true;
	}
}

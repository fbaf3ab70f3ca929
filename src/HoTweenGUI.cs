using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class HoTweenGUI : MonoBehaviour {

	public Transform panel; //Tell them to remember to put it under a CanvasGroup if the objects they wish to animate are UI elements.
	
	// Use this for initialization
	void Start () {
		ShowMenu();
	}

	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void HideAndRegenarate()
	{
		StartCoroutine(IEHideAndRegenarate());
	}

	/// <summary>
	/// Slides the panel off left while shrinking it, then after two seconds shows it again from the
	/// right.
	/// </summary>
	public IEnumerator IEHideAndRegenarate()
	{
		HOTween.To(panel,1f,new TweenParms().Prop("position",new Vector3(-Screen.width*1.3f,Screen.height/2f,0)).Prop("localScale",new Vector3(0,0,0)).Ease(EaseType.EaseInOutSine));
		// Two seconds covers the one-second tween plus a pause before the new panel enters.
		yield return new WaitForSeconds(2f);
		ShowMenu();

	}

	void ShowMenu()
	{
		// Start scaled to zero and off screen right so the tween grows it into the centre.
		panel.localScale = new Vector3(0,0,0);
		panel.transform.position = new Vector3(Screen.width*1.3f,Screen.height/2f,0);
		HOTween.To(panel,1f,new TweenParms().Prop("position",new Vector3(Screen.width/2f,Screen.height/2f,0)).Prop("localScale",new Vector3(1,1,1)).Ease(EaseType.EaseInOutSine));
	}
}

/*
 * Plays the assigned clips one after another on the attached AudioSource, wrapping to the first
 * after the last, and shows each clip's name in a text field. Start begins playback and Update
 * starts the next clip whenever playback stops while sound is on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour {

	public static MusicPlayer instance;

	public AudioClip[] musicClips;
	public Animator windowAnimator;
	public Text musicText;

	AudioSource aSource;
	int index = 0;

	float pauseTime;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		aSource = GetComponent<AudioSource>();
		// Looping stays off so that a finished clip stops the source and Update can move on.
		aSource.loop = false;

		PlayNextSong();
		
	}
	
	// Update is called once per frame
	void Update () {

		if (!aSource.isPlaying && StaticData.isSoundOn)
			PlayNextSong();
	}
	
	AudioClip GetNextClip()
	{
		// The index advances before use, so with three clips the first played is index 1, then 2,
		// then 0.
		index++;
		if (index > musicClips.Length-1)
		{
			index = 0;
		}
		
		return musicClips[index];

	}

	public void PlayNextSong()
	{
		if (!StaticData.isSoundOn)
			return;

		aSource.Stop();
		aSource.clip = GetNextClip();
		aSource.Play();

		musicText.text = aSource.clip.name;
	}

	public void StopMusic()
	{
		aSource.Stop();
	}

	IEnumerator WindowDownAnimation()
	{
		windowAnimator.SetTrigger("TopFadeIn");
		yield return new WaitForSeconds(5);
		windowAnimator.SetTrigger("TopFadeOut");
		
	}
}

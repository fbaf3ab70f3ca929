using UnityEngine;

/// <summary>
/// Plays the match's sound effects on one AudioSource; nothing plays while the sound is off.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public AudioClip gameStartStopSound;
	public AudioClip passSound;
	public AudioClip shootSound;
	public AudioClip goalSound;
	public AudioClip faultSound;

	AudioSource aSource;

	void Awake()
	{
		instance = this;
		aSource = GetComponent<AudioSource>();
	}

	public void PlayGameStartStopSound()
	{
		Play(gameStartStopSound);
	}

	public void PlayPassSound()
	{
		Play(passSound);
	}

	public void PlayShootShound()
	{
		Play(shootSound);
	}

	public void PlayGoalSound()
	{
		Play(goalSound);
	}

	public void PlayFaultSound()
	{
		Play(faultSound);
	}

	void Play(AudioClip clip)
	{
		if (!StaticData.isSoundOn)
			return;
		aSource.clip = clip;
		aSource.Play();
	}
}

/*
 * Contract for an animation exposing its length, gender, model, play and stop.
 */
using UnityEngine;

public interface ICinematicAnimation
{
	float animationLength { get; }
	Gender animationGender { get; }
	GameObject animationModel { get; }
	void PlayAnimation ();
	void StopAnimation ();
}

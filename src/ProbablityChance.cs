using System;
using UnityEngine;

public class ProbablityChance
{
	public ProbablityChance()
	{
	}

	public static bool IsSuccess(int probablity)
	{
		probablity = Mathf.Clamp(probablity, 0, 100);
		// The roll is 0 to 99, 100 values, so 100 always succeeds and 0 never does.
		int num = UnityEngine.Random.Range(0, 100);
		return num < probablity;
	}
}

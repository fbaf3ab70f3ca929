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
		// The roll is 0 to 100 inclusive, 101 values, so 100 succeeds about 100/101 of the time
		// and 0 never does.
		int num = UnityEngine.Random.Range(0, 101);
		return num < probablity;
	}
}

/*
 * One TimeTest object; Layout.Add fills its unset object fields with placeholders.
 */
using UnityEngine;

public static class TimeTestScene
{
	public static void Build()
	{
		Layout.Add<TimeTest>("TimeTest");
	}
}

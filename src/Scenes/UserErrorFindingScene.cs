/*
 * One UserErrorFinding object; Layout.Add fills its unset object fields with placeholders.
 */
using UnityEngine;

public static class UserErrorFindingScene
{
	public static void Build()
	{
		Layout.Add<UserErrorFinding>("UserErrorFinding");
	}
}

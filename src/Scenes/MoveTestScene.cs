/*
 * One moveTest object; Layout.Add fills its unset object fields with placeholders.
 */
using UnityEngine;

public static class MoveTestScene
{
	public static void Build()
	{
		Layout.Add<moveTest>("moveTest");
	}
}

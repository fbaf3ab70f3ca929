/*
 * One XMLTest object; Layout.Add fills its unset object fields with placeholders.
 */
using UnityEngine;

public static class XMLTestScene
{
	public static void Build()
	{
		Layout.Add<XMLTest>("XMLTest");
	}
}

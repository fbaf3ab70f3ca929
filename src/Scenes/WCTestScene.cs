/*
 * One WCTest object; Layout.Add fills its unset object fields with placeholders.
 */
using UnityEngine;

public static class WCTestScene
{
	public static void Build()
	{
		Layout.Add<WCTest>("WCTest");
	}
}

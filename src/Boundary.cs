/*
 * Holds a rectangular range as a minimum and maximum 2D corner.
 */
using UnityEngine;

public class Boundary {
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}

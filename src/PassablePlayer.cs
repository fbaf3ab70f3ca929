/*
 * Holds one pass candidate: the receiving PlayerAI, the pass power, and a ground-plane direction
 * built from the x and z of a Vector3.
 */
using UnityEngine;

public class PassablePlayer
{
	public Vector2 direction;

	public float power;

	public PlayerAI player_ai;

	public float distance;

	public float angleWithAxis;

	public PassablePlayer()
	{
	}

	public PassablePlayer(Vector3 dir, float _power, PlayerAI controller)
	{
		this.player_ai = controller;
		this.power = _power;
		this.direction = new Vector2(dir.x, dir.z);
	}

	/// <summary>
	/// Folds angles above 180 into 0 to 180, so 270 is stored as 90.
	/// </summary>
	public void SetAngle(float angle)
	{
		if (angle > 180f)
		{
			angle = 360f - angle;
		}
		this.angleWithAxis = angle;
	}

	public override string ToString()
	{
		string text = string.Format("ID : {0}, Angle : {1}", this.player_ai.transform.GetInstanceID(), this.angleWithAxis);
		return text;
	}
}

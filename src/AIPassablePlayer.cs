using UnityEngine;

public class AIPassablePlayer
{
	public float distanceFromPlayer;

	public float distanceFromGoalPost;

	public Vector2 direction;

	public float power;

	public PlayerAI player_ai;

	public bool isValid = true;

	public AIPassablePlayer()
	{
	}

	public AIPassablePlayer(float dis_player, float dis_gp, Vector2 dir, float pwr, PlayerAI ai_component)
	{
		this.distanceFromPlayer = dis_player;
		this.distanceFromGoalPost = dis_gp;
		this.direction = dir;
		this.power = pwr;
		this.player_ai = ai_component;
		// A candidate is valid only when at least StaticData.minimumAIPassDistance away;
		// the default constructor leaves isValid true.
		this.isValid = (this.distanceFromPlayer >= StaticData.minimumAIPassDistance);
	}
}

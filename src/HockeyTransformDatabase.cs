using UnityEngine;

/// <summary>
/// Maps each player animation state to the stick pose serialized for it.
/// </summary>
public class HockeyTransformDatabase : MonoBehaviour {

	public enum StateType{ 
		idle_with_ball,
		idle_without_ball,
		walk,
		sprint_with_ball,
		sprint_without_ball,
		dribble,
		soft_tackle,
		soft_tackle_forward,
		run_short_pass,
		stand_short_pass,
		long_pass,
		shoot,
		rcv_ball_front,
		rcv_ball_side,
		hard_tackle,
		hard_tackle_user,
		got_tackled
	};

	public HockeyData idle_with_ball;
	public HockeyData idle_without_ball;
	public HockeyData walk;
	public HockeyData sprint_with_ball;
	public HockeyData sprint_without_ball;
	public HockeyData dribble;
	public HockeyData soft_tackle;
	public HockeyData soft_tackle_forward;
	public HockeyData run_short_pass;
	public HockeyData stand_short_pass;
	public HockeyData long_pass;
	public HockeyData shoot;
	public HockeyData rcv_ball_front;
	public HockeyData rcv_ball_side;
	public HockeyData hard_tackle;
	public HockeyData hard_tackle_user;
	public HockeyData got_tackled;

	public HockeyData GetHockeyData(StateType sType)
	{
		switch(sType)
		{
		case StateType.idle_with_ball: return idle_with_ball;
		case StateType.idle_without_ball: return idle_without_ball;
		case StateType.walk: return walk;
		case StateType.sprint_with_ball: return sprint_with_ball;
		case StateType.sprint_without_ball: return sprint_without_ball;
		case StateType.dribble: return dribble;
		case StateType.soft_tackle: return soft_tackle;
		case StateType.soft_tackle_forward: return soft_tackle_forward;
		case StateType.run_short_pass: return run_short_pass;
		case StateType.stand_short_pass: return stand_short_pass;
		case StateType.long_pass: return long_pass;
		case StateType.shoot: return shoot;
		case StateType.rcv_ball_front: return rcv_ball_front;
		case StateType.rcv_ball_side: return rcv_ball_side;
		case StateType.hard_tackle: return hard_tackle;
		case StateType.hard_tackle_user: return hard_tackle_user;
		case StateType.got_tackled: return got_tackled;
		}

		// Any value outside the declared states, such as an integer cast to StateType, falls back
		// to the long_pass pose.
		return long_pass;
	}
}

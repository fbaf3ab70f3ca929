using UnityEngine;

/// <summary>
/// Game-wide settings and tuning values. Distances are in world units on a pitch 22 wide (x) and 32
/// long (z), the user's goal at the low z end; ball speeds are compared squared, as GameBall keeps
/// them.
/// </summary>
public static class StaticData
{
	// Stored by the sound button under "Sound" as 1 or 0; a missing key counts as on.
	public static bool isSoundOn = PlayerPrefs.GetInt("Sound", 1) == 1;

	public static string userTag = "User";
	public static string computerTag = "Computer";

	// Seconds between AI repositioning and active player checks.
	public static float updateRate = 0.5f;

	// Formation grid: 4 columns across by 8 rows along the pitch, cells numbered from 1 row by row
	// from the team's own goal, so cells 1-8 are the defence band and 25-32 the attack band.
	public static int h_nos = 4;
	public static int v_nos = 8;

	// Attack tables: for each cell of the ball carrier, the cells of the three other players.
	// Defence tables: for each cell of the opponent carrier, the cells of all four players. Both are
	// seen from the team's own end; the computer team mirrors them.
	public static int[] teamAttackPositionF22 = new int[] {
		11, 4, 2,   11, 4, 3,   10, 1, 4,   10, 1, 3,	// ball in cells 1-4
		15, 8, 2,   15, 8, 2,   14, 5, 3,   14, 5, 3,	// ball in cells 5-8
		19, 12, 2,   19, 12, 2,   18, 9, 3,   18, 9, 3,	// ball in cells 9-12
		23, 16, 2,   23, 16, 2,   22, 13, 3,   22, 13, 3,	// ball in cells 13-16
		27, 20, 6,   27, 20, 6,   26, 17, 7,   26, 17, 7,	// ball in cells 17-20
		31, 24, 10,   31, 24, 10,   30, 21, 11,   30, 21, 11,	// ball in cells 21-24
		31, 28, 14,   31, 28, 14,   30, 25, 15,   30, 25, 15,	// ball in cells 25-28
		31, 32, 18,   31, 32, 18,   30, 29, 19,   30, 29, 19	// ball in cells 29-32
	};
	public static int[] teamAttackPositionF13 = new int[] {
		11, 8, 2,   11, 8, 3,   10, 5, 4,   10, 5, 3,	// ball in cells 1-4
		15, 12, 2,   15, 12, 2,   14, 9, 3,   14, 9, 3,	// ball in cells 5-8
		19, 16, 2,   19, 16, 2,   18, 13, 3,   18, 13, 3,	// ball in cells 9-12
		23, 20, 6,   23, 20, 6,   22, 17, 7,   22, 17, 7,	// ball in cells 13-16
		27, 24, 10,   27, 24, 10,   26, 21, 11,   26, 21, 11,	// ball in cells 17-20
		31, 28, 14,   31, 28, 14,   30, 25, 15,   30, 25, 15,	// ball in cells 21-24
		31, 32, 18,   31, 32, 18,   30, 29, 19,   30, 29, 19,	// ball in cells 25-28
		31, 32, 22,   31, 32, 22,   30, 29, 23,   30, 29, 23	// ball in cells 29-32
	};
	public static int[] teamAttackPositionF31 = new int[] {
		11, 4, 2,   11, 4, 3,   10, 1, 4,   10, 1, 3,	// ball in cells 1-4
		15, 4, 2,   15, 4, 2,   14, 1, 3,   14, 1, 3,	// ball in cells 5-8
		19, 4, 2,   19, 4, 2,   18, 1, 3,   18, 1, 3,	// ball in cells 9-12
		23, 8, 2,   23, 8, 2,   22, 5, 3,   22, 5, 3,	// ball in cells 13-16
		27, 12, 6,   27, 12, 6,   26, 9, 7,   26, 9, 7,	// ball in cells 17-20
		31, 16, 10,   31, 16, 10,   30, 13, 11,   30, 13, 11,	// ball in cells 21-24
		31, 20, 14,   31, 20, 14,   30, 17, 15,   30, 17, 15,	// ball in cells 25-28
		31, 24, 18,   31, 24, 18,   30, 21, 19,   30, 21, 19	// ball in cells 29-32
	};
	public static int[] teamDefencePositionF22 = new int[] {
		1, 3, 2, 8,   2, 3, 1, 8,   3, 2, 4, 5,   4, 2, 3, 5,	// ball in cells 1-4
		5, 3, 2, 12,   6, 3, 2, 12,   7, 2, 3, 9,   8, 2, 3, 9,	// ball in cells 5-8
		9, 7, 2, 16,   10, 7, 2, 16,   11, 6, 3, 13,   12, 6, 3, 13,	// ball in cells 9-12
		13, 11, 2, 20,   14, 11, 2, 20,   15, 10, 3, 17,   16, 10, 3, 17,	// ball in cells 13-16
		17, 15, 6, 24,   18, 15, 6, 24,   19, 14, 7, 21,   20, 14, 7, 21,	// ball in cells 17-20
		21, 19, 10, 28,   22, 19, 10, 28,   23, 18, 11, 25,   24, 18, 11, 25,	// ball in cells 21-24
		25, 23, 14, 32,   26, 23, 14, 32,   27, 22, 15, 29,   28, 22, 15, 29,	// ball in cells 25-28
		29, 27, 18, 32,   30, 27, 18, 32,   31, 26, 19, 29,   32, 26, 19, 29	// ball in cells 29-32
	};
	public static int[] teamDefencePositionF13 = new int[] {
		1, 4, 11, 2,   2, 4, 11, 3,   3, 1, 10, 4,   4, 1, 10, 3,	// ball in cells 1-4
		5, 8, 15, 2,   6, 8, 15, 2,   7, 5, 14, 3,   8, 5, 14, 3,	// ball in cells 5-8
		9, 12, 19, 2,   10, 12, 19, 2,   11, 9, 18, 3,   12, 9, 18, 3,	// ball in cells 9-12
		13, 16, 23, 2,   14, 16, 23, 2,   15, 13, 22, 3,   16, 13, 22, 3,	// ball in cells 13-16
		17, 20, 27, 6,   18, 20, 27, 6,   19, 17, 26, 7,   20, 17, 26, 7,	// ball in cells 17-20
		21, 24, 31, 10,   22, 24, 31, 10,   23, 21, 30, 11,   24, 21, 30, 11,	// ball in cells 21-24
		25, 28, 31, 14,   26, 28, 31, 14,   27, 25, 30, 15,   28, 25, 30, 15,	// ball in cells 25-28
		29, 32, 31, 18,   30, 32, 31, 18,   31, 29, 30, 19,   32, 29, 30, 19	// ball in cells 29-32
	};
	public static int[] teamDefencePositionF31 = new int[] {
		1, 3, 2, 4,   2, 3, 1, 4,   3, 2, 4, 1,   4, 2, 3, 1,	// ball in cells 1-4
		5, 3, 2, 4,   6, 3, 2, 4,   7, 2, 3, 1,   8, 2, 3, 1,	// ball in cells 5-8
		9, 7, 2, 3,   10, 7, 2, 3,   11, 6, 3, 2,   12, 6, 3, 2,	// ball in cells 9-12
		13, 11, 2, 3,   14, 11, 2, 3,   15, 10, 3, 2,   16, 10, 3, 2,	// ball in cells 13-16
		17, 15, 6, 7,   18, 15, 6, 7,   19, 14, 7, 6,   20, 14, 7, 6,	// ball in cells 17-20
		21, 19, 10, 11,   22, 19, 10, 11,   23, 18, 11, 10,   24, 18, 11, 10,	// ball in cells 21-24
		25, 23, 14, 15,   26, 23, 14, 15,   27, 22, 15, 14,   28, 22, 15, 14,	// ball in cells 25-28
		29, 27, 18, 19,   30, 27, 18, 19,   31, 26, 19, 18,   32, 26, 19, 18	// ball in cells 29-32
	};

	// Ball handling.
	public static float minimumBallDistance = 1f;
	public static float minimumIkRange = 3f;
	public static float minimumBallRecevingVelocity = 225f;
	public static float minimumDistanceForSoftTackling = 1.5f;
	public static float softTackleAngle = 90f;

	// Zones around the ball carrier, from the inside out.
	public static float tackleZoneDistance = 1.5f;
	public static float redZoneDistance = 3f;
	public static float yellowZoneDistance = 5f;

	// Bands around a player in degrees; together they make the full circle.
	public static float frontAngle = 120f;
	public static float rightAngle = 90f;
	public static float backAngle = 60f;
	public static float leftAngle = 90f;

	// Passing: pass power is distance times deltaVelocity, kept between 400 and 500.
	public static float minimumAIPassDistance = 15f;
	public static float minimumShortPassPower = 450f;
	public static float minimumShortPassDistance = 8f;
	public static float deltaVelocity = 30f;
	public static float angleRangeForPassing = 60f;

	// Movement.
	public static float minimumObstackleStoppingDistance = 2f;
	public static float minimumDistanceCoverByWalk = 3f;

	// Goal and circle.
	public static float circleDistance = 7f;
	public static float goalBarOffsetValue = 0.5f;
	public static float minimumVelocityToGoal = 4f;
	public static float maximumHeightForDownDefence = 0.5f;
}

using UnityEngine;

/// <summary>
/// The live model and its seventeen motion rigs, each with the stick in the hand HockeyPosTest
/// looks in (the right for rigs 10, 13, 14 and 15).
/// </summary>
public static class HockeyPosTestScene
{
	const string arm = "soccerplayer2:Hips/soccerplayer2:Spine/soccerplayer2:Spine1/soccerplayer2:Spine2/soccerplayer2:{0}Shoulder/soccerplayer2:{0}Arm/soccerplayer2:{0}ForeArm/soccerplayer2:{0}Hand";

	public static void Build()
	{
		HockeyPosTest test = Layout.Path("HockeyPosTest").AddComponent<HockeyPosTest>();
		test.animator = Layout.Add<Animator>("Model");
		Layout.Path("Model/" + string.Format(arm, "Left") + "/pasted__pCube3");
		Layout.Path("Model/" + string.Format(arm, "Right"));
		test.motions = new Transform[17];
		for(int i = 0; i < test.motions.Length; i++)
		{
			bool right = i == 10 || i == 13 || i == 14 || i == 15;
			Layout.Path("Motions/Motion" + i + "/" + string.Format(arm, right ? "Right" : "Left") + "/pasted__pCube3");
			test.motions[i] = Layout.Path("Motions/Motion" + i).transform;
		}
	}
}

/*
 * Plays the pre-match and goal-celebration cutscenes for the current online match, choosing the
 * male or female animation set by the filmed team's gender. Each play method dresses the
 * animation's model with that team's players and jersey, starts it, and returns its length so the
 * caller can wait that long before resuming.
 */
using UnityEngine;

public class GameCinematics : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it is valid only once this component has awoken.
	/// </summary>
	public static GameCinematics instance;

	public GameObject[] maleCelebrationAnimationList;
	public GameObject[] femaleCelebrationAnimationList;
	public GameObject maleGameStartAnimation;
	public GameObject femaleGameStartAnimation;


	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	public float PlayGameStartAnimation()
	{
		// The start animation always shows the user's team, so SetUpModels is given true.
		Team cameraTeam = GameVariables.onlineMatch.userTeam;
		JerseyData cameraTeamJersey = GameVariables.onlineMatch.userJersey;
		Gender cameraTeamGender = cameraTeam.gender;

		ICinematicAnimation newGameStartAnimation;
		if (cameraTeamGender == Gender.Female) {
			newGameStartAnimation = femaleGameStartAnimation.GetComponent<ICinematicAnimation>();
		} else {
			newGameStartAnimation = maleGameStartAnimation.GetComponent<ICinematicAnimation>();
		}

		GameObject animationModel = newGameStartAnimation.animationModel;
		animationModel.GetComponent<CinematicAnimationModelStyleSet>().SetUpModels (cameraTeam.teamPlayers, cameraTeamJersey, true);

		newGameStartAnimation.PlayAnimation ();
		return newGameStartAnimation.animationLength;
	}

	public float PlayGoalCelebrationAnimation(bool isUserTm)
	{
		int nextAnimationIndex;

		Team cameraTeam;
		JerseyData cameraTeamJersey;

		if (isUserTm) {
			cameraTeam = GameVariables.onlineMatch.userTeam;
			cameraTeamJersey = GameVariables.onlineMatch.userJersey;
		} else {
			cameraTeam = GameVariables.onlineMatch.computerTeam;
			cameraTeamJersey = GameVariables.onlineMatch.computerJersey;
		}

		Gender cameraTeamGender = cameraTeam.gender;
		ICinematicAnimation newCelebrationAnimation;
		
		if (cameraTeamGender == Gender.Female) {
			// Random.Range with int arguments excludes the upper bound, so any entry may be
			// picked; the list must not be empty.
			nextAnimationIndex = Random.Range(0, femaleCelebrationAnimationList.Length);
			newCelebrationAnimation = femaleCelebrationAnimationList[nextAnimationIndex].GetComponent<ICinematicAnimation>();
		} else {
			nextAnimationIndex = Random.Range(0, maleCelebrationAnimationList.Length);
			newCelebrationAnimation = maleCelebrationAnimationList[nextAnimationIndex].GetComponent<ICinematicAnimation>();
		}

		GameObject animationModel = newCelebrationAnimation.animationModel;
		// The same flag that chose the team is passed on to SetUpModels.
		animationModel.GetComponent<CinematicAnimationModelStyleSet>().SetUpModels (cameraTeam.teamPlayers, cameraTeamJersey, isUserTm);

		newCelebrationAnimation.PlayAnimation ();
		return newCelebrationAnimation.animationLength;
	}
}

/*
 * Holds the match scene's shared objects behind one static instance. GameSceneLayout fills every
 * field, and GameManager reads the ball component and the penalty boundary through it.
 */
using UnityEngine;

/// <summary>
/// The game scene's shared references, set in the scene.
/// </summary>
public class ObjectReferenceList : MonoBehaviour {

	/// <summary>
	/// Set in Awake; if two of these exist, whichever wakes last is kept.
	/// </summary>
	public static ObjectReferenceList instance;

	public GameObject theBall;
	public GameBall theBallComponent;
	public Transform userGoalPost;
	public Transform computerGoalPost;
	public GoalKeeperController userGoalKeeper;
	public GoalKeeperController computerGoalKeeper;
	public HockeyTransformDatabase maleHockeyTransformData;
	public HockeyTransformDatabase femaleHockeyTransformData;
	public GameObject playerPrefab_male;
	public GameObject playerPrefab_female;
	public GameObject penaltyTimeBoundary;
	public Transform[] cornerPoints;
	public Transform passDummy;
	public CameraScript gameCamera;
	public GameObject[] randomPoints;

	void Awake()
	{
		instance = this;
	}
}

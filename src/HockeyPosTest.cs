/*
 * For each transform in motions, Start records the local position and rotation of a child found at
 * a fixed bone path, under the right hand for four indices and the left hand for the rest. It also
 * finds that same left-hand child and both hand bones under the animator's object. Update maps
 * seventeen keys to ChangeAnim with values 0 to 16. ChangeAnim sets the animator integer
 * "AnimType" for one frame, then sets it back to -1.
 */
using UnityEngine;
using System.Collections;

public class HockeyPosTest : MonoBehaviour {

	public Animator animator;

	public Transform[] motions;

	/// <summary>
	/// positions and rotations are parallel arrays the same length as motions, and index i holds
	/// the local pose of the child under motions[i].
	/// </summary>
	private Vector3[] positions;
	private Quaternion[] rotations;

	private Transform rightHand;
	private Transform leftHand;
	private Transform thisHockey;

	void Start () 
	{
		positions = new Vector3[motions.Length];
		rotations = new Quaternion[motions.Length];
		Transform hockey;
		// counter tracks the position of motionClip in motions, so it doubles as the index into
		// positions and rotations.
		int counter = 0;
		foreach (Transform motionClip in motions) 
		{
			// Indices 10, 13, 14 and 15 read the child under the right hand, and every other index
			// reads it under the left hand. Each motion transform must have a child at the chosen
			// path, or hockey is null and reading localPosition throws.
			if (counter == 10 || counter == 13 || counter == 14 || counter == 15) 
			{
				hockey = motionClip.FindChild ("soccerplayer2:Hips/soccerplayer2:Spine/soccerplayer2:Spine1/soccerplayer2:Spine2/soccerplayer2:RightShoulder/soccerplayer2:RightArm/soccerplayer2:RightForeArm/soccerplayer2:RightHand/pasted__pCube3");
			} 
			else 
			{
				hockey = motionClip.FindChild ("soccerplayer2:Hips/soccerplayer2:Spine/soccerplayer2:Spine1/soccerplayer2:Spine2/soccerplayer2:LeftShoulder/soccerplayer2:LeftArm/soccerplayer2:LeftForeArm/soccerplayer2:LeftHand/pasted__pCube3");
			}
			positions [counter] = hockey.localPosition;
			rotations [counter] = hockey.localRotation;
			counter++;
		}

		// thisHockey uses the left-hand path only, whatever pose is stored per index.
		thisHockey = animator.gameObject.transform.FindChild ("soccerplayer2:Hips/soccerplayer2:Spine/soccerplayer2:Spine1/soccerplayer2:Spine2/soccerplayer2:LeftShoulder/soccerplayer2:LeftArm/soccerplayer2:LeftForeArm/soccerplayer2:LeftHand/pasted__pCube3");
		leftHand = animator.gameObject.transform.FindChild ("soccerplayer2:Hips/soccerplayer2:Spine/soccerplayer2:Spine1/soccerplayer2:Spine2/soccerplayer2:LeftShoulder/soccerplayer2:LeftArm/soccerplayer2:LeftForeArm/soccerplayer2:LeftHand");
		rightHand = animator.gameObject.transform.FindChild ("soccerplayer2:Hips/soccerplayer2:Spine/soccerplayer2:Spine1/soccerplayer2:Spine2/soccerplayer2:RightShoulder/soccerplayer2:RightArm/soccerplayer2:RightForeArm/soccerplayer2:RightHand");
	}

	void OnGUI () 
	{
		// Changes the label style of the current GUI skin on each OnGUI call, and no label is
		// drawn here.
		GUI.skin.label.normal.textColor = Color.black;
		GUI.skin.label.fontSize = 20;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each key is checked separately, so keys pressed in the same frame each start a
		// coroutine. For example, with A and S together, AnimType is set to 0, then to 1, and
		// later reset to -1.
		if (Input.GetKeyDown (KeyCode.A)) 
		{
			StartCoroutine (ChangeAnim (0));
		}
		if (Input.GetKeyDown (KeyCode.S)) 
		{
			StartCoroutine (ChangeAnim (1));
		}
		if (Input.GetKeyDown (KeyCode.D)) 
		{
			StartCoroutine (ChangeAnim (2));
		}
		if (Input.GetKeyDown (KeyCode.F)) 
		{
			StartCoroutine (ChangeAnim (3));
		}
		if (Input.GetKeyDown (KeyCode.G)) 
		{
			StartCoroutine (ChangeAnim (4));
		}
		if (Input.GetKeyDown (KeyCode.H)) 
		{
			StartCoroutine (ChangeAnim (5));
		}
		if (Input.GetKeyDown (KeyCode.J)) 
		{
			StartCoroutine (ChangeAnim (6));
		}
		if (Input.GetKeyDown (KeyCode.K)) 
		{
			StartCoroutine (ChangeAnim (7));
		}
		if (Input.GetKeyDown (KeyCode.L)) 
		{
			StartCoroutine (ChangeAnim (8));
		}
		if (Input.GetKeyDown (KeyCode.Z)) 
		{
			StartCoroutine (ChangeAnim (9));
		}
		if (Input.GetKeyDown (KeyCode.X)) 
		{
			StartCoroutine (ChangeAnim (10));
		}
		if (Input.GetKeyDown (KeyCode.C)) 
		{
			StartCoroutine (ChangeAnim (11));
		}
		if (Input.GetKeyDown (KeyCode.V)) 
		{
			StartCoroutine (ChangeAnim (12));
		}
		if (Input.GetKeyDown (KeyCode.B)) 
		{
			StartCoroutine (ChangeAnim (13));
		}
		if (Input.GetKeyDown (KeyCode.N)) 
		{
			StartCoroutine (ChangeAnim (14));
		}
		if (Input.GetKeyDown (KeyCode.M)) 
		{
			StartCoroutine (ChangeAnim (15));
		}
		if (Input.GetKeyDown (KeyCode.Q)) 
		{
			StartCoroutine (ChangeAnim (16));
		}
	}

	IEnumerator ChangeAnim (int i) 
	{
		// i is in place for this frame's animation update, and after the frame ends it returns to
		// -1, so the same value is not picked up again on later frames.
		animator.SetInteger ("AnimType", i);
		yield return new WaitForEndOfFrame ();
		animator.SetInteger ("AnimType", -1);
	}
}

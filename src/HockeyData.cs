/*
 * Caches the hockey stick's local rotation and position inside one character model. They are read
 * on the first Get call from the stick under the left hand, or else the right hand.
 */
using UnityEngine;


[System.Serializable]
public class HockeyData
{
	public enum Hand{Left, Right};
	public Hand hand;
	
	public Transform model;

	Quaternion rotation;
	Vector3    position;

	bool isInitialized = false;


	void Initialize()
	{
		Transform lHand = model.FindChild("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:LeftShoulder/mixamorig:LeftArm/mixamorig:LeftForeArm/mixamorig:LeftHand");
		
		Transform rHand = model.FindChild("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:RightShoulder/mixamorig:RightArm/mixamorig:RightForeArm/mixamorig:RightHand");
		
		// The stick must be a child of one of the two hand bones for Initialize to find it.
		Transform stick = lHand.FindChild("pasted__pCube3");
		if(stick == null)
		{
			stick = rHand.FindChild("pasted__pCube3");
		}
		rotation = stick.localRotation;
		position = stick.localPosition;

		isInitialized = true;
	}

	public Quaternion GetRotation()
	{
		if(!isInitialized)
		{
			Initialize();
		}
		return rotation;
	}

	public Vector3 GetPosition()
	{
		if(!isInitialized)
		{
			Initialize();
		}

		return position;
	}
}

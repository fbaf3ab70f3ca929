using UnityEngine;

public class SmoothFollow : MonoBehaviour {

	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	/// <summary>
	/// The damping values multiply Time.deltaTime to give the lerp factor, so a value of 3 at 60
	/// fps closes about 5% of the gap each frame.
	/// </summary>
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
    public float positionDamping = 3.0f;
    public bool positionDamp = true;
   
    public float minPos_x = 0;
    public float minPos_y = 0;

    public float maxPos_x = 1.0f;
    public float maxPos_y = 1.0f;

    void LateUpdate() {
		// Early out if we don't have a target
		if (!target)
			return;
		
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		Vector3 wantedPosition = target.position;
		    

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		Vector3 currentPosition = transform.position;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        
        currentPosition = Vector3.Lerp(currentPosition, wantedPosition, positionDamping * Time.deltaTime);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
        

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target

        if(positionDamp)
            transform.position = currentPosition;
        else
            transform.position = target.position;

        // If the camera is closer than distance, it is pushed back along its own back axis by the
        // shortfall.
        float distDiff = Vector3.Distance(transform.position, target.position);
        if (distDiff < distance)
        {
            transform.Translate(Vector3.back * (distance - distDiff));
        }

        Vector3 camFinalPos = transform.position;
        camFinalPos.y = currentHeight;

        // minPos_y and maxPos_y limit world z, not y; height is set separately through
        // currentHeight.
        camFinalPos.x = Mathf.Clamp(camFinalPos.x, minPos_x, maxPos_x);
        camFinalPos.z = Mathf.Clamp(camFinalPos.z, minPos_y, maxPos_y);

        transform.position = camFinalPos;
    }

    private Vector3 LerpVector3(Vector3 from, Vector3 to, float t)
    {
        Vector3 currPos = Vector3.zero;
        currPos.x = Mathf.Lerp(from.x, to.x, t);
        currPos.y = Mathf.Lerp(from.y, to.y, t);
        currPos.z = Mathf.Lerp(from.z, to.z, t);
        return currPos;
    }
}

/*
 * Drives the match camera. In front and back views it smoothly follows the target in z (at offset)
 * and x. In the two side views it follows in z and in x at sideoffset. Both are clamped to the
 * limits of the active view. While the ball is held, it follows the root of whoever holds it. The
 * four views come from a front/side choice saved in PlayerPrefs key "camera" (0 front, 1 side) and
 * from firstHalfCamera. Each switch method sets the rotation, height, offset sign and limits.
 * During halftime, following stops and the camera drifts back and forth in z.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public static CameraScript instance = null;

    //Target this camera will follow.
    public Transform target;

    //Amount to e offset from the target position on the z axis.
    public float offset = 5f;
    public float sideoffset = 3f;

    /// <summary>
    /// The front and back limit pairs below are copied into the active
    /// max_cameraMove/min_cameraMove by the matching switch method. Changing them has effect on the
    /// next switch.
    /// </summary>
    public float max_cameraMove_front = 1.7f;

    public float min_cameraMove_front = -13.77f;

    public float max_cameraMove_back = 15.1f;

    public float min_cameraMove_back = -1.8f;

    // Left side camera co-ordinate
    public float max_leftsidecameraMovex = -8f;

    public float min_leftsidecameraMovex = -13.03f;

    // Right side camera co-ordinate
    public float max_rightsidecameraMovex = 13.4f;

    public float min_rightsidecameraMovex = 7.8f;

    /// <summary>
    /// Active limits, read by Update. They are overwritten in Start and by every view switch.
    /// </summary>
    float max_cameraMove = 1.7f;

    float min_cameraMove = -13.44f;

    float max_sidecameraMovex = -8f;

    float min_sidecameraMovex = -13.03f;

    /// <summary>
    /// The side views share one z range, but each side uses its own x range.
    /// </summary>
    public float max_sidecameraMove = 9f;

    public float min_sidecameraMove = -9f;

    /// <summary>
    /// The x clamp in front and back views. With both at 1, the followed x is pinned to 1 unless
    /// set otherwise in the inspector.
    /// </summary>
    public float min_cameraMovex = 1f;
    public float max_cameraMovex = 1f;

    // data variable
    int cameraView = 1, sign = 1; //1- front view, 2- left side view, 3- back view, 4- right side view

    bool canFollow = true; //For the initial camera animation.
    bool idleCameraMove = false;
    bool firstHalfCamera = true;

    /// <summary>
    /// SmoothDamp keeps its speed state in velocity (z) and velocityX (x) between frames.
    /// </summary>
    float velocity;

    Vector3 velocity3d = Vector3.zero;
    
    CameraViewType camViewType;

    public float velocityX;
    
    /// <summary>
    /// The view active before a penalty, restored by ResetCameraFromPenalty.
    /// </summary>
    private CameraViewType savedcameraViewType;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Seeds the active limits with the front z and left-side x values, matching a first-half
        // start.
        max_cameraMove = max_cameraMove_front;
        min_cameraMove = min_cameraMove_front;

        max_sidecameraMovex = max_leftsidecameraMovex;
        min_sidecameraMovex = min_leftsidecameraMovex;
    }

    public void LoadSavedCamera()
    {
        // With no saved choice, the front view is used.
        int _savedCamera = PlayerPrefs.GetInt("camera", 0);

        if (_savedCamera == 0)
        {
            ChangeCameraViewType(CameraViewType.FrontCamera);
        }
        else {
            ChangeCameraViewType(CameraViewType.SideCamera);
        }
    }

    void Update()
    {
        if (target && canFollow)
        {
            Vector3 _pos = this.transform.position;

            Transform _target = target;

            // A held ball makes the camera follow the holder's root object instead of target.
            if(ObjectReferenceList.instance.theBallComponent.IsBallParentless()==false)
            {
                _target = ObjectReferenceList.instance.theBall.transform.root;
            }

            if (cameraView == 1 || cameraView == 3)
            {
                // Max speed is the size of the remaining z gap divided by 0.1, so a 3 unit gap
                // either way allows 30 units/s. The sign of offset puts the camera below the
                // target in z for the front view and above it for the back view.
                float z = Mathf.Clamp(Mathf.SmoothDamp(this.transform.position.z, _target.position.z - offset, ref velocity, 0.75f, Mathf.Abs(_target.position.z - offset - this.transform.position.z) / 0.1f), min_cameraMove, max_cameraMove);

                float x = Mathf.Clamp(Mathf.SmoothDamp(this.transform.position.x, _target.position.x, ref velocityX, 0.75f, Mathf.Abs(_target.position.x - this.transform.position.x) / 0.1f), min_cameraMovex, max_cameraMovex);

                _pos.z = z;
                _pos.x = x;
                this.transform.position = _pos;
            }
            else
            {
                // SmoothStep eases the fraction t. At 60 fps t is 0.2, so the camera closes 0.104
                // of the gap each frame. Slow frames with t at or above 1 snap it to the target.
                float z = Mathf.Clamp(Mathf.SmoothStep(this.transform.position.z, _target.position.z, 12f * Time.deltaTime), min_sidecameraMove, max_sidecameraMove);

                // The sign of sideoffset, set by the side switch methods, keeps the camera on its
                // own side of the target.
                float x = Mathf.Clamp(Mathf.SmoothStep(this.transform.position.x, _target.position.x - sideoffset, 12f * Time.deltaTime), min_sidecameraMovex, max_sidecameraMovex);

                _pos.z = z;
                _pos.x = x;
                //SmoothStep gives a smoother motion as it is a falloff curve.
                this.transform.position = _pos;
            }
        }
        //Manages camera moving and clamping position. for halftime only
        else if (idleCameraMove)
        {
            //Stop camera at certain positions.

            if (cameraView == 1 || cameraView == 3)
            {
                // At halftime the camera drifts at 2 units/s along the world z axis and reverses
                // once it passes the active z limits.
                if (this.transform.position.z < min_cameraMove)
                {
                    sign = 1;
                }
                else if (this.transform.position.z > max_cameraMove)
                {
                    sign = -1;
                }
            }
            else {
                // The side views bounce between the shared side z limits.
                if (this.transform.position.z < min_sidecameraMove)
                {
                    sign = 1;
                }
                else if (this.transform.position.z > max_sidecameraMove)
                {
                    sign = -1;
                }
            }

            //Converts direction to correct values. 1 = forwards . -1 = backwards.
            this.transform.Translate(0, 0, 2 * Time.deltaTime * sign, Space.World);
        }
    }

    /// <summary>
    /// True stops following, starts the drift and recentres x for the current view. False resumes
    /// following and stops the drift.
    /// </summary>
    public void MoveCameraForHalfTime(bool forFirstTime = true)
    {
        if (forFirstTime)
        {
            canFollow = false;
            idleCameraMove = true;
            Vector3 _pos = this.transform.position;

            if (cameraView == 1 || cameraView == 3)
            {
                _pos.x = 0f;
            }
            else
            {
                _pos.x = -2f;
            }

            this.transform.position = _pos;
        }
        else
        {
            canFollow = true;
            idleCameraMove = false;
        }
    }

    /// <summary>
    /// Toggles between front and side and saves the choice, so LoadSavedCamera restores it.
    /// </summary>
    public void ChangeCameraView()
    {
        if(camViewType == CameraViewType.FrontCamera)
        {
            ChangeCameraViewType(CameraViewType.SideCamera);
            PlayerPrefs.SetInt("camera", 1);
        }
        else
        {
            ChangeCameraViewType(CameraViewType.FrontCamera);
            PlayerPrefs.SetInt("camera", 0);
        }
    }

    /// <summary>
    /// Penalties always use the front or back view. Calling this twice before a reset overwrites
    /// the saved view with the front one.
    /// </summary>
    public void SwitchToPenaltyCamera()
    {
        savedcameraViewType = camViewType;
        ChangeCameraViewType(CameraViewType.FrontCamera);
    }

    public void ResetCameraFromPenalty()
    {
        camViewType = savedcameraViewType;
        ChangeCameraViewType(camViewType);
    }

    /// <summary>
    /// Front versus side comes from viewType. First versus second half picks the concrete view:
    /// front or back, left or right.
    /// </summary>
    void ChangeCameraViewType(CameraViewType viewType)
    {
        camViewType = viewType;

        if(viewType == CameraViewType.FrontCamera)
        {
            if (firstHalfCamera)
            {
                SwitchCameraToFrontView();
            }
            else
            {
                SwitchCameraToBackView();
            }
        }
        else
        {
            if (firstHalfCamera)
            {
                SwitchCameraToLeftSideView();
            }
            else
            {
                SwitchCameraToRightSideView();
            }
        }
    }

    /// <summary>
    /// Swaps to the opposite end. Nothing in this class sets firstHalfCamera back to true, so later
    /// view changes keep to the back and right views.
    /// </summary>
    public void ChangeCameraAfterHalfTime()
    {
        firstHalfCamera = false;

        if (camViewType == CameraViewType.FrontCamera)
        {
            SwitchCameraToBackView();
        }
        else
        {
            SwitchCameraToRightSideView();
        }
    }

    void SwitchCameraToLeftSideView()
    {
        cameraView = 2;

        Quaternion _camRot = transform.rotation;

        Vector3 _vector = _camRot.eulerAngles;
        _vector.y = 90;
        _vector.x = 48.3f;
        _camRot.eulerAngles = _vector;

        transform.rotation = _camRot;

        Vector3 _pos = transform.position;
        _pos.y = 9.5f;
        transform.position = _pos;

        // A positive sideoffset puts the camera at target x minus the offset. The right view
        // negates it to keep the camera on the other side.
        sideoffset = Mathf.Abs(sideoffset);

        // changing x limit
        max_sidecameraMovex = max_leftsidecameraMovex;
        min_sidecameraMovex = min_leftsidecameraMovex;

        CrowdManager.instance.ChangeCrowdCollection(cameraView);
    }

    void SwitchCameraToRightSideView()
    {
        cameraView = 4;

        Quaternion _camRot = transform.rotation;

        Vector3 _vector = _camRot.eulerAngles;
        _vector.y = 270;
        _vector.x = 48.3f;

        _camRot.eulerAngles = _vector;

        transform.rotation = _camRot;

        Vector3 _pos = transform.position;
        _pos.y = 9.5f;
        transform.position = _pos;

        sideoffset = Mathf.Abs(sideoffset) * -1f;

        // changing x limit
        max_sidecameraMovex = max_rightsidecameraMovex;
        min_sidecameraMovex = min_rightsidecameraMovex;

        CrowdManager.instance.ChangeCrowdCollection(cameraView);
    }

    void SwitchCameraToFrontView()
    {
        cameraView = 1;
        Quaternion _camRot = transform.rotation;
        Vector3 _vector = _camRot.eulerAngles;
        _vector.y = 0;
        _vector.x = 68.3f;
        _camRot.eulerAngles = _vector;
        transform.rotation = _camRot;
        Vector3 _pos = transform.position;
        _pos.y = 11.5f;
        _pos.x = -0.58f;
        transform.position = _pos;
        offset = Mathf.Abs(offset);
        // changing z limit
        max_cameraMove = max_cameraMove_front;
        min_cameraMove = min_cameraMove_front;

        CrowdManager.instance.ChangeCrowdCollection(cameraView);
    }

    void SwitchCameraToBackView()
    {
        cameraView = 3;

        Quaternion _camRot = transform.rotation;

        Vector3 _vector = _camRot.eulerAngles;
        
        _vector.y = 180;
        _vector.x = 68.3f;

        _camRot.eulerAngles = _vector;

        transform.rotation = _camRot;

        Vector3 _pos = transform.position;

        _pos.y = 11.5f;
        _pos.x = -0.58f;
        transform.position = _pos;

        // A negative offset makes the follow target z minus offset, which lies beyond the target
        // from the back end.
        offset = -1 * Mathf.Abs(offset);

        // changing z limit
        max_cameraMove = max_cameraMove_back;
        min_cameraMove = min_cameraMove_back;

        CrowdManager.instance.ChangeCrowdCollection(cameraView);
    }

    /// <summary>
    /// Returns 1 to 4, as listed at the cameraView field.
    /// </summary>
    public int GetCameraViewNum()
    {
        return cameraView;
    }
    

    void OnGUI()
    {
    }

}

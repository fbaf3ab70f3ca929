/*
 * Keeps the hand-held stick model posed to match the player's animation. Initialize finds both
 * hand bones of the rig and the stick under one of them. Each frame, Update watches layer 0 of the
 * Animator. When a transition heads into a new named state, it maps that state to a
 * HockeyTransformDatabase.StateType. ChangeHockeyState then takes the gender-specific HockeyData
 * for that state, moves the stick to the left or right hand, and sets its local position and
 * rotation. Nothing happens until Initialize has run.
 */
using UnityEngine;

public class AnimationTweaker : MonoBehaviour
{
    public bool showDebug;
    /// <summary>
    /// Guards Update, since animator, the hands and the stick are only assigned in Initialize.
    /// </summary>
    private bool isInitialized = false;
    private Transform rightHand, leftHand;
    private Transform thisHockey;
    private Animator animator;
    /// <summary>
    /// The last next-state hash acted on. It starts at -1 so the first transition is always
    /// handled. A later transition into the same state as the previous one is skipped and does not
    /// reapply the pose.
    /// </summary>
    private int prevHash = -1;

    private Gender gender;

    void Start()
    {
        // Needs a PlayerAI on the same object to read the gender. Initialize is public, so it can
        // also be called directly with another model.
        Initialize(transform, gameObject.GetComponent<PlayerAI>().thisPlayer.gender);
    }

    public void Initialize(Transform playerModel, Gender g)
    {
        gender = g;
        animator = playerModel.GetComponent<Animator>();

        // Full paths from the model root through the rig bones. If the rig is named differently,
        // FindChild returns null, and the stick lookup on the next lines fails.
        leftHand = playerModel.FindChild("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:LeftShoulder/mixamorig:LeftArm/mixamorig:LeftForeArm/mixamorig:LeftHand");
        rightHand = playerModel.FindChild("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:RightShoulder/mixamorig:RightArm/mixamorig:RightForeArm/mixamorig:RightHand");

        // The stick is searched for directly under the left hand first, then under the right hand,
        // so it is found whichever hand holds it at start.
        thisHockey = leftHand.FindChild("pasted__pCube3");

        if (thisHockey == null)
        {
            thisHockey = rightHand.FindChild("pasted__pCube3");
        }

        isInitialized = true;
    }

    void Update()
    {
        if (isInitialized)
        {
            // Only transitions are watched. A state entered without a transition, or on another
            // layer, does not move the stick.
            if (animator.IsInTransition(0))
            {
                if (animator.GetNextAnimatorStateInfo(0).shortNameHash != prevHash)
                {
                    prevHash = animator.GetNextAnimatorStateInfo(0).shortNameHash;

                    // States are matched by short name hash. A next state not listed here still
                    // updates prevHash but leaves the stick where it is.
                    if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("Idle_WithBall"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.idle_with_ball);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("Idle_WithoutBall"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.idle_without_ball);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("Sprint_WithBall"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.sprint_with_ball);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("Sprint_WithoutBall"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.sprint_without_ball);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("Walk"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.walk);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("softTackleForward"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.soft_tackle_forward);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("StandingShortPass"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.stand_short_pass);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("RunningShortPass"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.run_short_pass);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("Dribble_old"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.dribble);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("Shoot"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.shoot);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("PushPass"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.long_pass);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("SoftTackle"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.soft_tackle);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("receive_front"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.rcv_ball_front);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("receive_Side"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.rcv_ball_side);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("HardTackle"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.hard_tackle);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("hard_tackle_old"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.hard_tackle_user);
                    }
                    else if (animator.GetNextAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("GotTackled"))
                    {
                        ChangeHockeyState(HockeyTransformDatabase.StateType.got_tackled);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Depends on ObjectReferenceList.instance holding both HockeyTransformDatabase objects, and on
    /// GetHockeyData returning data for every state passed in.
    /// </summary>
    private void ChangeHockeyState(HockeyTransformDatabase.StateType state)
    {
        // getting hockey data according to gender orientation
        HockeyData _hockeyData = null;

        // Any gender other than Male uses the female data.
        if (gender == Gender.Male)
        {
            _hockeyData = ObjectReferenceList.instance.maleHockeyTransformData.GetHockeyData(state);
        }
        else {
            _hockeyData = ObjectReferenceList.instance.femaleHockeyTransformData.GetHockeyData(state);
        }

        // checking to replace hockey shift
        if (_hockeyData.hand == HockeyData.Hand.Left)
        {
            // Reparenting keeps the stick's world pose for the moment. The two lines after the if
            // then overwrite its local pose relative to the new hand.
            thisHockey.transform.parent = leftHand;
        }
        else {
            thisHockey.transform.parent = rightHand;
        }

        // tweaking hockey
        thisHockey.transform.localPosition = _hockeyData.GetPosition();
        thisHockey.transform.localRotation = _hockeyData.GetRotation();
    }
}

/*
 * Watches for the ball leaving play. In every frame where the ball lies outside the field rect and
 * outside both goal bar rects, it reports to the Referee. The reported spot is one locked point on
 * the field edge. Initialize must be called first, to read the field and ball and build the goal
 * bar rects. After the Referee accepts an out event, isInverseChecking is set, and that stops
 * checking until other code clears it. Penalty shootouts also end the shot and pause checks for
 * three seconds.
 */
using UnityEngine;
using System.Collections;

public class BallOutSideBoundary : MonoBehaviour
{
    public static BallOutSideBoundary instance = null;
    internal bool isInverseChecking = false;
    bool isInitialized = false, isPositionLocked = false;
    FieldRect fRect;
    public Transform goal_bar1;
    public Transform goal_bar2;
    FieldRect goal_bar1_rect, goal_bar2_rect;
    GameObject ball;
    float offset;

    Vector3 ballOutPosition = Vector3.zero;

    void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
        offset = StaticData.goalBarOffsetValue;
        fRect = GameManager.instance.field;

        ball = ObjectReferenceList.instance.theBall;
        // The rect is the bar's footprint from position and localScale, padded by offset on every
        // side. For a bar at x 50 with scale x 2 and offset 0.5, it spans x 48.5 to 51.5.
        goal_bar1_rect = new FieldRect(goal_bar1.position.x - goal_bar1.localScale.x / 2f - offset, goal_bar1.position.z - goal_bar1.localScale.z / 2f - offset, goal_bar1.localScale.x + offset * 2f, goal_bar1.localScale.z + offset * 2f);

        goal_bar2_rect = new FieldRect(goal_bar2.position.x - goal_bar2.localScale.x / 2f - offset, goal_bar2.position.z - goal_bar2.localScale.z / 2f - offset, goal_bar2.localScale.x + offset * 2f, goal_bar2.localScale.z + offset * 2f);

        isInitialized = true;
    }

    /// <summary>
    /// While true, Update skips all checks. TemporayCheckOff sets it and clears it after 3 seconds.
    /// </summary>
    bool tempCheckOff = false;

    IEnumerator TemporayCheckOff()
    {
        tempCheckOff = true;
        yield return new WaitForSeconds(3f);
        tempCheckOff = false;
    }

    void Update()
    {
        // No ball is out in the half-time break.
        if (tempCheckOff || Referee.instance.isHalfTimeWorking)
        {
            return;
        }

        if (isInitialized)
        {
            // visualizing boundaries

            // left bar rect

            GameManager.DrawRect(goal_bar1_rect, Color.black);

            // right bar rect
            GameManager.DrawRect(goal_bar2_rect, Color.yellow);

            // A ball over a goal bar area is not out, even though it is outside fRect.
            if (isInverseChecking == false && !fRect.Contains(ball.transform.position) && !goal_bar1_rect.Contains(ball.transform.position) && !goal_bar2_rect.Contains(ball.transform.position))
            {
                if (GameManager.instance.isPenaltyShoot)
                {
                    Referee.instance.JobsToDoAfterPenaltyShoot(false, "Ball outside boundary", false);
                    // Setting the flag here also skips any later check in this frame's handling.
                    // The coroutine sets it again and clears it after the wait.
                    tempCheckOff = true;
                    StartCoroutine(TemporayCheckOff());
                }

                FieldRect.RespectivePosition rPos = fRect.GetRespectivePosition(ball.transform.position);

                // locking the ball position
                if (!isPositionLocked)
                {
                    // The first out position is kept until the Referee accepts the event. Frames
                    // that retry all report the same point, not where the ball has since rolled.
                    isPositionLocked = true;
                    ballOutPosition = fRect.GetNearestPoint(ball.transform.position, 0.1f);
                }

                // If this returns false, the same locked position is offered again next frame. On
                // acceptance, the lock is released for the next out event.
                if (Referee.instance.RegisterBallOutsideBoundaryEvent(ballOutPosition, rPos))
                {
                    isInverseChecking = true;
                    isPositionLocked = false;
                }
            }
        }
    }
}

/*
 * Static position helpers: a distance on the ground plane, and a clockwise bearing from one
 * transform to another target.
 */
using UnityEngine;

public class RelativePosition {

    /// <summary>
    /// Drops height from both points, so only the horizontal separation counts.
    /// </summary>
    public static float Find2dDistance(Vector3 pos1, Vector3 pos2)
    {
        pos1.y = 0;
        pos2.y = 0;

        return Vector3.Distance(pos1, pos2);
    }

    /// <summary>
    /// Returns a clockwise bearing from 0 to 360 in the local frame of respectiveTransfrom: ahead
    /// is 0, right 90, behind 180, left 270. The angle uses the full local vector, so height
    /// affects it.
    /// </summary>
    public static float FindRespectiveAngle(Transform respectiveTransfrom, Transform targetTransform)
    {
        bool zSign = true;
        bool xSign = true;
        float angle = 0.0f;

        Vector3 trans = respectiveTransfrom.InverseTransformPoint(targetTransform.position);
        if (Vector3.Dot(Vector3.forward, trans) > 0)
        {
            zSign = true;
        }
        else
        {
            zSign = false;
        }

        if (Vector3.Dot(Vector3.right, trans) > 0)
        {
            xSign = true;
        }
        else
        {
            xSign = false;
        }

            if (zSign == true)
            {
                angle = Vector3.Angle(Vector3.forward, trans);
                if (xSign == false)
                    angle = 360 - angle;
            }
            else
            {
                angle = Vector3.Angle(Vector3.back, trans);
                if (xSign == true)
                    angle = 180 - angle;
                else
                    angle = 180 + angle;
            }

        return angle;
    }
}

/*
 * Shows this object's renderer on the ball while the ball is free or carried under a
 * computer-tagged root, and hides it whenever the user's side holds it.
 */
using UnityEngine;

public class BallIndicator : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        if (ObjectReferenceList.instance.theBall.transform.parent == null || ObjectReferenceList.instance.theBall.transform.root.tag == StaticData.computerTag)
        {
            GetComponent<Renderer>().enabled = true;

            // moving to ball position
            transform.position = ObjectReferenceList.instance.theBall.transform.position;
        }
        else {
            GetComponent<Renderer>().enabled = false;
        }
    }
}

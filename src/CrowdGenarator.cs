using UnityEngine;

public class CrowdGenarator : MonoBehaviour
{
    // space b/w two object
    public float spacing;

    // number of time to be produce
    public int no;

    public Direction toDirection;


    void Start()
    {
        // self object
        GameObject _selfObject = this.gameObject;

        for (int _i = 0; _i < no; _i++)
        {
            // The copy is made with identity rotation, so Translate moves it along world z or x.
            // Copy i sits i * spacing away, and copy 0 overlaps the original.
            GameObject _newObj = Instantiate(_selfObject, _selfObject.transform.position, Quaternion.identity) as GameObject;

            // transform
            if (toDirection == Direction.Forward)
            {
                _newObj.transform.Translate(Vector3.forward * _i * spacing);
            }
            else
            {
                _newObj.transform.Translate(Vector3.right * _i * spacing);
            }

            // rotation
            _newObj.transform.rotation = _selfObject.transform.rotation;

            // parenting
            _newObj.transform.parent = _selfObject.transform.parent;

            // destroying CrowdGenarator script on the copy so it does not generate again
            Destroy(_newObj.GetComponent<CrowdGenarator>());
        }
    }

    void Update()
    {

    }
}

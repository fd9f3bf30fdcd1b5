/*
 * Sets objectToMove's height from this object's z position. Each frame, the z's fraction between
 * minParentObject and maxParentObject, both captured at Start, is mapped onto the y range from
 * minForObject to goalForObject, which is read fresh. Only directionToMoveObject 1 together with
 * directionToMoveParent 2 does anything.
 */
using UnityEngine;

public class MoveWithMe : MonoBehaviour
{
    public GameObject objectToMove;
    public GameObject minForObject;
    public GameObject goalForObject;
    public GameObject minParentObject;
    public GameObject maxParentObject;
    public int directionToMoveObject;
    public int directionToMoveParent;
    Vector3 direction;
    float compareThisPosition;
    float minParent;
    float maxParent;
    public GameObject bigParent;
    // Start is called before the first frame update
    void Start()
    {
        if(directionToMoveObject == 1)
        {
            direction = new Vector3(0, 1, 0);
        }

        if (directionToMoveParent == 2)
        {
            compareThisPosition = transform.position.z;
            minParent = minParentObject.transform.position.z;
            maxParent = maxParentObject.transform.position.z;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(directionToMoveParent == 2)
        {
            // Example: with min z 0, max z 2 and current z 1.5, progress is 0.75, and a y range of
            // 1 to 3 gives newY 2.5. Progress isn't clamped, so a z beyond the range carries y
            // past either end.
            float progress = (transform.position.z-minParent)/(maxParent-minParent);
            if (directionToMoveObject == 1)
            {
                float newY = (progress) * (goalForObject.transform.position.y-minForObject.transform.position.y)+minForObject.transform.position.y;
                objectToMove.transform.position = new Vector3(objectToMove.transform.position.x, newY, objectToMove.transform.position.z);
                // bigParent's SpinningJennyParent is told every frame whether progress is above
                // 0.9.
                if (progress > 0.9f)
                {
                    bigParent.GetComponent<SpinningJennyParent>().kopplinPlace();
                }else
                {
                    bigParent.GetComponent<SpinningJennyParent>().kopplingOutOfPlace();
                }
            }

        }
    }
}

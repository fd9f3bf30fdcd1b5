/*
 * Makes child follow this object using an offset taken at Start and reapplied each Update. The
 * offset can be a Euler-angle offset, a full position offset, or one on a single axis. With
 * specialKugg, the position offset is captured 0.1 s later through followSoon, and the child is
 * left alone until then.
 */
using UnityEngine;


public class FollowMeScript : MonoBehaviour
{

    public bool followRotation;
    public bool followPosition;
    private Vector3 offset;

    private float offsetOneValue;

    public GameObject child;

    public bool specialKugg;
    private bool ok;

    /// <summary>
    /// 0, 1 and 2 select x, y and z. Any other value leaves the child untouched in single-axis
    /// mode.
    /// </summary>
    public int directionToFollow; 

    public bool followOnlyOneDirection;

	// Use this for initialization
	void Start()
    {
        if (!followOnlyOneDirection)
        {
            // Rotation takes precedence when both followRotation and followPosition are set.
            if (followRotation)
            {
                offset = child.transform.eulerAngles - transform.eulerAngles;
            }
            else if (followPosition)
            {
                if (specialKugg)
                {
                    // Until followSoon runs and sets ok, Update does not move the child in this
                    // mode.
                    Invoke("followSoon", 0.1f);


                }
                else
                {
                    offset = child.transform.position - transform.position;
                }
            }
        }
        //followOnlyOneDirection
        else
        {
            if (directionToFollow == 0)
            {
                offsetOneValue = child.transform.position.x - transform.position.x;
            }
            else if(directionToFollow == 1)
            {
                offsetOneValue = child.transform.position.y - transform.position.y;
            }
            else if(directionToFollow == 2)
            {
                offsetOneValue = child.transform.position.z - transform.position.z;

            }


        }

	}

    public void followSoon()
    {
        offset = child.transform.position - transform.position;
        ok = true;

    }
	
	// Update is called once per frame
	void Update()
    {
        if (!followOnlyOneDirection)
        {
            if (followRotation)
            {
                // Euler components are added one by one, so each axis keeps a fixed angle
                // difference from this object.
                child.transform.eulerAngles = transform.eulerAngles + offset;
            }
            else if (followPosition && !specialKugg)
            {
                child.transform.position = transform.position + offset;
            }
            else if (followPosition && specialKugg && ok)
            {
                child.transform.position = transform.position + offset;
            }
        }
        else
        {
            if (directionToFollow == 0)
            {
                // Only the chosen axis is driven. The child keeps its own values on the other two.
                child.transform.position = new Vector3(transform.position.x + offsetOneValue, child.transform.position.y, child.transform.position.z);
            }
            else if(directionToFollow == 1)
            {
                child.transform.position = new Vector3(child.transform.position.x, transform.position.y + offsetOneValue, child.transform.position.z);

            }
            else if(directionToFollow == 2)
            {
                child.transform.position = new Vector3(child.transform.position.x, child.transform.position.y, transform.position.z + offsetOneValue);
            }

        }

	}
}

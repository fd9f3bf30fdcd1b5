/*
 * Slides this object between the position it had at Start and openPosition's position, at 0.1
 * units per second. openMe toggles the target on each call, and Update moves the object until its
 * position matches the target exactly. openMeForBecauseSladd resets the target to the locked
 * position first, so the object heads for openPosition instead of toggling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;


public class SecondLevel_LockOpener : MonoBehaviour {
    public GameObject openPosition;

    bool open;

    Vector3 lockedPosition, goalPosition;

    // Use this for initialization
    void Start () {
        lockedPosition = transform.position;
        goalPosition = lockedPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(open)
        {
            transform.position = Vector3.MoveTowards(transform.position, goalPosition, 0.1f * Time.deltaTime);
            if (transform.position == goalPosition)
                open = false;
        }
	}

    public void openMeForBecauseSladd()
    {
        goalPosition = lockedPosition;
        openMe();
    }

    public void openMe()
    {
        if (goalPosition == openPosition.transform.position)
        {
            open = true;
            goalPosition = lockedPosition;
        }
        else
        {
            open = true;
            goalPosition = openPosition.transform.position;
        }
    }
}

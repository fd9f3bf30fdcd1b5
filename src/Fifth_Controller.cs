/*
 * Slides this object back to the position it had at Start, and on each reset tells the
 * KlossGameParent which way it had been pushed. resetPosition plays a sound, sets a flag and sends
 * one move to the parent. Update then carries the object back at one unit per second and clears
 * the flag on arrival.
 */
using UnityEngine;

public class Fifth_Controller : MonoBehaviour
{
    private Vector3 startPosition;

    private bool resetMe;

    public bool vertical;
    public bool horizontal;

    public GameObject klossparent;

    // Use this for initialization
    void Start()
    {
        startPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {


        if (resetMe)
        {
            // MoveTowards returns the target exactly once it is within one step, so the equality
            // test below is eventually met.
            transform.position = Vector3.MoveTowards(transform.position, startPosition, 1 * Time.deltaTime);

            if (transform.position == startPosition)
            {
                resetMe = false;
            }
        }

    }

    public void resetPosition()
    {
        resetMe = true;
        GetComponent<PlayThisSound>().playThisSound();

        // Horizontellt spel!
        if (horizontal)
        {
            // The offset is read before Update has moved anything back, so it shows the side the
            // object was pushed to. With no offset, or with neither flag set, no move is sent.
            // Horizontal wins if both flags are set.
            if (transform.position.z > startPosition.z)
            {
                klossparent.GetComponent<KlossGameParent>().moveRight();
            }
            else if (transform.position.z < startPosition.z)
            {
                klossparent.GetComponent<KlossGameParent>().moveLeft();
            }
        }

        // Som är vertikellt
        else if (vertical)
        {
            if (transform.position.y > startPosition.y)
            {
                klossparent.GetComponent<KlossGameParent>().moveUp();
            }
            else if (transform.position.y < startPosition.y)
            {
                klossparent.GetComponent<KlossGameParent>().moveDown();
            }
        }

    }

}

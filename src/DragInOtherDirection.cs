/*
 * Moves a piece along the straight line from startObject toward goal with one-finger swipes, then
 * snaps it to one of six stops when the finger lifts. ClickedOnMe arms the drag. Update turns each
 * frame's touch delta into movement along that line; the way flags choose which diagonal swipe
 * pushes forward and which clamp bounds apply. On release, the distance to center picks the stop
 * and sets myPosition.
 */
using UnityEngine;

public class DragInOtherDirection : MonoBehaviour {

    private bool listen;
    private bool gameOver;
    private bool firstTouch;
    private float oldDeltaY;
    public GameObject goal;
    public GameObject center;
    public GameObject startObject;
    private Vector3 directionOfMovement;
    private Vector3 startPosition;
    public bool way1;
    public bool way2;
    public bool way3;
    public bool way4;
    /// <summary>
    /// Five ascending distances from center that divide the line into the six stops.
    /// </summary>
    public float[] yTopLimits;
    public int myPosition;
    public bool gotSound;
    public AudioSource mySource;
    public AudioClip mySound;

	void Start ()
    {
        startPosition = startObject.transform.position;
        // Unit direction of travel; every move and every snap stop is measured along it from
        // startPosition.
        directionOfMovement = Vector3.Normalize(goal.transform.position - startPosition);
    }
	
	void Update ()
    {
		if(listen == true && gameOver == false)
        {
            if(Input.touchCount == 1)
            {
                float deltaY = Input.GetTouch(0).deltaPosition.y;
                float deltaX = Input.GetTouch(0).deltaPosition.x;
                // Swipe length in pixels for this frame. Dividing by Screen.width below makes the
                // step independent of resolution: a 54-pixel swipe on a 1080-wide screen gives
                // 0.05, which is doubled to 0.1 units.
                float moveDistance = Input.GetTouch(0).deltaPosition.magnitude;
                // On the first moving frame after a release, the step is cut to a twentieth,
                // damping the jump when a new drag starts.
                if(oldDeltaY == 0 && deltaY != 0 && firstTouch == true)
                {
                    moveDistance = moveDistance / 20;
                    
                    firstTouch = false;
                }
                

                float movement = 0;
                if (way1)
                {
                    // way1 accepts only swipes where x and y change with the same sign, so an
                    // up-right swipe pushes toward goal and a down-left swipe pulls back.
                    movement = Mathf.Sign(deltaY) * moveDistance / Screen.width;
                    if(Mathf.Sign(deltaY) != Mathf.Sign(deltaX))
                    {
                        movement = 0;
                    }
                    // Only fairly diagonal swipes count. A normalized |x| under 0.1 (within about
                    // 6 degrees of vertical) or over 0.9 (within about 26 degrees of horizontal)
                    // gives no movement.
                    float test = Mathf.Abs(Input.GetTouch(0).deltaPosition.normalized.x);
                    if (test < 0.1f || test > 0.9f)
                    {
                        movement = 0;
                    }

                    transform.position += 2 * movement * directionOfMovement;
                    // The clamp keeps y and z between start and goal. For way1 the bounds assume
                    // goal lies higher in y and lower in z than the start; the other ways use
                    // other orders.
                    float posy = Mathf.Clamp(transform.position.y, startPosition.y, goal.transform.position.y);
                    float posz = Mathf.Clamp(transform.position.z, goal.transform.position.z, startPosition.z);
                    transform.position = new Vector3(transform.position.x, posy, posz);
                }
                else if (way2)
                {
                    // way2 and way3 accept only swipes where x and y change with opposite signs,
                    // and way2 and way4 invert the vertical sign.
                    movement = - Mathf.Sign(deltaY) * moveDistance / Screen.width;
                    if (Mathf.Sign(deltaY) == Mathf.Sign(deltaX))
                    {
                        movement = 0;
                    }

                    float test = Mathf.Abs(Input.GetTouch(0).deltaPosition.normalized.x);
                    if (test < 0.1f || test > 0.9f)
                    {
                        movement = 0;
                    }

                    transform.position += 2 * movement * directionOfMovement;
                    float posy = Mathf.Clamp(transform.position.y, goal.transform.position.y, startPosition.y);
                    float posz = Mathf.Clamp(transform.position.z, goal.transform.position.z, startPosition.z);
                    transform.position = new Vector3(transform.position.x, posy, posz);
                }
                else if (way3)
                {
                    movement = Mathf.Sign(deltaY) * moveDistance / Screen.width;
                    if (Mathf.Sign(deltaY) == Mathf.Sign(deltaX))
                    {
                        movement = 0;
                    }

                    float test = Mathf.Abs(Input.GetTouch(0).deltaPosition.normalized.x);
                    if (test < 0.1f || test > 0.9f)
                    {
                        movement = 0;
                    }

                    transform.position += 2 * movement * directionOfMovement;
                    float posy = Mathf.Clamp(transform.position.y, startPosition.y, goal.transform.position.y);
                    float posz = Mathf.Clamp(transform.position.z, startPosition.z, goal.transform.position.z);
                    transform.position = new Vector3(transform.position.x, posy, posz);
                }
                else if (way4)
                {
                    movement = -Mathf.Sign(deltaY) * moveDistance / Screen.width;
                    if (Mathf.Sign(deltaY) != Mathf.Sign(deltaX))
                    {
                        movement = 0;
                    }
                    float test = Mathf.Abs(Input.GetTouch(0).deltaPosition.normalized.x);
                    if (test < 0.0f || test > 1f)
                    {
                        movement = 0;
                    }

                    transform.position += 2 * movement * directionOfMovement;
                    float posy = Mathf.Clamp(transform.position.y, goal.transform.position.y, startPosition.y);
                    float posz = Mathf.Clamp(transform.position.z, startPosition.z, goal.transform.position.z);
                    transform.position = new Vector3(transform.position.x, posy, posz);
                }

                // The release frame still applies its move before snapping. listen goes false, so
                // the next drag needs a new ClickedOnMe.
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    listen = false;
                    firstTouch = true;
                    float distanceToCenter = Vector3.Distance(transform.position, center.transform.position);

                    //test force position
                    if (distanceToCenter < yTopLimits[0])
                    {
                        transform.position = startPosition;
                        myPosition = 1;
                    }

                    else if (distanceToCenter < yTopLimits[1] && distanceToCenter >= yTopLimits[0])
                    {
                        transform.position = startPosition + directionOfMovement * .077f * 1;
                        myPosition = 2;

                    }
                    else if (distanceToCenter < yTopLimits[2] && distanceToCenter >= yTopLimits[1])
                    {
                        transform.position = startPosition + directionOfMovement * .077f * 2;
                        myPosition = 3;
                    }
                    else if (distanceToCenter < yTopLimits[3] && distanceToCenter >= yTopLimits[2])
                    {
                        transform.position = startPosition + directionOfMovement * .077f * 3;
                        myPosition = 4;
                    }
                    else if (distanceToCenter < yTopLimits[4] && distanceToCenter >= yTopLimits[3])
                    {
                        transform.position = startPosition + directionOfMovement * .077f * 4;
                        myPosition = 5;
                    }
                    else if (distanceToCenter > yTopLimits[4])
                    {
                        // Past the last threshold, the piece goes to goal itself rather than to a
                        // multiple of 0.077.
                        transform.position = goal.transform.position;
                        myPosition = 6;
                    }
                    if (gotSound)
                        GetComponent<PlayThisSound>().playThisSound();

                }
            }
        }
	}

    public void ClickedOnMe()
    {
        listen = true;
    }
}

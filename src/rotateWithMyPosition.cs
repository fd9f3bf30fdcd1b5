/*
 * Turns the litetLock object from the position of this draggable object, whose limits come from
 * its IcanBeDragged component. The left, top and forward modes turn litetLock by each frame's
 * relative change in Y, Z or X. The flakt mode instead spins litetLock at a rate set by Y between
 * the limits, repeats a sound faster as the rate rises, and sets gallerOkToOpen while litetLock is
 * in certain Z windows. Setting gameOver stops every mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class rotateWithMyPosition : MonoBehaviour {

    Vector3 startPosition;
    Vector3 minPos;
    Vector3 maxPos;
    public bool leftController;
    public bool topController;
    public bool forwardController;
    public GameObject litetLock;
    private float factor;
    private float oldY, oldZ, oldX;
    public bool gameOver;
    public float multiplier;
    private Vector3 litetLockStartAngle;
    public bool pyramid;
    public bool flakt;
    private float flaktSpeed;
    private float constantSpeed;
    bool tellParent;
    public bool gallerOkToOpen;
    public bool kanonroom16;
    public GameObject parentFlakt;
    public bool foldingPyramid1;
    public bool foldingPyramid2;
    public bool foldingPyramid3;
    public bool foldingPyramid4;
    public bool foldDeactivate;
    float timer, dt;
    
    // Use this for initialization
    void Start () {

        startPosition = transform.position;

        dt = 1;
        

        // The limits are read once, so later movement of the limit objects is not seen.
        minPos = GetComponent<IcanBeDragged>().minPosition.transform.position;
        maxPos = GetComponent<IcanBeDragged>().maxPosition.transform.position;

        // Update checks the modes in the order left, top, forward, flakt, and the first flag set
        // wins.
        if (leftController)
        {
            oldY = transform.position.y;
        } else if (topController) {
            oldZ = transform.position.z;
        } else if (forwardController)
        {
            oldX = transform.position.x;
        }

        // An unset multiplier of 0 is treated as 1.
        if (multiplier == 0)
        {
            multiplier = 1;
        }

        if (pyramid)
        {

            // The pyramid case snaps back to this angle at the top limit.
            litetLockStartAngle = litetLock.transform.eulerAngles;
        }

        if (flakt)
        {
            // flakt also records oldY, though its own branch uses only the limits.
            flaktSpeed = 1;
            oldY = transform.position.y;
            // Degrees per second at the full rate.
            constantSpeed = 350;

            
        }

        // The start of the interval between sound repeats in flakt mode.
        timer = Time.time;
    }
	
	// Update is called once per frame
	void Update () {

        if (!gameOver)
        {
            if (leftController)
            {
                if (!kanonroom16)
                {
                    // The step is relative to the previous position, so a move from 2.0 to 2.1
                    // gives 0.05 and turns 25 degrees; from a previous value of 0 it does not turn.
                    factor = oldY == 0 ? 0 : (transform.position.y - oldY) / oldY;
                    oldY = transform.position.y;

                    litetLock.transform.Rotate(new Vector3(500 * factor, 0, 0));
                }
                else
                {
                    factor = oldY == 0 ? 0 : (transform.position.y - oldY) / oldY;
                    oldY = transform.position.y;

                    // This mode turns litetLock about Y by 100 degrees per unit step and then
                    // forces its Z angle to 90 every frame.
                    litetLock.transform.Rotate(new Vector3(0, 100 * factor, 0));


                    litetLock.transform.eulerAngles = new Vector3(litetLock.transform.eulerAngles.x, litetLock.transform.eulerAngles.y, 90);
                    
                }
            }
            else if (topController)
            {
                // This uses the same relative step as the left mode at 1500 degrees per unit: a
                // 0.01 step with multiplier 1 turns 15 degrees. The folding flag picks the axis
                // and direction.
                factor = oldZ == 0 ? 0 : (transform.position.z - oldZ) / oldZ;
                oldZ = transform.position.z;
                if (foldingPyramid1)
                {
                    litetLock.transform.Rotate(new Vector3(0, 0, -1500 * multiplier * factor));
                }
                else if (foldingPyramid2)
                {
                    litetLock.transform.Rotate(new Vector3(0, 0, 1500 * multiplier * factor));

                }
                else if (foldingPyramid3)
                {
                    litetLock.transform.Rotate(new Vector3(0, -1500 * multiplier * factor, 0));
                }
                else if (foldingPyramid4)
                {
                    litetLock.transform.Rotate(new Vector3(-1500 * multiplier * factor, 0, 0));
                }
                else
                {
                    litetLock.transform.Rotate(new Vector3(-1500 * multiplier * factor, 0, 0));
                }

                if (pyramid)
                {
                    // Within 0.01 of the top limit, the pyramid snaps back to the angle recorded
                    // in Start.
                    if (transform.position.z > maxPos.z - 0.01f)
                    {
                        litetLock.transform.eulerAngles = litetLockStartAngle;
                    }
                }

            }
            else if (forwardController)
            {
                if (!kanonroom16)
                {
                    // The forward mode turns about X at 500 degrees per unit step; the kanonroom16
                    // variant below reverses the turn and forces Z to 90.
                    factor = oldX == 0 ? 0 : (transform.position.x - oldX) / oldX;
                    oldX = transform.position.x;

                    litetLock.transform.Rotate(new Vector3(500 * multiplier * factor, 0, 0));

                }
                else
                {
                    factor = oldX == 0 ? 0 : (transform.position.x - oldX) / oldX;
                    oldX = transform.position.x;

                    litetLock.transform.Rotate(new Vector3(-500 * multiplier * factor, 0, 0));

                    litetLock.transform.eulerAngles = new Vector3(litetLock.transform.eulerAngles.x, litetLock.transform.eulerAngles.y, 90);

                }

            } else if (flakt)
            {
                // The normalised height is 0 at minPos and 1 at maxPos. A handle a quarter of the
                // way up gives 0.25, which spins at 87.5 degrees per second; anything below 0.1
                // counts as stopped.
                flaktSpeed = (transform.position.y - minPos.y) / (maxPos.y - minPos.y);
                if(flaktSpeed < 0.1f)
                {
                    flaktSpeed = 0;
                }

                litetLock.transform.Rotate(new Vector3(0, 0, 1) * flaktSpeed*Time.deltaTime*constantSpeed);

                // Above a rate of 0.4, the sound repeats every 0.4/rate seconds: every 0.5 s at
                // 0.8, every 0.4 s at full rate. At lower rates it does not play.
                if(flaktSpeed > 0.4f)
                {
                    dt = 0.4f/flaktSpeed;
                    if (Time.time > timer + dt)
                    {
                        litetLock.GetComponent<PlayThisSound>().playThisSoundOverRide();
                        timer = Time.time;
                    }
                }
                
                 // The three windows are centred roughly 120 degrees apart. The flag is recomputed
                 // every frame, so it drops again once litetLock turns past a window.
                 if((litetLock.transform.eulerAngles.z > 79 && litetLock.transform.eulerAngles.z < 101) || (litetLock.transform.eulerAngles.z > 201 && litetLock.transform.eulerAngles.z < 221) || (litetLock.transform.eulerAngles.z > 321 && litetLock.transform.eulerAngles.z < 343))
                 {
                     gallerOkToOpen = true;
                 }
                 else
                 {
                     gallerOkToOpen = false;
                 }


            }
        }
}
    
}

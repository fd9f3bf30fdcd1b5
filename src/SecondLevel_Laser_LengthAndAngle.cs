/*
 * Drives a chain of laser beams reflected by mirrors, together with the puzzle object that owns
 * them. Each instance that is not the superParent is a beam segment. While its childLaser is
 * shown, it raycasts along its negative forward axis every frame and stretches its z scale to the
 * hit distance. On a LaserMirror it hands its own world yaw to that mirror's myMirrorParent laser
 * and switches that laser on, so the beam continues from mirror to mirror. Hiding a laser makes it
 * hide the mirror it last lit, in its own Update, so a break passes down the chain. Hitting a
 * LaserGoal calls gameOverMethod on the segment's parent, which records the puzzle as done and,
 * one second later, hides the beams and starts turning the four lock objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using TMPro;


public class SecondLevel_Laser_LengthAndAngle : MonoBehaviour {
    /// <summary>
    /// Captured in Start. Update only ever rewrites z, so the beam keeps its width while its length
    /// follows the hit distance.
    /// </summary>
    private float xscale, yscale;

    public Boolean startLaser, endLaser;

    public GameObject childLaser, laserBrother;

    public GameObject firstLaser;

    public float myMirrorAngle;

    private float globalAngle;

    /// <summary>
    /// The mirror this beam lit most recently. It is kept so that mirror can be switched off when
    /// the beam moves to another mirror or a wall, or when this beam is hidden.
    /// </summary>
    private Transform lastHitTransform;

    public GameObject lightAtGoal;
    public Material greenlightMaterial;


    public Boolean gameOver;

    private Boolean openLock, superGameOver;

    public Boolean superParent;

    public GameObject lock1,lock2,lock3,lock4;


    public GameObject[] movers;
    public GameObject[] controllers;


    public float lockfinalAngle;
    /// <summary>
    /// Counts frames since the lock animation started. It is also the step size, so the turning
    /// speeds up every frame.
    /// </summary>
    private int angleCounter = 0;

    public bool electricityIsOn;

    public GameObject cam;
    public GameObject camPositionLock;
    Vector3 positionToMoveCamera;
    public Vector3 rotationToMoveCamera;
    public GameObject nybas;

    public int myPuzzleID;


    // Use this for initialization
    void Start () {
        // Beam segments and the superParent start differently. Only segments store a scale and
        // later raycast.
        if (!superParent)
        {
            xscale = transform.localScale.x;
            yscale = transform.localScale.y;
            // Only startLaser segments begin shown. Every other segment waits for a mirror hit to
            // call activate.
            if(!startLaser)
                childLaser.SetActive(false);
        }
        else
        {
            Invoke("findCamSoon",0.1f);
            cam = GameObject.FindGameObjectWithTag("MainCamera");
            if(!electricityIsOn)
                firstLaser.GetComponent<SecondLevel_Laser_LengthAndAngle>().childLaser.SetActive(false);
            positionToMoveCamera = camPositionLock.transform.position;


            // A Reset value of 1 clears this puzzle's done flag before it is read below, so the
            // nybas collider stays enabled.
            if(PlayerPrefs.GetInt("Reset")==1)
            {
                PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 0);
            }

            if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID) == 1)
            {
                nybas.GetComponent<Collider>().enabled = false;
            }
        }
    }

    public void findCamSoon()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    public void electricyActivated()
    {
        // Only the superParent responds. The beam reappears on firstLaser, and the rest of the
        // chain follows from its raycasts.
        if (superParent)
        {
            electricityIsOn = true;
            firstLaser.GetComponent<SecondLevel_Laser_LengthAndAngle>().childLaser.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update () {
        if (!superParent && !superGameOver)
        {

            if (childLaser.activeSelf)
            {

                Debug.DrawRay(transform.position, -gameObject.transform.forward, Color.white);

                RaycastHit hit;
                if (Physics.Raycast(transform.position, -gameObject.transform.forward, out hit))
                {
                    if (hit.transform.tag == "LaserWall" || hit.transform.tag == "LaserMirror")
                    {
                        transform.localScale = new Vector3(xscale, yscale, hit.distance);
                        if (hit.transform.tag == "LaserMirror")
                        {
                            // A beam moved straight from one mirror to another switches the first off.
                            if (lastHitTransform != null && lastHitTransform != hit.transform)
                                lastHitTransform.GetComponent<SecondLevel_Laser_FollowMe>().myMirrorParent.GetComponent<SecondLevel_Laser_LengthAndAngle>().deactivate();
                            // Order matters: the angle must be stored before activate reads it to
                            // set the mirror laser's yaw.
                            hit.transform.GetComponent<SecondLevel_Laser_FollowMe>().myMirrorParent.GetComponent<SecondLevel_Laser_LengthAndAngle>().globalAngleMethod(transform.eulerAngles.y);
                            hit.transform.GetComponent<SecondLevel_Laser_FollowMe>().myMirrorParent.GetComponent<SecondLevel_Laser_LengthAndAngle>().activate();
                            lastHitTransform = hit.transform;
                        }
                        else if (lastHitTransform != null)
                        {
                            // A wall now blocks the beam, so the mirror lit before goes dark and
                            // is forgotten.
                            lastHitTransform.GetComponent<SecondLevel_Laser_FollowMe>().myMirrorParent.GetComponent<SecondLevel_Laser_LengthAndAngle>().deactivate();
                            lastHitTransform = null;
                        }
                    }

                    if (hit.transform.tag == "LaserGoal")
                    {
                        transform.localScale = new Vector3(xscale, yscale, hit.distance);
                        lightAtGoal.GetComponent<Renderer>().material = greenlightMaterial;
                        // Assumes the segment's transform parent carries this component. This call
                        // repeats every frame the beam rests on the goal.
                        transform.parent.GetComponent<SecondLevel_Laser_LengthAndAngle>().gameOverMethod();
                    }
                }
            }
            else
            {
                // A hidden beam passes the switch-off one step further down the chain. That
                // mirror's laser does the same in its own Update.
                if (lastHitTransform != null)
                {
                    lastHitTransform.GetComponent<SecondLevel_Laser_FollowMe>().myMirrorParent.GetComponent<SecondLevel_Laser_LengthAndAngle>().deactivate();
                    lastHitTransform = null;
                }
            }
        }
        else
        {
            // openLock is set by resetLasersInAsecond. The locks turn until angleCounter reaches
            // lockfinalAngle, then stop.
            if (openLock)
            {
                angleCounter++;
                if (angleCounter < lockfinalAngle)
                {
                    // Each frame adds angleCounter degrees, so after n frames lock2 has turned
                    // 1+2+...+n degrees, which is 55 at n = 10. lock1 turns the other way at one
                    // fiftieth of that.
                    lock1.transform.eulerAngles = new Vector3(lock1.transform.eulerAngles.x + angleCounter/50f, 0, -90);
                    lock2.transform.eulerAngles = new Vector3(lock2.transform.eulerAngles.x - angleCounter, 180, -90);
                    lock3.transform.eulerAngles = new Vector3(lock3.transform.eulerAngles.x - angleCounter, -180, -90);
                    // Rewrites y so lock3 ends each frame at y 180 with the x just set.
                    lock3.transform.eulerAngles = new Vector3(lock3.transform.eulerAngles.x, 180, -90);
                    lock4.transform.eulerAngles = new Vector3(lock4.transform.eulerAngles.x - angleCounter, -180, -90);
                    lock4.transform.eulerAngles = new Vector3(lock4.transform.eulerAngles.x, 180, -90);
                }
                else
                    openLock = false;
            }

        }
		
	}

    public void activate()
    {
        childLaser.SetActive(true);
        // The yaw is the negated incoming beam yaw plus this mirror's own angle. An incoming yaw
        // of 90 with myMirrorAngle 45 gives -45.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, -globalAngle + myMirrorAngle, transform.eulerAngles.z);
    }

    public void rotateLaserInBackground()
    {
        // Applies the same yaw as activate without showing the beam.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, -globalAngle + myMirrorAngle, transform.eulerAngles.z);
    }

    public void deactivate()
    {
        if (lastHitTransform != null)
        {
        }
        // Hiding is all this does. The mirror downstream is switched off later by this laser's own
        // Update.
        childLaser.SetActive(false);
    }

    public void globalAngleMethod(float global)
    {
        globalAngle = global;
    }

    public void gameOverMethod()
    {
        gameOver = true;
        // The done flag uses the myPuzzleID of whichever instance receives the call.
        PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 1);
        Invoke("resetLasersInAsecond",1f);
        if (superParent)
        {
            // Only the superParent freezes the controllers, by setting stopThis on each one's
            // SecondLevel_Laser_FollowMe.
            foreach (GameObject controller in controllers)
                controller.GetComponent<SecondLevel_Laser_FollowMe>().stopThis = true;
        }
    }

    void resetLasersInAsecond()
    {
        openLock = true;
        nybas.GetComponent<Collider>().enabled = false;
        // Assumes at least four children, each carrying this component. Their beams are hidden
        // once the puzzle is solved.
        for (int i = 0; i < 4; i++)
            transform.GetChild(i).GetComponent<SecondLevel_Laser_LengthAndAngle>().childLaser.SetActive(false);
    }
}

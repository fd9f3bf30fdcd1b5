/*
 * Handles objects the player rolls around an axis, with three behaviours switched by flags. With
 * doIHaveSound, rotation on one Euler axis is summed across frames and a clip plays each time the
 * sum passes speedAngleAudio. In the lens game, releasing the handle snaps it to 0, 45 or 90
 * degrees from its start and turns the lens by 0, 10 or 20 degrees. When the lens settles, its
 * angle decides the laser's length and which of GemGame and GasifikationGame are told. With
 * gotClamped, the angle between forward and world right sets stopRoll at the limits, and the lever
 * variant snaps to marker rotations and starts the ladder.
 */
using UnityEngine;

public class IcanRoll : MonoBehaviour
{
    public int axisToRoll; //0 is x, 1 is y, 2 is z
    public bool updownRoll;
    public int axisToDragToRollForUpDown; //0 is x, 1 is y, 2 is z
    public GameObject myPivotObject;
    public GameObject lenseLevel3;
    public GameObject lasermirror1;
    public GameObject lasermirror2;
    public GameObject biglaser;
    /// <summary>
    /// World point the object rolls around, taken in Start from myPivotObject or from the object
    /// itself.
    /// </summary>
    public Vector3 myPivot;
    public bool externalPivot;
    public bool laserActive;
    public bool lenseInPlace;
    float specialAngleKlubbaLevel3;
    float moveToAngleLevel3;
    bool moveKlubba;
    bool moveLense;
    float newAngle;
    float oldx;
    float oldz;
    float oldYLense;
    float oldXLense;
    float oldZLense;
    float newYAngleLense;

    Quaternion startRotation;

    public GemGame gemGameParent;

    public float minCumAngle;
    public float maxCumAngle;

    public bool gotClamped; //when the klubba gets clamped to a max or min angle
    public bool stopRoll;
    public bool IneedToKnowIfYouLetGo;
    public bool lenseGame;

    public GameObject spakmax;
    public GameObject spakmin;

    Quaternion spakNewAngle;

    bool moveSpak;
    public bool spakVidStege;

    public GameObject BigParent;
    public bool rotateOtherWay;

    public GameObject gasifikationObject;

    //for the sound of cogwheels and the bluecircles
    public AudioSource myAudioSource;
    public AudioClip myAudioClip;
    float audioSpeed;
    float oldangleForSpeed; //counts the speed of the objects rolling.
    public int axelToCountForSound; //0 is x, 1 is y, 2 is z
    public float speedAngleAudio;
    public bool doIHaveSound;



    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("SFX") == 0 && myAudioSource != null)
        {
            myAudioSource.volume = 0f;
        }

        if (externalPivot)
        {
            myPivot = myPivotObject.transform.position;
        }
        else
        {
            myPivot = transform.position;
        }


        moveToAngleLevel3 = transform.eulerAngles.y;


        // The start rotation and the x and z angles of the handle and the lens are captured only
        // here, so IJustLetGo and the snapping in Update need IneedToKnowIfYouLetGo to be set.
        if (IneedToKnowIfYouLetGo)
        {
            oldx = transform.eulerAngles.x;
            oldz = transform.eulerAngles.z;

            oldXLense = lenseLevel3.transform.eulerAngles.x;
            oldYLense = lenseLevel3.transform.eulerAngles.y;
            oldZLense = lenseLevel3.transform.eulerAngles.z;

            startRotation = transform.rotation;
        }



        if (doIHaveSound)
        {
            if(axelToCountForSound == 0){
                oldangleForSpeed = transform.eulerAngles.x;
            }
            if (axelToCountForSound == 1)
            {
                oldangleForSpeed = transform.eulerAngles.y;
            }
            if (axelToCountForSound == 2)
            {
                oldangleForSpeed = transform.eulerAngles.z;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (doIHaveSound)
        {
            if(axelToCountForSound == 0){
                // Adds the raw frame change of the angle. The sum only resets when the clip
                // actually starts, so rotation made while it plays carries over to the next
                // trigger.
                audioSpeed += Mathf.Abs(transform.eulerAngles.x - oldangleForSpeed);
                oldangleForSpeed = transform.eulerAngles.x;

                if (audioSpeed > speedAngleAudio && !myAudioSource.isPlaying)
                {
                    myAudioSource.PlayOneShot(myAudioClip);
                    audioSpeed = 0;
                }
            }

            if(axelToCountForSound == 1){
                audioSpeed += Mathf.Abs(transform.eulerAngles.y - oldangleForSpeed);
                oldangleForSpeed = transform.eulerAngles.y;

                if (audioSpeed > speedAngleAudio && !myAudioSource.isPlaying)
                {
                    myAudioSource.PlayOneShot(myAudioClip);
                    audioSpeed = 0;
                }
            }

            if(axelToCountForSound == 2){
                audioSpeed += Mathf.Abs(transform.eulerAngles.z - oldangleForSpeed);
                oldangleForSpeed = transform.eulerAngles.z;

                if (audioSpeed > speedAngleAudio && !myAudioSource.isPlaying)
                {
                    myAudioSource.PlayOneShot(myAudioClip);
                    audioSpeed = 0;
                }
            }

        }



        if (lenseGame)
        {
            if (moveKlubba)
            {
                // Moves toward the snapped angle at 20 degrees per second, the shorter way round.
                // With y at 350 and newAngle at 10, DeltaAngle gives 20, so the target is 370
                // rather than a 340-degree swing back. x and z are held at their start values.
                transform.eulerAngles = Vector3.MoveTowards(transform.eulerAngles, new Vector3(oldx, transform.eulerAngles.y + Mathf.DeltaAngle(transform.eulerAngles.y, newAngle), oldz), 20f * Time.deltaTime);
                // The clip plays once, when the handle settles within 0.01 degrees.
                if (Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y, newAngle)) < 0.01f)
                {
                    moveKlubba = false;

                    if (!myAudioSource.isPlaying)
                    {
                        myAudioSource.PlayOneShot(myAudioClip);
                    }
                }
            }

            if (moveLense)
            {
                lenseLevel3.transform.eulerAngles = Vector3.MoveTowards(lenseLevel3.transform.eulerAngles, new Vector3(oldXLense, newYAngleLense, oldZLense), 20f * Time.deltaTime);

                // Both mirrors stay hidden on every frame the lens is turning, and they only come
                // back if the final angle passes the check below.
                lasermirror1.SetActive(false);
                lasermirror2.SetActive(false);



                if (Mathf.Abs(lenseLevel3.transform.eulerAngles.y - newYAngleLense) < 0.01f)
                {
                    moveLense = false;
                    // The laser outcome is decided only when both laserActive and lenseInPlace are
                    // set; otherwise the lens just stops.
                    if (laserActive && lenseInPlace)
                    {
                        // Outcomes by final lens angle: above 120, the beam reaches the mirrors
                        // and GemGame's laserIn is set; between 110 and 119, it is shortened to 90
                        // and lands on the gasification object; any other angle keeps the full
                        // length of 100, off that object. For example, if oldYLense were 105, the
                        // three handle steps would give 105, 115 and 125, which are off, on the
                        // object and through the mirrors.
                        if (newYAngleLense > 120f)
                        {
                            lasermirror1.SetActive(true);
                            lasermirror2.SetActive(true);
                            biglaser.transform.localScale = new Vector3(100f, biglaser.transform.localScale.y, biglaser.transform.localScale.z);
                            gemGameParent.GetComponent<GemGame>().laserIn = true;

                            // GasifikationGame is left alone while its explosion is running.
                            if(!gasifikationObject.GetComponent<GasifikationGame>().explosionActive){
                                gasifikationObject.GetComponent<GasifikationGame>().laserOffMe();
                            }
                        }
                        else if (newYAngleLense > 110f && newYAngleLense < 119)
                        {
                            //spotlighten sträcker sig
                            if(!gasifikationObject.GetComponent<GasifikationGame>().explosionActive){
                                gasifikationObject.GetComponent<GasifikationGame>().laserOnMe();
                            }
                            biglaser.transform.localScale = new Vector3(90f, biglaser.transform.localScale.y, biglaser.transform.localScale.z);

                        }
                        else
                        {
                            biglaser.transform.localScale = new Vector3(100f, biglaser.transform.localScale.y, biglaser.transform.localScale.z);
                            if (!gasifikationObject.GetComponent<GasifikationGame>().explosionActive)
                            {
                                gasifikationObject.GetComponent<GasifikationGame>().laserOffMe();
                            }
                        }
                    }
                }
            }
        }

        if (gotClamped)
        {
            // The angle between world right and forward runs from 0 to 180 degrees and has no
            // sign. stopRoll is true while it is outside the min/max range.
            if (Vector3.Angle(Vector3.right, this.gameObject.transform.forward) >= maxCumAngle)
            {
                stopRoll = true;
                // The ladder lever does not stop: it snaps to the marker rotation and keeps
                // rolling.
                if (spakVidStege)
                {
                    transform.rotation = spakmax.transform.rotation;
                    stopRoll = false;
                }
            }
            else if (Vector3.Angle(Vector3.right, this.gameObject.transform.forward) <= minCumAngle)
            {
                stopRoll = true;
                if (spakVidStege)
                {
                    transform.rotation = spakmin.transform.rotation;
                    stopRoll = false;
                    // At the low end the lever locks for good: its collider goes off, the ladder
                    // starts and puzzle 405 is saved as done.
                    GetComponent<Collider>().enabled = false;
                    BigParent.GetComponent<StegeParent>().startStege = true;


                    PlayerPrefs.SetInt("ThisGameIsDone_ID_405", 1);
                }

            }
            else
            {
                stopRoll = false;
            }
        }
    }

    public void turnOfLaser()
    {
        // Parks the lens at 80 degrees and shortens the beam to 20, then retags the object and
        // disables this component so Update no longer runs.
        lenseLevel3.transform.eulerAngles = new Vector3(oldXLense, 80f, oldZLense);
        biglaser.transform.localScale = new Vector3(20f, biglaser.transform.localScale.y, biglaser.transform.localScale.z);
        moveLense = false;
        transform.tag = "Dummy";
        GetComponent<IcanRoll>().enabled = false;
    }

    public void IJustLetGo()
    {
        moveKlubba = true;
        moveLense = true;

        // Picks the step by the total angle from the start rotation: 30 degrees gives the 45 step
        // and 70 degrees gives 90. Anything past 67.5 lands on 90.
        if (Quaternion.Angle(transform.rotation, startRotation) <= 22.5f)
        {
            newAngle = startRotation.eulerAngles.y;
            newYAngleLense = oldYLense;
        }
        else if (Quaternion.Angle(transform.rotation, startRotation) > 22.5f && Quaternion.Angle(transform.rotation, startRotation) <= 67.5f)
        {
            newAngle = startRotation.eulerAngles.y + 45f;
            newYAngleLense = oldYLense + 10f;
        }
        else
        {
            newAngle = startRotation.eulerAngles.y + 90f;
            newYAngleLense = oldYLense + 20f;
        }
    }
}

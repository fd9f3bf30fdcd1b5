/*
 * Tracks a rotating arrow's z angle through a sequence of target angles, lighting one lamp for
 * each target reached and opening a door when the last one is hit. Update alternates the required
 * turning direction: the arrow must sweep upward past targets until three lamps are lit, downward
 * until six, upward until nine, then downward to the end. Straying too far back from the last lit
 * target calls resetArrow. That clears the lamps and eases the arrow back to its start rotation
 * before checking resumes. A solve is stored in PlayerPrefs, and a global Reset flag can clear it
 * on load.
 */
using UnityEngine;

public class DoorPuzzleRoom_23 : MonoBehaviour {

    public GameObject arrow;
    public GameObject[] lights;
    /// <summary>
    /// Target z angles in degrees. The checks read up to index 11, so both this array and lights
    /// need at least twelve entries.
    /// </summary>
    public float[] correctSequence;
    float startingAngle;
    float lastAngleChecked;
    bool checkArrow;
    bool special;
    bool checkLess;
    bool resetA;
    bool gameOver;
    bool openDoor;
    int counter;

    Collider col;
    Vector3 startRotation;
    public GameObject cam;
    public GameObject door;
    public GameObject rotateToThis;
    public GameObject mover;
    float cum;
    public int myPuzzleID;

    public AudioSource source;
    public AudioClip arrowSound;

    void Start ()
    {
        resetLights();
        checkArrow = true;
        startRotation = arrow.transform.eulerAngles;
        lastAngleChecked = correctSequence[counter];
        col = arrow.GetComponent<Collider>();

        // The camera is looked up by tag a tenth of a second later; resetArrow and the solve
        // branch both need cam to be set.
        Invoke("findcam", .1f);
        // The Reset flag is read before the solved flag so that it can wipe this puzzle's saved
        // solve first.
        if(PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
        }
        if(PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            // A saved solve shows the door at the full 120 degrees that the opening animation
            // reaches.
            door.transform.Rotate(new Vector3(0, 0, -120));
            gameOver = true;
        }
    }

    public void findcam()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    public void resetLights()
    {
        foreach(GameObject light in lights)
        {
            light.SetActive(false);
        }
    }

    /// <summary>
    /// Drops the arrow's collider and stops matching, so the arrow can't be turned while Update
    /// walks it back to startRotation.
    /// </summary>
    public void resetArrow()
    {
        col.enabled = false;
        resetA = true;
        checkArrow = false;
        cam.GetComponent<CameraScript>().resetRotatatbleRoom23();
    }

	void Update ()
    {
        if(openDoor)
        {
            door.transform.Rotate(new Vector3(0,0,-1)*Time.deltaTime * 30);
            cum += Time.deltaTime * 30;
            // The door turns at 30 degrees per second, so it stops at about 120 degrees after
            // roughly 4 seconds.
            if(cum > 120)
            {
                openDoor = false;
            }
        }

        if (gameOver == false)
        {
            if (resetA == true)
            {
                // MoveTowards shifts the Euler angles by up to 80 degrees per second of combined
                // change. It returns the target exactly once the remaining distance fits in one
                // step, which is what lets the equality below succeed.
                arrow.transform.eulerAngles = Vector3.MoveTowards(arrow.transform.eulerAngles, startRotation, 80 * Time.deltaTime);
                
                if (arrow.transform.eulerAngles == startRotation)
                {
                    col.enabled = true;
                    counter = 0;
                    lastAngleChecked = correctSequence[counter];
                    resetA = false;
                    checkArrow = true;
                    checkLess = false;
                }
            }

            if (checkArrow == true)
            {
                if (special == false)
                {
                    if (checkLess == false)
                    {
                        // Upward mode: crossing the current target lights its lamp and loads the
                        // next target. For example, with a target of 90, a reading of 91 lights
                        // lamp 0 and moves on to target 1.
                        if (arrow.transform.eulerAngles.z > lastAngleChecked)
                        {
                            if (correctSequence[counter] == lastAngleChecked)
                            {
                                lights[counter].SetActive(true);
                                GetComponent<PlayThisSound>().playThisSoundOverRide();
                                counter++;
                                lastAngleChecked = correctSequence[counter];

                                // After the third and ninth lamps, the next targets must be
                                // reached by turning back down.
                                if (counter == 3 || counter == 9)
                                {
                                    checkLess = true;
                                }
                            }
                        }

                        // Allowed backward slack is 30 degrees below the last lit target, or 60
                        // degrees below the first target before anything is lit. With a first
                        // target of 90, dropping under 30 resets.
                        if (counter > 0)
                        {
                            if (arrow.transform.eulerAngles.z < correctSequence[counter - 1] - 30)
                            {
                                resetLights();
                                resetArrow();
                            }
                        }
                        else
                        {
                            if (arrow.transform.eulerAngles.z < correctSequence[counter] - 60)
                            {
                                resetLights();
                                resetArrow();
                            }
                        }
                    }
                    else
                    {
                        // Downward mode mirrors the check: a reading below the current target
                        // lights it.
                        if (arrow.transform.eulerAngles.z < lastAngleChecked)
                        {
                            if (correctSequence[counter] == lastAngleChecked)
                            {

                                // At counter 9, a reading under 30 degrees resets instead of
                                // lighting the lamp.
                                if (counter == 9)
                                {
                                    if (arrow.transform.eulerAngles.z < 30)
                                    {
                                        resetLights();
                                        resetArrow();
                                    }
                                    else
                                    {
                                        lights[counter].SetActive(true);
                                        GetComponent<PlayThisSound>().playThisSoundOverRide();
                                        counter++;
                                        lastAngleChecked = correctSequence[counter];
                                        if (counter == 6)
                                        {
                                            checkLess = false;
                                        }
                                    }
                                }
                                else
                                {
                                    lights[counter].SetActive(true);
                                    GetComponent<PlayThisSound>().playThisSoundOverRide();
                                    counter++;
                                    lastAngleChecked = correctSequence[counter];
                                    // Reaching six lamps on the way down switches back to upward
                                    // mode.
                                    if (counter == 6)
                                    {
                                        checkLess = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Turning back up more than 30 degrees past the last lit target
                            // resets, except at the final step.
                            if (arrow.transform.eulerAngles.z > correctSequence[counter - 1] + 30)
                            {
                                if (counter != 11)
                                {
                                    resetLights();
                                    resetArrow();
                                }

                            }
                        }

                        // Final step: Unity reports eulerAngles between 0 and 360, so a reading
                        // between 330 and 360 means the arrow has turned just below zero. That
                        // lights the last lamp, saves the solve, shows mover, starts the door and
                        // moves the camera to rotateToThis.
                        if (counter == 11)
                        {
                            if (arrow.transform.eulerAngles.z < 360)
                            {
                                if (arrow.transform.eulerAngles.z > 330)
                                {
                                    lights[counter].SetActive(true);
                                    GetComponent<PlayThisSound>().playThisSoundOverRide();
                                    checkArrow = false;
                                    gameOver = true;
                                    openDoor = true;
                                    mover.SetActive(true);
                                    PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
                                    cam.GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(rotateToThis.transform.position, rotateToThis.transform.eulerAngles);
                                    cam.GetComponent<CameraScript>().resetRotatatbleRoom23();
                                }
                            }
                        }
                    }
                }
                else if (special == true)
                {
                    if (arrow.transform.eulerAngles.z > lastAngleChecked)
                    {
                        if(arrow.transform.eulerAngles.z < 320)
                        {
                            special = false;
                            lights[counter].SetActive(true);
                            counter++;
                        }
                    }
                }
            }
        }


    }
}

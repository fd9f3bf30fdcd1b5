/*
 * Runs a three-stage ring puzzle in which the rings call checkForPositionMethod after each drag.
 * Each stage swings a hatch open, enables the four ring colliders and waits until all four rings
 * sit near a Y angle of zero. A win eases the rings exactly onto their goals; one second later
 * closeHatchAndReset closes that hatch, opens the next one and scrambles the rings to random
 * angles. Update drives every animation from the boolean flags and from the stage references set
 * in openLucka1Method. After the third stage the book opens, the camera turns and completion is
 * saved under this puzzle's ID, so a later Start shows the solved pose at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SnurraScript : MonoBehaviour {

    public GameObject lucka1;
    public GameObject lucka2;
    public GameObject lucka3;
    public GameObject rotateToThis;
    GameObject luckaToOpen;
    GameObject luckaToClose;
    public GameObject ring1;
    public GameObject ring2;
    public GameObject ring3;
    public GameObject ring4;
    public GameObject light1;
    public GameObject light1In;
    public GameObject light2;
    public GameObject light2In;
    public GameObject light3;
    public GameObject light3In;
    public GameObject red1;
    public GameObject red2;
    public GameObject red3;
    GameObject lightActive;
    GameObject lightIn;
    GameObject red;

    public float luckSpeed;
    float cum;
    float cumClose;

    bool openLucka;
    bool rotateRingsToCorrect;
    bool readyToPlay;
    bool resetTheRings;
    bool closeLucka;
    float yRotationRing1;

    float goal1, goal2, goal3, goal4, rnd1, rnd2, rnd3, rnd4;

    int currentlyOpen;
    public GameObject book;
    public int myPuzzleID;

    // Use this for initialization
    void Start () {
        // A global Reset flag clears this puzzle's saved completion before the value is read
        // further down.
        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
        }

        light1.SetActive(false);
        light1In.SetActive(false);
        light2.SetActive(false);
        light2In.SetActive(false);
        light3.SetActive(false);
        light3In.SetActive(false);
        red1.SetActive(false);
        red2.SetActive(false);
        red3.SetActive(false);
        // Rings cannot be grabbed until a hatch has finished opening; Update turns the colliders
        // back on at that point.
        ring1.GetComponent<Collider>().enabled = false;
        ring2.GetComponent<Collider>().enabled = false;
        ring3.GetComponent<Collider>().enabled = false;
        ring4.GetComponent<Collider>().enabled = false;
        // While this is false, checkForPositionMethod ignores ring drags.
        readyToPlay = false;

        // A solved puzzle is shown at rest, with every ring in the fixed solved pose, every light
        // on and each hatch turned 90 degrees. Otherwise play starts only if the puzzle saved
        // under ID 1702 is done.
        if(PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            ring1.transform.eulerAngles = new Vector3(-90, 0, 45);
            ring2.transform.eulerAngles = new Vector3(-90, 0, 45);
            ring3.transform.eulerAngles = new Vector3(-90, 0, 45);
            ring4.transform.eulerAngles = new Vector3(-90, 0, 45);
            light1.SetActive(true);
            light2.SetActive(true);
            light3.SetActive(true);
            light1In.SetActive(true);
            light2In.SetActive(true);
            light3In.SetActive(true);

            lucka1.transform.Rotate(new Vector3(0, 90, 0));
            lucka2.transform.Rotate(new Vector3(0, 90, 0));
            lucka3.transform.Rotate(new Vector3(0, 90, 0));
        } else if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1702") == 1)
        {
            startGame();
        }
    }

    /// <summary>
    /// The entry point for play; it always begins at the first hatch.
    /// </summary>
    public void startGame()
    {
        openLucka1Method(1);
    }

    /// <summary>
    /// Binds the stage's hatch, lights and red marker, plays the hatch sound and sets the flag
    /// Update uses to swing that hatch open. An ID outside 1 to 3 sets the flag but keeps the
    /// previous references.
    /// </summary>
    public void openLucka1Method(int luckaID)
    {
        openLucka = true;
        if (luckaID == 1)
        {
            luckaToOpen = lucka1;
            currentlyOpen = 1;
            lightActive = light1;
            lightIn = light1In;
            red = red1;
            lucka1.GetComponent<PlayThisSound>().playThisSound();
        }else if (luckaID == 2)
        {
            luckaToOpen = lucka2;
            currentlyOpen = 2;
            lightActive = light2;
            lightIn = light2In;
            red = red2;
            lucka2.GetComponent<PlayThisSound>().playThisSound();
        }
        else if (luckaID == 3)
        {
            luckaToOpen = lucka3;
            currentlyOpen = 3;
            lightActive = light3;
            lightIn = light3In;
            red = red3;
            lucka3.GetComponent<PlayThisSound>().playThisSound();
        }
    }

    /// <summary>
    /// Closing uses its own hatch reference and counter, so one hatch can shut while another opens
    /// in the same frames. Unlike the opening counter, this one is zeroed here rather than when the
    /// swing ends.
    /// </summary>
    public void closeLuckaMethod(int luckaID)
    {
        closeLucka = true;
        if (luckaID == 1)
        {
            luckaToClose = lucka1;
        }
        else if (luckaID == 2)
        {
            luckaToClose = lucka2;
        }
        else if (luckaID == 3)
        {
            luckaToClose = lucka3;
        }
        closeLucka = true;
        cumClose = 0;
    }

    public void resetRings()
    {
        // Random.Range with int arguments returns a whole number from 80 to 299. Each ring
        // therefore lands well outside the win window of about 357 to 3 degrees.
        rnd1 = Random.Range(80, 300);
        rnd2 = Random.Range(80, 300);
        rnd3 = Random.Range(80, 300);
        rnd4 = Random.Range(80, 300);
        resetTheRings = true;
    }


    /// <summary>
    /// Called by a ring when its drag ends, and does nothing until a hatch has finished opening.
    /// Ring1 must be within 2 degrees of zero, the other rings within 3. When ring1 is out,
    /// lightActive goes off; when ring1 fits but a later ring does not, lightIn goes off. The red
    /// marker is on after every check that does not win.
    /// </summary>
    public void checkForPositionMethod()
    {
        if (readyToPlay)
        {
            if (ring1.transform.eulerAngles.y > 358 || ring1.transform.eulerAngles.y < 2)
            {
                red.SetActive(true);
                if (ring2.transform.eulerAngles.y > 357 || ring2.transform.eulerAngles.y < 3)
                {
                    if (ring3.transform.eulerAngles.y > 357 || ring3.transform.eulerAngles.y < 3)
                    {
                        if (ring4.transform.eulerAngles.y > 357 || ring4.transform.eulerAngles.y < 3)
                        {
                            // On a win, input is locked and the lights switch from red to lit
                            // before the finishing animation starts.
                            ring1.GetComponent<Collider>().enabled = false;
                            ring2.GetComponent<Collider>().enabled = false;
                            ring3.GetComponent<Collider>().enabled = false;
                            ring4.GetComponent<Collider>().enabled = false;
                            rotateRingsToCorrect = true;
                            readyToPlay = false;
                            lightActive.SetActive(true);
                            red.SetActive(false);
                            lightIn.SetActive(true);
                            // Each goal is the nearer edge of the window, so a ring at 1.5 eases
                            // down to 0 and one at 358.5 eases up to 359.9. The upper goal is
                            // 359.9 rather than 360 because eulerAngles reads back in 0 to 360, so
                            // 360 would come back as 0.
                            if(ring1.transform.eulerAngles.y < 2)
                            {
                                goal1 = 0;
                            } else
                            {
                                goal1 = 359.9f;
                            }
                            if (ring2.transform.eulerAngles.y < 3)
                            {
                                goal2 = 0;
                            }
                            else
                            {
                                goal2 = 359.9f;
                            }

                            if (ring3.transform.eulerAngles.y < 3)
                            {
                                goal3 = 0;
                            }
                            else
                            {
                                goal3 = 359.9f;
                            }

                            if (ring4.transform.eulerAngles.y < 3)
                            {
                                goal4 = 0;
                            }
                            else
                            {
                                goal4 = 359.9f;
                            }
                            return; //Game won!
                        } else
                        {
                            lightIn.SetActive(false);
                        }
                    }
                    else
                    {
                        lightIn.SetActive(false);
                    }
                  
                }
                else
                {
                    lightIn.SetActive(false);
                }
            } else
            {
                lightActive.SetActive(false);
                red.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Invoked one second after the rings settle. Stages 1 and 2 open the next hatch while closing
    /// the current one; stage 3 only closes its hatch and finishes the puzzle. Every stage ends by
    /// scrambling the rings, including the last.
    /// </summary>
    public void closeHatchAndReset()
    {
        lightActive.SetActive(false);
        lightIn.SetActive(false);
        if (currentlyOpen == 1)
        {
            // Opening first is safe because closing keeps separate fields. currentlyOpen now names
            // the next stage, so the next call advances again.
            openLucka1Method(2);
            closeLuckaMethod(1);
        }
        else if (currentlyOpen == 2)
        {
            openLucka1Method(3);
            closeLuckaMethod(2);
        }
        else if (currentlyOpen == 3)
        {
            closeLuckaMethod(3);
            Debug.Log("Game over");
            book.GetComponent<Bookba>().openTheBook();
            // The main camera is found by tag at this moment and turned to match rotateToThis's
            // angles.
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().rotateCameraToThis(rotateToThis.transform.eulerAngles);

            // Start reads this key to restore the solved pose on a later load.
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);

        }
        resetRings();
    }

    // Update is called once per frame
    void Update () {

        // Each ring eases toward its random target at its own speed, from 85 to 155 degrees per
        // second, so the rings stop one after another. The flag clears only once all four have
        // arrived.
        if (resetTheRings)
        {
            ring1.transform.eulerAngles = Vector3.MoveTowards(ring1.transform.eulerAngles, new Vector3(ring1.transform.eulerAngles.x, rnd1, ring1.transform.eulerAngles.z), 105 * Time.deltaTime);
            ring2.transform.eulerAngles = Vector3.MoveTowards(ring2.transform.eulerAngles, new Vector3(ring2.transform.eulerAngles.x, rnd2, ring2.transform.eulerAngles.z), 125 * Time.deltaTime);
            ring3.transform.eulerAngles = Vector3.MoveTowards(ring3.transform.eulerAngles, new Vector3(ring3.transform.eulerAngles.x, rnd3, ring3.transform.eulerAngles.z), 85 * Time.deltaTime);
            ring4.transform.eulerAngles = Vector3.MoveTowards(ring4.transform.eulerAngles, new Vector3(ring4.transform.eulerAngles.x, rnd4, ring4.transform.eulerAngles.z), 155 * Time.deltaTime);


            // The read-back angles need not equal the target exactly, so a small tolerance is used.
            if (Mathf.Abs(Mathf.DeltaAngle(ring1.transform.eulerAngles.y, rnd1)) < 0.01f)
            {
                if (Mathf.Abs(Mathf.DeltaAngle(ring2.transform.eulerAngles.y, rnd2)) < 0.01f)
                {
                    if (Mathf.Abs(Mathf.DeltaAngle(ring3.transform.eulerAngles.y, rnd3)) < 0.01f)
                    {
                        if (Mathf.Abs(Mathf.DeltaAngle(ring4.transform.eulerAngles.y, rnd4)) < 0.01f)
                        {
                            resetTheRings = false;
                        }
                    }
                }
            }
        }
        // The hatch turns luckSpeed degrees per second, and the accumulated angle ends the swing
        // on the first frame past 90. After that the rings become grabbable and play is enabled.
        if (openLucka)
        {

            luckaToOpen.transform.Rotate(new Vector3(0, 1, 0) * Time.deltaTime * luckSpeed);
            cum += Time.deltaTime * luckSpeed;
            if (cum > 90)
            {
                openLucka = false;
                ring1.GetComponent<Collider>().enabled = true;
                ring2.GetComponent<Collider>().enabled = true;
                ring3.GetComponent<Collider>().enabled = true;
                ring4.GetComponent<Collider>().enabled = true;
                readyToPlay = true;
                cum = 0;
                // A scramble still running when the hatch finishes is stopped, so play starts from
                // wherever the rings are.
                resetTheRings = false;

            }
        }
        // Closing mirrors opening with a negative turn, and it enables nothing when it ends.
        if (closeLucka)
        {
            luckaToClose.transform.Rotate(new Vector3(0, -1, 0) * Time.deltaTime * luckSpeed);
            cumClose += Time.deltaTime * luckSpeed;
            if (cumClose > 90)
            {
                closeLucka = false;

            }
        }

        // The win animation slides each ring onto its goal at 5 degrees per second, so a ring 2
        // degrees out takes about 0.4 s.
        if (rotateRingsToCorrect)
        {
            ring1.transform.eulerAngles = Vector3.MoveTowards(ring1.transform.eulerAngles, new Vector3(ring1.transform.eulerAngles.x, goal1, ring1.transform.eulerAngles.z),5*Time.deltaTime);
            ring2.transform.eulerAngles = Vector3.MoveTowards(ring2.transform.eulerAngles, new Vector3(ring2.transform.eulerAngles.x, goal2, ring2.transform.eulerAngles.z), 5* Time.deltaTime);
            ring3.transform.eulerAngles = Vector3.MoveTowards(ring3.transform.eulerAngles, new Vector3(ring3.transform.eulerAngles.x, goal3, ring3.transform.eulerAngles.z), 5 * Time.deltaTime);
            ring4.transform.eulerAngles = Vector3.MoveTowards(ring4.transform.eulerAngles, new Vector3(ring4.transform.eulerAngles.x, goal4, ring4.transform.eulerAngles.z), 5 * Time.deltaTime);


            if (Mathf.Abs(Mathf.DeltaAngle(ring1.transform.eulerAngles.y, goal1)) < 0.01f)
            {
                if (Mathf.Abs(Mathf.DeltaAngle(ring2.transform.eulerAngles.y, goal2)) < 0.01f)
                {
                    if (Mathf.Abs(Mathf.DeltaAngle(ring3.transform.eulerAngles.y, goal3)) < 0.01f)
                    {
                        if (Mathf.Abs(Mathf.DeltaAngle(ring4.transform.eulerAngles.y, goal4)) < 0.01f)
                        {
                            rotateRingsToCorrect = false;
                            // During this one-second delay the colliders stay off and readyToPlay
                            // stays false, so no drags are taken until the next hatch opens.
                            Invoke("closeHatchAndReset", 1);
                            lightIn.SetActive(true);
                        }
                    }
                }
            }
        }
    }
}

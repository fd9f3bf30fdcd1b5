/*
 * Runs a fan-and-lever puzzle that opens a grate. Each frame the fan's z angle is compared with
 * the last frame. While the fan is still, the lever collider is on and the hint text is hidden;
 * while it turns, this is reversed. Once the lever's x angle passes 304, the grate opens, but only
 * if the controller's gallerOkToOpen allows it. It turns with growing speed until about 105
 * degrees. A saved completion flag puts the grate straight into its open pose at Start.
 */
using UnityEngine;

public class FlaktGameParent : MonoBehaviour
{
    public GameObject galler;
    public GameObject sparr;
    public GameObject controller;
    public GameObject flakt;

    private float gallerSpeed;
    private float cumangle;

    private float oldZ;

    private bool checkForSparr;

    private bool openGaller;
    private bool flaktIsStopped;

    public GameObject textObject;
    public GameObject textObject1;

    private bool checkFlakt;

    public int myPuzzleID;

    // Use this for initialization
    void Start()
    {
        checkFlakt = true;
        gallerSpeed = 4.0f;
        oldZ = flakt.transform.eulerAngles.x;
        sparr.GetComponent<BoxCollider>().enabled = false;

        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID) == 1)
        {
            textObject1.SetActive(false);
            controller.GetComponent<rotateWithMyPosition>().enabled = false;
            // 105 degrees matches the cumulative angle at which the animated opening stops.
            galler.transform.Rotate(new Vector3(105f, 0, 0));
        }
    }

    // Update is called once per frame
    void Update()
    {


        // Openeran
        if (checkForSparr)
        {
            // eulerAngles.x is read in the 0–360 range, so this fires once the lever's x angle
            // goes beyond 304.
            if (sparr.transform.eulerAngles.x > 304)
            {
                openGaller = true;
                checkForSparr = false;

                // Ta bort text efter den är klar.
                if (cumangle > 105)
                {
                    openGaller = false;
                    textObject1.SetActive(false);
                    PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 1);
                }

            }

        }

        // Kolla en rörelse i flakten!
        if (checkFlakt)
        {
            // Only exact frame-to-frame equality of the z angle counts as standing still. Any
            // change at all disables the lever collider again.
            if (flakt.transform.eulerAngles.z - oldZ == 0)
            {
                checkForSparr = true;
                // The collider's enabled state acts as a latch, so the text and collider are
                // switched only on a change and not every frame.
                if (sparr.GetComponent<BoxCollider>().enabled == false)
                {
                    textObject.SetActive(false);
                    sparr.GetComponent<BoxCollider>().enabled = true;
                }
            }
            else
            {
                if (sparr.GetComponent<BoxCollider>().enabled == true)
                {
                    textObject.SetActive(true);
                    sparr.GetComponent<BoxCollider>().enabled = false;
                }

            }

            oldZ = flakt.transform.eulerAngles.z;



        }
        if (openGaller)
        {
            if (controller.GetComponent<rotateWithMyPosition>().gallerOkToOpen)
            {
                controller.GetComponent<rotateWithMyPosition>().enabled = false;
                galler.transform.Rotate(Vector3.right * Time.deltaTime * gallerSpeed);
                // Speed grows by 10% each frame, so the opening speeds up per frame and not per
                // second. Starting from 4, it is about 10.4 after 10 frames.
                gallerSpeed = gallerSpeed * 1.1f;
                // Accumulates roughly the degrees turned, using the speed after this frame's
                // increase. It ends the opening once past 105.
                cumangle = cumangle + Time.deltaTime * gallerSpeed;
                galler.GetComponent<PlayThisSound>().playThisSound();
                if (cumangle > 105f)
                {
                    galler.GetComponent<PlayThisSound>().stopPlayingThisSound();
                    openGaller = false;
                }
            }
        }


    }


}

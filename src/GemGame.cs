using UnityEngine;

/// <summary>
/// Completes a gem puzzle once both laserIn and gemInPlace are true. Nothing in this class sets
/// them; they are read every Update. The laser alone lights the first glow. Both together light the
/// special glow, save the done flag, move the camera, disable the blocker's colliders and open the
/// eye door after 2 s. The door and eye then rise 0.4 units per second until they have moved about
/// 3 units.
/// </summary>
public class GemGame : MonoBehaviour
{
    public bool laserIn;
    public bool gemInPlace;

    public GameObject gloria1;
    public GameObject gloariasSpeciaL;

    public GameObject eyeDoor;
    public GameObject eyeEye;

    public GameObject blocker;

    public int myPuzzleID;

    private bool checkForChanges;

    private float doorCounter;
    private bool openDoor;

    private bool moveCameraToPlace;

    private GameObject cam;

    public Vector3 camPos;
    public Vector3 camRot;

    // Use this for initialization
    void Start()
    {
        checkForChanges = true;
        Invoke("findcam", 0.1f);

        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 0);
        }

        // The restore lifts the door and eye the same 3 units the animation covers.
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            gloariasSpeciaL.SetActive(true);
            gloria1.SetActive(true);
            checkForChanges = false;
            eyeDoor.transform.position = eyeDoor.transform.position + new Vector3(0, 3f, 0);
            eyeEye.transform.position = eyeEye.transform.position + new Vector3(0, 3f, 0);

            foreach (Collider col in blocker.GetComponents<Collider>())
            {
                col.enabled = false;
            }
        }


    }

    public void findcam()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    // Update is called once per frame
    void Update()
    {
        if (checkForChanges)
        {
            // After completion, checkForChanges stays false, so the glows no longer follow the
            // laser.
            if (laserIn)
            {
                gloria1.SetActive(true);

                if (gemInPlace)
                {
                    gloariasSpeciaL.SetActive(true);
                    checkForChanges = false;
                    PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 1);
                    cam.GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(camPos, camRot);
                    GameObject.FindGameObjectWithTag("MoverController").GetComponent<moverController>().justClickedThis(3, 4);
                    Invoke("openSoon", 2f);

                    foreach (Collider col in blocker.GetComponents<Collider>())
                    {
                        col.enabled = false;
                    }
                }
            }
            else
            {
                gloria1.SetActive(false);
                gloariasSpeciaL.SetActive(false);
            }
        }

        if (openDoor)
        {
            // The counter grows at the same 0.4 per second as the rise, so it equals the distance
            // risen. It stops past 3, after about 7.5 s.
            doorCounter = doorCounter + 1.0f * Time.deltaTime * 0.4f;

            eyeDoor.transform.position = eyeDoor.transform.position + new Vector3(0, 1.0f, 0) * Time.deltaTime * 0.4f;
            eyeEye.transform.position = eyeEye.transform.position + new Vector3(0, 1.0f, 0) * Time.deltaTime * 0.4f;

            // Called every frame while the door moves, and stopped once when it finishes.
            GetComponent<PlayThisSound>().playThisSound();

            if(doorCounter > 3)
            {
                GetComponent<PlayThisSound>().stopPlayingThisSound();

                openDoor = false;
            }
        }






    }


    public void openSoon()
    {
        openDoor = true;
    }



}

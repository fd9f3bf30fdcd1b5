/*
 * Runs a six-step button sequence lock. Each pressed id is compared with correctSequence at the
 * current position: a match advances the position and a miss sends it back to the start. On the
 * sixth match the door starts opening after half a second, the two controls are frozen and made
 * undraggable, and the camera is moved to a fixed viewpoint. Completion is saved in PlayerPrefs
 * and restored in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorPuzzleParent : MonoBehaviour
{
    public int[] correctSequence;
    private int counter;
    private bool gameOver;
    private bool openDoor;
    public int myPuzzleID;
    public GameObject door;
    /// <summary>
    /// Degrees turned so far by the opening animation.
    /// </summary>
    private float angle;
    public GameObject moveToThisObject;
    public GameObject contLeft;
    public GameObject contTop;

    // Start is called before the first frame update
    void Start()
    {
        counter = 0;
        if(PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 0);
        }

        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            gameOver = true;
            // The restored solved state turns the door 165 degrees at once.
            door.transform.Rotate(0, 0, 165);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (openDoor)
        {
            door.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * 30);
            angle += Time.deltaTime * 30;
            // Turns at 30 degrees per second, so the door passes 135 degrees after about 4.5
            // seconds.
            if(angle > 135)
            {
                openDoor = false;
            }
        }
    }

    public void openDoorSoon()
    {
        openDoor = true;
        door.GetComponent<PlayThisSound>().playThisSound();
        PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
    }

    public void pressedAButton(int ID_)
    {
        if (!gameOver)
        {
            // A wrong press resets counter to 0 and is not checked again against the first step.
            // If the wrong id happens to equal correctSequence[0], it must be pressed again.
            if (correctSequence[counter] == ID_)
            {
                counter++;
                // The required length is fixed at six, so correctSequence needs at least six
                // entries.
                if (counter >= 6)
                {
                    // gameOver is set right away, so presses during the half-second delay are
                    // ignored.
                    Invoke("openDoorSoon", 0.5f);
                    gameOver = true;
                    contLeft.GetComponent<rotateWithMyPosition>().gameOver = true;
                    contTop.GetComponent<rotateWithMyPosition>().gameOver = true;
                    contLeft.GetComponent<IcanBeDragged>().enabled = false;
                    contTop.GetComponent<IcanBeDragged>().enabled = false;
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(moveToThisObject.transform.position, moveToThisObject.transform.eulerAngles);
                }
            }
            else
            {
                counter = 0;
            }
        }
    }
}

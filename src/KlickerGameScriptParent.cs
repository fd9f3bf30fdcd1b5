/*
 * Runs a sequence-click puzzle whose pieces report clicks through gotClicked. Each click is
 * checked against correctSequence at the current counter. A right click shows the piece's hint
 * sprite and advances; a wrong click clears the pieces, marks the clicked one wrong and restarts
 * from zero. Eight correct clicks in a row save the solved flag, disable the bridge collider, turn
 * the camera and let Update slide the bridge into place. A saved solved flag puts the bridge there
 * at Start.
 */
using UnityEngine;

public class KlickerGameScriptParent : MonoBehaviour
{
    public int[] correctSequence;
    int counter = 0;
    public GameObject[] pieces;
    bool oneActive = false;
    bool gameOver = false;
    bool openBridge = false;
    public GameObject bridge;
    public GameObject broFinalPosition;
    public GameObject moveToThis;
    public int myPuzzleID;
    GameObject cam;
    public AudioSource source;
    public AudioClip clip;
    public AudioClip broClip;
    int numberClicks;
	// Start is called before the first frame update
	void Start()
    {
        // The "Reset" flag clears the saved state before it is read below.
        if (PlayerPrefs.GetInt("Reset") == 1) 
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
        }

        // cam is set 0.1 seconds later by findCam; gotClicked uses it for monologue lines and the
        // camera turn.
        Invoke("findCam", 0.1f);
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1) 
        {
            gameOver = true;
            bridge.transform.position = broFinalPosition.transform.position;
            bridge.GetComponent<Collider>().enabled = false;
        }
    }

    public void findCam()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    // Update is called once per frame
    void Update()
    {
        if (openBridge) 
        {
            bridge.transform.position = Vector3.MoveTowards(bridge.transform.position, broFinalPosition.transform.position, 1f*Time.deltaTime);
           // Stops once MoveTowards has reached the final position, then ends the moving sound.
           if (bridge.transform.position == broFinalPosition.transform.position) {
                openBridge = false;
                GetComponent<PlayThisSound>().stopPlayingThisSound();
            }
        }
    }

    public void resetThem() {
        foreach (GameObject piece in pieces) {
            piece.GetComponent<KlickerIndividualGame>().changeSprite(0);
        }
    }


    public void gotClicked(int _ID, KlickerIndividualGame klicker) 
    {
        if (!gameOver) 
        {
            GetComponent<PlayThisSound>().playThisSound();
            numberClicks++;
            // Clicks are counted only while the game is unsolved; the 15th and 55th clicks each
            // trigger a monologue line.
            if (numberClicks == 15 || numberClicks == 55) 
            {
                cam.GetComponent<MonologScript>().incomingText(22, 3);
            }
            if (correctSequence[counter] == _ID)
            {
                klicker.changeSprite(1);
                counter++;
                // counter indexes correctSequence up to 7, so it needs at least 8 entries.
                if (counter == 8)
                {
                    Debug.Log("Game Complete");
                    bridge.GetComponent<Collider>().enabled = false;
                    gameOver = true;
                    openBridge = true;
                    GetComponent<PlayThisSound>().playThisSoundOverRideTrumma();
                    cam.GetComponent<CameraScript>().rotateCameraToThis(moveToThis.transform.eulerAngles);
                    PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
                }
                // oneActive is false only before the very first click. After that, a correct click
                // at counter 1 clears the board and re-marks only this piece, removing any
                // leftover wrong or hint sprites.
                if (!oneActive)
                {
                    oneActive = true;
                }
                else if (counter == 1)
                {
                    resetThem();
                    klicker.changeSprite(1);
                }

            }
            else
            {
                if (!oneActive)
                {
                    oneActive = true;
                }
                else
                {
                    resetThem();
                }
                klicker.changeSprite(2);

                counter = 0;
            }
        }
    }
}

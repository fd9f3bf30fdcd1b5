/*
 * Judges a three-line pipe puzzle. Each pipe rotation reports its status through gotRotated, and
 * the status is stored per pipe in that line's counter array. A line counts as solved when its
 * statuses sum to exactly 15, 16 or 27. When all three lines are solved, the middle turns green,
 * this object's collider turns on, the pillars on pendlingsParent stop, and a done flag is saved
 * under "ThisGameIsDone_ID_" plus the puzzle id. Start clears that flag on Reset, or otherwise
 * restores the solved state from it.
 */
using UnityEngine;

public class PendlingControlParent : MonoBehaviour {

    bool leftLineDone, midLineDone, rightLineDone;

    public GameObject[] leftLineObjects, midLineObjects, rightLineObjects;

    /// <summary>
    /// Latest status per pipe index, sized to match the object arrays; a pipe id outside that range
    /// throws in gotRotated.
    /// </summary>
    int[] leftLineCounter, midLineCounter, rightLineCounter;

    public GameObject greenMiddle, redMiddle;
    public GameObject pendlingsParent;
    public int myPuzzleID;
    Collider myCol;
    // Use this for initialization
    void Start () {
        this.leftLineCounter = new int[leftLineObjects.Length];
        this.midLineCounter = new int[midLineObjects.Length];
        this.rightLineCounter = new int[rightLineObjects.Length];
        this.greenMiddle.SetActive(false);
        myCol = GetComponent<Collider>();
        // The collider stays off until the puzzle is solved.
        myCol.enabled = false;

        if (PlayerPrefs.GetInt("Reset") == 1) {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
        } 

        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1) {
            myCol.enabled = true;
            this.greenMiddle.SetActive(true);
            this.redMiddle.SetActive(false);
            // Stopping the pillars is deferred 0.2 s through StopPillarsSoon instead of being
            // called directly here.
            Invoke("StopPillarsSoon",0.2f);
        }
    }

    public void StopPillarsSoon() {
        this.pendlingsParent.GetComponent<PillarGameParent>().stopThePillars();
    }
    // Update is called once per frame
    void Update () {
		
	}

    public void checkLeft() {
        int foundCounter = 0;
        foreach (int ting in this.leftLineCounter) {
            foundCounter += ting;
        }
        // Only the sum is compared, so any mix of statuses that adds to 15 passes. A line that
        // stops matching is marked unsolved again.
        if (foundCounter == 15) {
            Debug.Log("LeftDone");
            this.leftLineDone = true;
            checkAll();
        } else {
            this.leftLineDone = false;
        }
    }

    public void checkMid() {
        int foundCounter = 0;
        foreach (int ting in this.midLineCounter) {
            foundCounter += ting;
        }
        if (foundCounter == 16) {
            Debug.Log("MidDone");
            this.midLineDone = true;
            checkAll();
        } else {
            this.midLineDone = false;
        }
    }

    public void checkRight() {
        int foundCounter = 0;
        foreach (int ting in this.rightLineCounter) {
            foundCounter += ting;
        }
        if (foundCounter == 27) {
            Debug.Log("RigthDone");
            this.rightLineDone = true;
            checkAll();
        } else {
            this.rightLineDone = false;
        }
    }

    public void checkAll() {
        // Runs only right after a line check succeeds, so completion happens on the rotation that
        // finishes the last line; the flag is saved then.
        if (this.rightLineDone == true && this.midLineDone == true && this.leftLineDone == true) {
            this.greenMiddle.SetActive(true);
            this.redMiddle.SetActive(false);
            myCol.enabled = true;
            this.pendlingsParent.GetComponent<PillarGameParent>().stopThePillars();
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);

        }
    }

    /// <summary>
    /// line_ID 1, 2 or 3 picks the line; any other value stores nothing but still plays the sound.
    /// </summary>
    public void gotRotated(int line_ID, int id_Pipe, int status) {
        if (line_ID == 1) {
            this.leftLineCounter[id_Pipe] = status;
            this.checkLeft();
        } else if (line_ID == 2) {
            this.midLineCounter[id_Pipe] = status;
            this.checkMid();
        } else if (line_ID == 3) {
            this.rightLineCounter[id_Pipe] = status;
            this.checkRight();
        }
        GetComponent<PlayThisSound>().playThisSoundOverRide();
    }
}

/*
 * Handles a draggable shaft that must be pushed along -z past three locks in order. Each frame the
 * drag limit minPos is set to the border of the first closed lock, and each open lock's collider
 * is off while the shaft is beyond its border. Crossing gameOverBorder ends the puzzle: colliders
 * go off, the done flag is saved and the door is tagged as a level loader. Two seconds later
 * doorToOpen turns 15 degrees with a sound. Start replays the solved state when the flag is set.
 */
using UnityEngine;

public class SecondLevel_DoorGameMovingShaft : MonoBehaviour {
    public GameObject lock1, lock2, lock3;
    /// <summary>
    /// The lock colliders and scripts are looked up once in Start and read every frame.
    /// </summary>
    Collider col1, col2, col3;
    SecondLevel_DoorGame_Lock scriptlock1, scriptlock2, scriptlock3;
    public GameObject lock1Border, lock2Border, lock3Border,gameOverBorder;
    IcanBeDragged draggedScript;

    bool gameOver;

    bool openDoor;

    public GameObject doorToOpen;

    public int myPuzzleID;

    /// <summary>
    /// Degrees the door has turned during the opening animation.
    /// </summary>
    float angleCounter;

    public GameObject door;
    // Use this for initialization
    void Start () {
        this.col1 = this.lock1.GetComponent<Collider>();
        this.col2 = this.lock2.GetComponent<Collider>();
        this.col3 = this.lock3.GetComponent<Collider>();
        this.scriptlock1 = this.lock1.GetComponent<SecondLevel_DoorGame_Lock>();
        this.scriptlock2 = this.lock2.GetComponent<SecondLevel_DoorGame_Lock>();
        this.scriptlock3 = this.lock3.GetComponent<SecondLevel_DoorGame_Lock>();
        this.draggedScript = this.GetComponent<IcanBeDragged>();

        // On a reset the saved flag is cleared before it is read below, so the puzzle starts
        // unsolved.
        if (PlayerPrefs.GetInt("Reset") == 1) {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
        }

        // Replays the solved end state with no animation: the door is rotated the full 15 degrees,
        // the shaft is pushed back and hidden, and every collider is off.
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID) == 1) {
            this.gameOver = true;
            this.doorToOpen.transform.Rotate(new Vector3(0,0,15));
            this.doorToOpen.GetComponent<GotText>().enabled = false;
            transform.position = transform.position - new Vector3(0,0,0.5f);
            this.GetComponent<MeshRenderer>().enabled = false;
            this.lock1.GetComponent<Collider>().enabled = false;
            this.lock2.GetComponent<Collider>().enabled = false;
            this.lock3.GetComponent<Collider>().enabled = false;
            this.GetComponent<Collider>().enabled = false;
            this.door.transform.tag = "LevelLoader";
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (this.gameOver == false) {
            // An open lock's collider turns off once the shaft's z goes below the lock border and
            // back on if the shaft is pulled back; a closed lock's collider is left as it is.
            if (this.scriptlock1.iAmOpen == true) {
                if (transform.position.z < lock1Border.transform.position.z) {
                    col1.enabled = false;
                } else if (transform.position.z >= lock1Border.transform.position.z) {
                    col1.enabled = true;
                }
            }

            if (this.scriptlock2.iAmOpen == true) {
                if (transform.position.z < lock2Border.transform.position.z) {
                    col2.enabled = false;
                } else if (transform.position.z >= lock2Border.transform.position.z) {
                    col2.enabled = true;
                }
            }

            if (this.scriptlock3.iAmOpen == true) {
                if (transform.position.z < lock3Border.transform.position.z) {
                    col3.enabled = false;
                } else if (transform.position.z >= lock3Border.transform.position.z) {
                    col3.enabled = true;
                }
            }


            // Locks count only in order. With lock 1 open and lock 2 closed, the limit is lock 2's
            // border even if lock 3 is open. With all three open, the limit is the drag script's
            // own minimum.
            if (this.scriptlock1.iAmOpen == false) {
                 draggedScript.minPos = this.lock1Border.transform.position.z;
            } else if (this.scriptlock1.iAmOpen == true && this.scriptlock2.iAmOpen == false) {
                draggedScript.minPos = this.lock2Border.transform.position.z;
            } else if (this.scriptlock1.iAmOpen == true && this.scriptlock2.iAmOpen == true && this.scriptlock3.iAmOpen == false) {
                draggedScript.minPos = this.lock3Border.transform.position.z;
            } else if(this.scriptlock1.iAmOpen == true && this.scriptlock2.iAmOpen == true && this.scriptlock3.iAmOpen == true) {
                draggedScript.minPos = this.draggedScript.minPosition.transform.position.z;
            }

            // Setting gameOver makes this block run once and stops the lock checks above on later
            // frames.
            if (this.transform.position.z < this.gameOverBorder.transform.position.z) {
                this.gameOver = true;
                this.lock1.GetComponent<Collider>().enabled = false;
                this.lock2.GetComponent<Collider>().enabled = false;
                this.lock3.GetComponent<Collider>().enabled = false;
                this.GetComponent<Collider>().enabled = false;
                this.doorToOpen.GetComponent<GotText>().enabled = false;
                Debug.Log("Game Over");
                // The tag and saved flag change now; the door starts turning two seconds later
                // through openDoorInASecond.
                Invoke("openDoorInASecond",2);
                this.GetComponent<Collider>().enabled = false;
                PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
                this.door.transform.tag = "LevelLoader";
            }
        }

        // This sits outside the gameOver check so the door keeps turning after the puzzle ends. At
        // 4 degrees per second it takes about 3.75 s to pass 15, and it overshoots by up to one
        // frame's step.
        if (openDoor) {
            this.doorToOpen.transform.Rotate(new Vector3(0, 0, 4) * Time.deltaTime);
            this.angleCounter += 4 * Time.deltaTime;
            if (this.angleCounter > 15) {
                this.openDoor = false;
                this.GetComponent<PlayThisSound>().stopPlayingThisSound();
            }
        }
	}

    /// <summary>
    /// Starts the door rotation and its sound; Update stops the sound once the angle passes 15.
    /// </summary>
    public void openDoorInASecond() {
        this.openDoor = true;
        this.GetComponent<PlayThisSound>().playThisSound();
    }
}

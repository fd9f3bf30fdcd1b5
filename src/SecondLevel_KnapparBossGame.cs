/*
 * Runs a five-press sequence puzzle. Each button press calls pressedAButton with its id; a match
 * with correctrad[counter] advances the counter, and a mismatch resets it to 0. The fifth match
 * swaps oldCaesar for newCaesar, saves the done flag and forces the main camera to camPos and
 * camRot. Start restores the swapped objects from the flag unless a reset clears it.
 */
using UnityEngine;

public class SecondLevel_KnapparBossGame : MonoBehaviour {

    /// <summary>
    /// Only the first five entries are used, so the array needs at least five.
    /// </summary>
    public int[] correctrad;

    int counter;
    bool gameOver;
    public GameObject oldCaesar,newCaesar;

    public int myPuzzleID;

    public Vector3 camPos;
    public Vector3 camRot;
	// Use this for initialization
	void Start () {
        this.newCaesar.SetActive(false);
        this.counter = 0;
        if (PlayerPrefs.GetInt("Reset") == 1) {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
        } else if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1) {
            this.oldCaesar.SetActive(false);
            this.newCaesar.SetActive(true);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void pressedAButton(int id_) {
        if (!gameOver) {
            // A wrong press isn't counted as a new first press. With a sequence starting 3, 1,
            // pressing 3, 3 leaves the counter at 0, not 1.
            if (this.correctrad[counter] == id_) {
                this.counter++;
                if (this.counter == 5) {
                    this.gameOver = true;
                    this.oldCaesar.SetActive(false);
                    this.newCaesar.SetActive(true);
                    PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(camPos, camRot);
                }
            } else {
                this.counter = 0;
            }
        }
    }
}

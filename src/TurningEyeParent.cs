/*
 * Checks a three-ring alignment puzzle and opens its gate. On each wheel release,
 * justLetGoOfAWheel tests every ring's z angle against 28 within tolerans. On success it plays a
 * sound, moves the camera to movetothis, calls moveTheSpear on all spears and saves a done flag
 * under myPuzzleID. Start replays the spears from that flag, after the Reset preference has
 * cleared it.
 */
using UnityEngine;

public class TurningEyeParent : MonoBehaviour {

    public GameObject ring1, ring2, ring3;
    public float tolerans;
    bool openTheGate;
    public GameObject[] spears;
    GameObject cam;
    public GameObject movetothis;
    public int myPuzzleID;
    public GameObject audioThis;

    // Use this for initialization
    void Start () {
        // cam is looked up 0.1 seconds after Start, so justLetGoOfAWheel must not succeed before
        // then.
        Invoke("findCamSoon", 0.1f);
        if (PlayerPrefs.GetInt("Reset") == 1) PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 0);
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID) == 1) {
            openGateSoon();
            this.GetComponent<Collider>().enabled = false;
        }
	}

    public void findCamSoon() {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    public void openGateSoon() {
        foreach (GameObject item in spears) {
            item.GetComponent<moveSpearInTurningEyeGame>().moveTheSpear();
        }
    }

    public void startSound() {
        audioThis.GetComponent<PlayThisSound>().playThisSound();
    }

    public void justLetGoOfAWheel() {
        // eulerAngles.z lies in 0 to 360, so with tolerans 5 a ring at 30 gives 2 and passes,
        // while one at 20 gives -8 and fails.
        float zangle1 = ring1.transform.eulerAngles.z - 28;
        float zangle2 = ring2.transform.eulerAngles.z - 28;
        float zangle3 = ring3.transform.eulerAngles.z - 28;

        if (Mathf.Abs( zangle1) < tolerans && Mathf.Abs(zangle2) < tolerans && Mathf.Abs(zangle3) < tolerans) {
            Debug.Log("Done");
            openTheGate = true;
            Invoke("startSound", 0.5f);
            cam.GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(movetothis.transform.position, movetothis.transform.eulerAngles);
            // The sound starts at 0.5 seconds and the spears move at 1 second, after the camera
            // move has begun.
            Invoke("openGateSoon",1f);
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 1);
            this.GetComponent<Collider>().enabled = false;
        }
    }
}

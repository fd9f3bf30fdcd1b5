/*
 * Runs one of two linked tables of five discs. Each of buttons 1 to 4 swaps the discs in two
 * neighbouring slots by turning both 180 degrees around that button's pivot. After every swap the
 * left table reports its order to rightTable. Once both orders are correct, the right table saves
 * the puzzle as done, moves the camera and swings the gate open 88 degrees.
 */
using UnityEngine;

public class RotatingTableScript : MonoBehaviour {
    /// <summary>
    /// plats1 to plats5 record which disc currently sits in each slot. They start as skiva1 to
    /// skiva5 and are swapped by pressedAButton.
    /// </summary>
    private GameObject plats1;
    private GameObject plats2;
    private GameObject plats3;
    private GameObject plats4;
    private GameObject plats5;
    private GameObject activeSkiva1;
    private GameObject activeSkiva2;
    private GameObject roteringsPunk;
    public GameObject skiva1;
    public GameObject skiva2;
    public GameObject skiva3;
    public GameObject skiva4;
    public GameObject skiva5;
    public GameObject rot1;
    public GameObject rot2;
    public GameObject rot3;
    public GameObject rot4;
    public float rotateSpeed;
    private float cum;
    private float cumgaller;
    private bool rotateTheSkivas;
    private bool openDoor;
    private bool gameOver;
    public int myPuzzleID;

    public bool left;
    public bool right;
    public bool superParent;
    public GameObject rightTable;
    public GameObject galler;
    public GameObject movetoThis;
    public  GameObject cam;
    /// <summary>
    /// The right table's view of each side. leftCorrect there is set through leftReporting.
    /// </summary>
    private bool rightCorrect;
    private bool leftCorrect;
    // Use this for initialization
    void Start () {
        plats1 = skiva1;
        plats2 = skiva2;
        plats3 = skiva3;
        plats4 = skiva4;
        plats5 = skiva5;
        // Only a table with superParent set handles reset and saved state or looks up the camera.
        // On any other table, cam keeps its inspector value.
        if (superParent){
            if (PlayerPrefs.GetInt("Reset") == 1){
                PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID.ToString(),0);
                PlayerPrefs.SetInt("GlueOnStick",0);
            }
            // A puzzle already solved starts with the gate turned open in one step, and further
            // swaps never animate.
            if (PlayerPrefs.GetInt("ThisGameIsDone_ID_"+myPuzzleID.ToString()) == 1){
              gameOver = true;
              galler.transform.Rotate(new Vector3(0,0,-1) * 88);
              
            }else{
                Invoke("findcam",0.1f);
            }
        }
	}
    public void findcam(){
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }
	// Update is called once per frame
	void Update () {
        // The gate swings at 20 degrees per second until it passes 88 degrees, then its sound
        // stops.
        if (openDoor){
            galler.transform.Rotate(new Vector3(0,0,-1) * Time.deltaTime*20); 
            cumgaller += Time.deltaTime*20;
            if (cumgaller > 88){
                openDoor = false;
                galler.GetComponent<PlayThisSound>().stopPlayingThisSound();
            }
        }
	    // Both discs and the pivot turn at 10 degrees per second times rotateSpeed, since 180/18
	    // is 10. With rotateSpeed 2, one swap takes 9 seconds.
	    if (rotateTheSkivas && !gameOver){
            activeSkiva1.transform.RotateAround(roteringsPunk.transform.position, Vector3.up, (180 * Time.deltaTime)/18 * rotateSpeed);
            activeSkiva2.transform.RotateAround(roteringsPunk.transform.position,Vector3.up, (180 * Time.deltaTime)/18 * rotateSpeed);
            roteringsPunk.transform.Rotate(new Vector3(0,0,1) * (180 * Time.deltaTime)/18 * rotateSpeed); 
            cum += (180 * Time.deltaTime)/18 * rotateSpeed; 
            if (cum > 180){
                
                // The overshoot past 180 is turned back so the discs land exactly in each other's
                // slots. For example, a cum of 183 rotates back 3 degrees.
                activeSkiva1.transform.RotateAround(roteringsPunk.transform.position, Vector3.up, -(cum-180));
                activeSkiva2.transform.RotateAround(roteringsPunk.transform.position,Vector3.up, -(cum-180));
                roteringsPunk.transform.Rotate(new Vector3(0,0,1) *(-cum+180)); 
                rotateTheSkivas = false;
                cum = 0;
                checkIfCorrect();
            }
        }
	}
    /// <summary>
    /// Called by the left table after each check. The right table finishes the puzzle here when its
    /// own order was already correct.
    /// </summary>
    public void leftReporting(bool status){
        if (status){
            leftCorrect = true;
            if (rightCorrect && !gameOver){
                Debug.Log("DONE!");
                PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID,1);
                cam.GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(movetoThis.transform.position,movetoThis.transform.eulerAngles);
                gameOver = true;
                openDoor = true;
                galler.GetComponent<PlayThisSound>().playThisSound();
            }
        }else{
            leftCorrect = false;
        }
    }
    public void checkIfCorrect(){
        if (right){
            // The right table's solved order, as disc ids in slots 1 to 5, is 1, 5, 2, 3, 4.
            if (plats1.GetComponent<PlattaScript>().id == 1 && plats2.GetComponent<PlattaScript>().id == 5 && plats3.GetComponent<PlattaScript>().id == 2 && plats4.GetComponent<PlattaScript>().id == 3 && plats5.GetComponent<PlattaScript>().id == 4){ 
                rightCorrect = true;
                if (leftCorrect){
                    Debug.Log("DONE!");
                    PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID,1);
                    cam.GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(movetoThis.transform.position,movetoThis.transform.eulerAngles);
                    gameOver = true;
                    openDoor = true;
                    galler.GetComponent<PlayThisSound>().playThisSound();
                }
            }else{
                rightCorrect = false;
            }
        }else if (left){
            // The left table's solved order is 5, 1, 4, 3, 2. It reports every result, so a later
            // wrong swap clears leftCorrect on the right table.
            if (plats1.GetComponent<PlattaScript>().id == 5 && plats2.GetComponent<PlattaScript>().id == 1 && plats3.GetComponent<PlattaScript>().id == 4 && plats4.GetComponent<PlattaScript>().id == 3 && plats5.GetComponent<PlattaScript>().id == 2){ 
                leftCorrect = true;
                rightTable.GetComponent<RotatingTableScript>().leftReporting(true);
            }else{
                leftCorrect = false;
                rightTable.GetComponent<RotatingTableScript>().leftReporting(false);
            }
        }
    }
    /// <summary>
    /// Presses during a running swap are ignored. The slot variables are swapped at once, before
    /// the animation, so they already match the final layout when checkIfCorrect runs.
    /// </summary>
    public void pressedAButton(int id_){
        if (!rotateTheSkivas){
            if(id_ == 1){
                activeSkiva1 = plats1;
                activeSkiva2 = plats2;
                GameObject swap = plats1;
                plats1 = plats2;
                plats2 = swap;
                roteringsPunk = rot1;
            }else if(id_ == 2){
                activeSkiva1 = plats2;
                activeSkiva2 = plats3;
                GameObject swap = plats2;
                plats2 = plats3;
                plats3 = swap;
                roteringsPunk = rot2;
            }else if(id_ == 3){
                activeSkiva1 = plats3;
                activeSkiva2 = plats4;
                GameObject swap = plats3;
                plats3 = plats4;
                plats4 = swap;
                roteringsPunk = rot3;
            }else if(id_ == 4){
                activeSkiva1 = plats4;
                activeSkiva2 = plats5;
                GameObject swap = plats4;
                plats4 = plats5;
                plats5 = swap;
                roteringsPunk = rot4;
            }
            rotateTheSkivas = true;
        }
    }
}

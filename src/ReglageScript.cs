/*
 * Implements a slider puzzle. After ClickedOnMe, a one-finger vertical drag moves this object
 * along the line from its start to goalTopReglage. Reaching the top starts bro moving to broGoal
 * with a sound and saves the puzzle as done under myPuzzleID. A puzzle saved as done instead puts
 * bro at its goal 0.1 s after start and blocks input.
 */
using UnityEngine;

public class ReglageScript : MonoBehaviour {
    private bool listen;
    private float oldDeltaY;
    private bool firstTouch = true;
    private bool startBro;
    private Vector3 directionOfMovement;
    private Vector3 startPosition;
    public GameObject goalTopReglage;
    public GameObject bro;
    public GameObject broGoal;
    public GameObject dummysound;
    public int myPuzzleID;
    public bool gameOver;
    // Use this for initialization
    void Start () {
        startPosition = this.gameObject.transform.position;
        directionOfMovement = Vector3.Normalize( goalTopReglage.transform.position - startPosition);
        // A Reset flag clears this puzzle's saved state before it is read on the next line.
        if (PlayerPrefs.GetInt("Reset") == 1){
            PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID.ToString(),0);
        }
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_"+myPuzzleID.ToString()) == 1){
            Invoke("movesoon",0.1f);
            gameOver = true;
            bro.GetComponent<Collider>().enabled = false;
        }
	}

    public void movesoon(){
        bro.transform.position = broGoal.transform.position;
    }
	// Update is called once per frame
	void Update () {
	    if (listen && !gameOver){
            if (Input.touchCount == 1)
            {
                float deltaY = Input.GetTouch(0).deltaPosition.y;
                // The first nonzero delta of a drag is cut to a 20th to damp the jump when the
                // finger lands. oldDeltaY stays 0 here, so firstTouch alone decides.
                if (oldDeltaY == 0 && deltaY != 0 && firstTouch ){
                    deltaY = deltaY/20;
                    firstTouch = false;
                }
                // The drag is divided by screen width, so a swipe across the whole width moves the
                // object one unit along the normalized direction.
                float kob = 1*deltaY / Screen.width;
                this.transform.position += kob*directionOfMovement;
                // Clamping y between start and top, and z between top and start, keeps the object
                // on the segment. This relies on the top being higher and at a smaller z than the
                // start.
                float clampY = Mathf.Clamp(this.transform.position.y,startPosition.y,goalTopReglage.transform.position.y);
                float clampZ = Mathf.Clamp(this.transform.position.z,goalTopReglage.transform.position.z,startPosition.z);
                this.transform.position = new Vector3(this.transform.position.x,clampY,clampZ);
                // Exact equality holds once clamping has pinned y to the top. startBro makes this
                // fire only once.
                if (this.transform.position.y == goalTopReglage.transform.position.y && !startBro){
                    startBro = true;
                    dummysound.GetComponent<PlayThisSound>().playThisSound();
                    this.GetComponent<Collider>().enabled = false;
                    PlayerPrefs.SetInt("ThisGameIsDone_ID_"+this.myPuzzleID,1);
                }
                // Lifting the finger ends listening, so each drag needs a new ClickedOnMe.
                if (Input.GetTouch(0).phase == TouchPhase.Ended){
                    listen = false;
                    firstTouch = true;
                }
            }
        }
        // bro moves at 1.2 units per second. On arrival the sound stops and bro's collider is
        // turned off.
        if (startBro){
            bro.transform.position = Vector3.MoveTowards(bro.transform.position,broGoal.transform.position,1.2f*Time.deltaTime);
            if (bro.transform.position == broGoal.transform.position){
                startBro = false;
                gameOver = true;
                dummysound.GetComponent<PlayThisSound>().stopPlayingThisSound();
                bro.GetComponent<Collider>().enabled = false;
            }
        }
	}
    public void ClickedOnMe(){
        listen = true;
    }
}

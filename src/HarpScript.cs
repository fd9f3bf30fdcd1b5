/*
 * Runs a five-string harp puzzle. A one-finger horizontal swipe picks the string nearest the
 * touched point and asks its StringScript to vibrate, while playedString, called with a string id,
 * steps through correctSeq. Twelve correct notes in a row save the puzzle as done, hide the hint
 * object, notify FourthRedPyramidGame, slide the axel into place and move the camera half a second
 * later. Touch input is only read while listen is true; lifting the finger turns it off until
 * ClickedOnMe turns it back on. A saved done flag skips the game on load and snaps the axel
 * straight to its final place.
 */
using UnityEngine;

public class HarpScript : MonoBehaviour
{
	public GameObject s1;
    public GameObject s2;
    public GameObject s3;
    public GameObject s4;
    public GameObject s5;
    /// <summary>
    /// Rest positions of the five strings, cached once in Start; the nearest-string test compares
    /// the swipe hit point against these, not against the strings' live positions.
    /// </summary>
    Vector3 p1;
    Vector3 p2;
    Vector3 p3;
    Vector3 p4;
    Vector3 p5;
    StringScript ss1;
    StringScript ss2;
    StringScript ss3;
    StringScript ss4;
    StringScript ss5;

    Camera cam;

    /// <summary>
    /// Screen width in pixels, used to turn the summed swipe travel into a share of the screen.
    /// </summary>
    float width;
    float distance;

    /// <summary>
    /// Expected string ids in order; playedString reads entries 0 to 11, so the array needs at
    /// least twelve.
    /// </summary>
    public int[] correctSeq;
    /// <summary>
    /// Number of correct notes played in a row so far, which is also the index of the next expected
    /// entry in correctSeq.
    /// </summary>
    int counter;

    public int myPuzzleID;

    bool listen = true;

    GameObject camObject;

    public GameObject axel;
    public GameObject gemController;
    public GameObject axelFinalPositionObject;
    Vector3 finalAxelPosition;
    bool moveAxel;
    bool gameDone;

    public GameObject textForKolv;
    public GameObject kuggeKolv;
    Vector3 tempOffset;

    public GameObject moveToThis;

    void Start()
    {
        p1 = s1.transform.position;
        p2 = s2.transform.position;
        p3 = s3.transform.position;
        p4 = s4.transform.position;
        p5 = s5.transform.position;

        ss1 = s1.GetComponent<StringScript>();
        ss2 = s2.GetComponent<StringScript>();
        ss3 = s3.GetComponent<StringScript>();
        ss4 = s4.GetComponent<StringScript>();
        ss5 = s5.GetComponent<StringScript>();

        // cam and camObject stay unset until findCam runs 0.1 seconds from now.
        Invoke("findCam", 0.1f);

        width = Screen.width;

        finalAxelPosition = axelFinalPositionObject.transform.position;

        counter = 0;

        // A set Reset flag clears this puzzle's saved done state before it is read just below.
        if(PlayerPrefs.GetInt("Reset") == 1){
            PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID, 0);
        }

        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            moveAxel = false;
            Invoke("moveaxel", 0.1f);
            textForKolv.SetActive(false);
            gameDone = true;
            listen = false; 
        }
    }

    public void moveaxel()
    {
        // Keeps kuggeKolv at the same offset from the axel while the axel jumps. For example, a
        // kolv at (1,2,0) and an axel at (1,0,0) give an offset of (0,2,0), which is kept after
        // the move.
        tempOffset = kuggeKolv.transform.position - axel.transform.position;
        axel.transform.position = finalAxelPosition;
        kuggeKolv.transform.position = axel.transform.position + tempOffset;
    }

    public void findCam()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        camObject = GameObject.FindGameObjectWithTag("MainCamera");
    }

    // Update is called once per frame
    void Update()
    {
        if (moveAxel)
        {
            // Slides at 0.05 units per second. MoveTowards lands exactly on the target once it is
            // within one step, so the equality test ends the move.
            axel.transform.position = Vector3.MoveTowards(axel.transform.position, finalAxelPosition, 0.05f * Time.deltaTime);
            if(axel.transform.position == finalAxelPosition)
            {
                moveAxel = false;
            }
        }

        if (listen)
        {
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    // Horizontal finger travel is summed across frames in pixels with its
                    // direction ignored, so back-and-forth strokes count too.
                    distance += Mathf.Abs(Input.GetTouch(0).deltaPosition.x);

                    // Fires once the travel exceeds 1% of the screen width, for example more than
                    // 10.8 pixels on a screen 1080 wide. Until a string is hit, the sum keeps
                    // growing and a ray is cast on every moving frame.
                    if (distance / width * 100f > 1f)
                    {
                        Ray ray = cam.ScreenPointToRay(Input.GetTouch(0).position);

                        RaycastHit hit;
                        if(Physics.Raycast(ray, out hit))
                        {
                            if (hit.transform.tag == "Interactable"){
                                float dist1 = Vector3.Distance(p1, hit.point);
                                float dist2 = Vector3.Distance(p2, hit.point);
                                float dist3 = Vector3.Distance(p3, hit.point);
                                float dist4 = Vector3.Distance(p4, hit.point);
                                float dist5 = Vector3.Distance(p5, hit.point);

                                // Picks the string whose cached position is closest to the hit
                                // point. On a tie the lower-numbered string wins, because the
                                // checks run in order.
                                float min = Mathf.Min(dist1, dist2, dist3, dist4, dist5);

                                if(dist1 == min){
                                    ss1.timeToVibrate();
                                } else if (dist2 == min)
                                {
                                    ss2.timeToVibrate();
                                }
                                else if (dist3 == min)
                                {
                                    ss3.timeToVibrate();
                                }
                                else if (dist4 == min)
                                {
                                    ss4.timeToVibrate();
                                }
                                else if (dist5 == min)
                                {
                                    ss5.timeToVibrate();
                                }
                                // Only a hit resets the travel, so each further string needs
                                // another 1% of swipe.
                                distance = 0;
                            }
                        }
                    }

                }
            }
            if (Input.touchCount == 1)
            {
                // Lifting the finger stops listening until ClickedOnMe is called again, and it
                // drops any partial swipe.
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    listen = false;
                    distance = 0;
                }
            }
        }

    }

    public void ClickedOnMe(){
        listen = true;
    }

    public void moveCameraInASec(){
        
        // Forces the camera to moveToThis's position and angles, then reports to moverController
        // with the arguments 4 and 3.
        cam.GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(moveToThis.transform.position, moveToThis.transform.eulerAngles);
        GameObject.FindGameObjectWithTag("MoverController").GetComponent<moverController>().justClickedThis(4, 3);
    }

    public void playedString(int id_){

        if (!gameDone){
            if (id_ == correctSeq[counter])
            {
                counter++;

                if (counter >= 12)
                {
                    Debug.Log("Solved it");
                    PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 1);
                    textForKolv.SetActive(false);
                    gemController.GetComponent<FourthRedPyramidGame>().connectedCear();

                    Invoke("moveCameraInASec", 0.5f);
                    
                    moveAxel = true;
                    gameDone = true;
                }
            }
            else
            {
                // A mistake after more than four correct notes shows monolog line (4, 2) before
                // the count is lost.
                if (counter > 4){
                    camObject.GetComponent<MonologScript>().incomingText(4, 2);    
                }
                
                counter = 0;
                // A wrong string that is the sequence's first note starts it again.
                if (id_ == correctSeq[0])
                {
                    // For example, with correctSeq starting at 3, playing a wrong 3 after six
                    // right notes leaves counter at 1, not 0.
                    counter = 1;
                }
            }
        }
    }
}

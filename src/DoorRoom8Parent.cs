/*
 * Runs a five-bolt lock. Each button slides one bolt to its final marker, but only in a fixed
 * dependency order: bolts 2 and 4 move freely, bolt 3 needs 2 and 4, bolt 1 needs 2 and 3, and
 * bolt 5 needs all four and opens the lock. Only one bolt moves at a time, because okToPress is
 * cleared at the press and restored by Update when MoveTowards reaches the target. On completion
 * the door turns 15 degrees, is tagged LevelLoader and gets LoadNextLevel enabled; the result is
 * saved in PlayerPrefs and restored in Start.
 */
using UnityEngine;

public class DoorRoom8Parent : MonoBehaviour
{
    private bool kolv1Moved;
    private bool kolv2Moved;
    private bool kolv3Moved;
    private bool kolv4Moved;
    private bool kolv5Moved;

    public GameObject kolv1;
    public GameObject kolv2;
    public GameObject kolv3;
    public GameObject kolv4;
    public GameObject kolv5;

    public GameObject kolv1final;
    public GameObject kolv2final;
    public GameObject kolv3final;
    public GameObject kolv4final;
    public GameObject kolv5final;

    /// <summary>
    /// Target of the current bolt move, captured from the marker at press time.
    /// </summary>
    Vector3 moveToThisposition;
    GameObject moveThisKolv;
    public GameObject door;
    bool okToPress;
    bool moveKolv;
    bool gameOver;
    bool openDoor;
    public int myPuzzleID;
    float cumAngle;

    // Start is called before the first frame update
    void Start()
    {
        // The door carries the Dummy tag until the lock is solved.
        door.transform.tag = "Dummy";
        okToPress = true;
        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 0);
        }
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_"+myPuzzleID.ToString()) == 1)
        {
            door.GetComponent<LoadNextLevel>().enabled = true;
            gameOver = true;
            door.transform.tag = "LevelLoader";
            // The restored solved state applies the same -15 degrees the opening animation
            // reaches.
            door.transform.Rotate(new Vector3(0, 0, -15));
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (openDoor)
        {
            // Turns at 10 degrees per second about -z for about 1.5 seconds.
            door.transform.Rotate(new Vector3(0, 0, -1) * Time.deltaTime * 10);
            cumAngle += Time.deltaTime * 10;
            if (cumAngle > 15)
            {
                openDoor = false;
                door.GetComponent<LoadNextLevel>().enabled = true;
                door.transform.tag = "LevelLoader";
                // The sound is stopped on this object, which is also where bolt 5's press started
                // it.
                GetComponent<PlayThisSound>().stopPlayingThisSound();
            }
        }

        if (moveKolv)
        {
            // Moves at 1 unit per second. MoveTowards lands exactly on the target in the end, so
            // the equality test becomes true.
            moveThisKolv.transform.position = Vector3.MoveTowards(moveThisKolv.transform.position, moveToThisposition, 1 * Time.deltaTime);
            if(moveThisKolv.transform.position == moveToThisposition)
            {
                moveKolv = false;
                okToPress = true;
            }
        }
    }

    public void pressedAButton(int id_)
    {
        if (!gameOver && okToPress)
        {
            if (id_ == 1)
            {
                // Pressing 1 before bolts 2 and 3 have moved does nothing and leaves input open.
                if (kolv2Moved && kolv3Moved)
                {
                    moveThisKolv = kolv1;
                    moveKolv = true;
                    moveToThisposition = kolv1final.transform.position;
                    kolv1Moved = true;
                }
            }
            else if (id_ == 2)
            {
                moveThisKolv = kolv2;
                moveKolv = true;
                moveToThisposition = kolv2final.transform.position;
                kolv2Moved = true;
            }
            else if (id_ == 3)
            {
                if (kolv2Moved && kolv4Moved)
                {
                    moveThisKolv = kolv3;
                    moveKolv = true;
                    moveToThisposition = kolv3final.transform.position;
                    kolv3Moved = true;
                }
            }
            else if (id_ == 4)
            {
                moveThisKolv = kolv4;
                moveKolv = true;
                moveToThisposition = kolv4final.transform.position;
                kolv4Moved = true;
            }
            else if (id_ == 5)
            {
                // Bolt 5 sets gameOver, so no further presses are taken; its slide still plays in
                // Update alongside the door.
                if (kolv1Moved && kolv2Moved && kolv3Moved && kolv4Moved)
                {
                    moveThisKolv = kolv5;
                    moveKolv = true;
                    moveToThisposition = kolv5final.transform.position;
                    kolv5Moved = true;
                    gameOver = true;
                    Debug.Log("Låset är öppet");
                    openDoor = true;
                    GetComponent<PlayThisSound>().playThisSound();
                    PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(),1);
                }
            }
            // Input is locked only when a move actually started, so a rejected press leaves the
            // buttons usable.
            if (moveKolv)
            {
                okToPress = false;
            }
        }
    }

}

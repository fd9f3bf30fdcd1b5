/*
 * Runs a rotation puzzle with four pieces, each holding a state from 1 to 4 in t1..t4. Each of
 * four buttons advances a fixed pair of pieces by one step and turns both 90 degrees.
 * pressedAButton updates the states and picks the pair; Update then plays three phases in turn:
 * the turn, a short slide of all four pieces once every state is 1, and the door opening. Input is
 * blocked through listening while a turn plays, and it stays blocked once solved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class DoorRoom10_Parent : MonoBehaviour
{
    public GameObject turn1;
    public GameObject turn2;
    public GameObject turn3;
    public GameObject turn4;
    public GameObject door;
    private GameObject turnthis1;
    private GameObject turnthis2;
    private bool turnItNow;
    private bool listening;
    /// <summary>
    /// Shared by all three animation phases: degrees turned, then distance slid, then door degrees.
    /// It is reset to 0 at the start of each phase.
    /// </summary>
    private float counter;
    private int t1;
    private int t2;
    private int t3;
    private int t4;
    private bool startAnimation;
    private bool openDoor;
    private Collider doorColl;
    public int myPuzzleID;

    // Start is called before the first frame update
    void Start()
    {
        listening = true;
        // Pieces start at states 2, 3, 1 and 4. Each press adds 1, and 5 wraps back to 1, so four
        // presses on the same piece return it to its start.
        t1 = 2;
        t2 = 3;
        t3 = 1;
        t4 = 4;
        doorColl = door.GetComponent<Collider>();
        // The door collider stays off until the puzzle is solved.
        doorColl.enabled = false;

        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
        }

        // The restored solved state enables the door collider, blocks input and turns the door
        // straight to its final 15 degrees.
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) ==1)
        {
            doorColl.enabled = true;
            listening = false;
            door.transform.Rotate(new Vector3(0,0,1)*15);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (turnItNow)
        {

            // Turns at 150 degrees per second, so a quarter turn takes about 0.6 seconds.
            turnthis1.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * 150);
            turnthis2.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * 150);
            counter += Time.deltaTime * 150;
            if (counter > 90)
            {
                turnItNow = false;
                // (90 - counter) is zero or negative and rotates the pieces back by the overshoot,
                // so each turn is exactly 90 degrees. For example, counter 92.5 gives a -2.5
                // degree correction.
                turnthis1.transform.Rotate(new Vector3(0, 0, 1) * (90 - counter));
                turnthis2.transform.Rotate(new Vector3(0, 0, 1) * (90 - counter));
                listening = true;

                // States changed at press time, so the check runs once the turn has visually
                // finished.
                if (t1 == 1 && t2 == 1 && t3 == 1 && t4 == 1)
                {
                    Debug.Log("Game Complete");
                    listening = false;
                    startAnimation = true;
                    // counter is cleared so the slide phase measures from 0.
                    counter = 0;
                    PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
                }
            }
        }

        if (startAnimation)
        {
            // Each piece moves along its local -z axis at 0.02 units per second; the slide stops
            // after about 1.25 seconds, once counter passes 0.025.
            turn1.transform.Translate(new Vector3(0,0,-1)*Time.deltaTime*0.02f);
            turn2.transform.Translate(new Vector3(0, 0, -1) * Time.deltaTime * 0.02f);
            turn3.transform.Translate(new Vector3(0, 0, -1) * Time.deltaTime * 0.02f);
            turn4.transform.Translate(new Vector3(0, 0, -1) * Time.deltaTime * 0.02f);
            counter += Time.deltaTime * 0.02f;

            if (counter > 0.025f)
            {
                startAnimation = false;
                counter = 0;
                openDoor = true;
                doorColl.enabled = true;
                door.GetComponent<PlayThisSound>().playThisSound();
            }
        }

        if (openDoor)
        {
            // Opens at 10 degrees per second, reaching 15 degrees in about 1.5 seconds.
            door.transform.Rotate(new Vector3(0,0,1)*Time.deltaTime*10);
            counter += Time.deltaTime * 10;
            if(counter > 15)
            {
                openDoor = false;
                door.GetComponent<PlayThisSound>().stopPlayingThisSound();

            }
        }
    }

    public void pressedAButton(int id_)
    {
        if (listening)
        {
            // Button 1 turns pieces 2 and 3, button 2 turns 1 and 4, button 3 turns 1 and 3, and
            // button 4 turns 2 and 4. From the start state, pressing button 2 gives t1=3 and t4=1.
            if (id_ == 1)
            {
                turnthis1 = turn2;
                turnthis2 = turn3;
                t2 = t2 + 1;
                t3 = t3 + 1;
                if (t2 == 5)
                {
                    t2 = 1;
                }
                if (t3 == 5)
                {
                    t3 = 1;
                }

            }
            else if (id_ == 2)
            {
                turnthis1 = turn1;
                turnthis2 = turn4;
                t1 = t1 + 1;
                t4 = t4 + 1;
                if (t1 == 5)
                {
                    t1 = 1;
                }
                if (t4 == 5)
                {
                    t4 = 1;
                }
            }
            else if (id_ == 3)
            {
                turnthis1 = turn1;
                turnthis2 = turn3;
                t1 = t1 + 1;
                t3 = t3 + 1;
                if (t1 == 5)
                {
                    t1 = 1;
                }
                if (t3 == 5)
                {
                    t3 = 1;
                }
            }
            else if (id_ == 4)
            {
                turnthis1 = turn2;
                turnthis2 = turn4;
                t2 = t2 + 1;
                t4 = t4 + 1;
                if (t2 == 5)
                {
                    t2 = 1;
                }
                if (t4 == 5)
                {
                    t4 = 1;
                }
            }
            // Input stays off until the turn in Update completes and sets listening back to true.
            counter = 0;
            turnItNow = true;
            listening = false;
        }
    }

}

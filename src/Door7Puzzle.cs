/*
 * Runs a 16-brick flip puzzle. The bricks are stored row by row, so a brick's index is row*4 +
 * column, and each status is +1 or -1. pressedAButton flips the status of a whole column (ids 1 to
 * 4) or a whole row (ids 5 and up) at once. It hands those four bricks to Update, which turns them
 * 180 degrees about x and then calls checkIfCorrect. Presses are ignored while a turn runs or
 * after the solve. A solve is saved under a per-puzzle PlayerPrefs key, so a reload shows the door
 * already open.
 */
using UnityEngine;

public class Door7Puzzle : MonoBehaviour {

    public GameObject[] brickor;
    public GameObject door;
    public GameObject[] buttons;
    /// <summary>
    /// Per-brick state, +1 or -1, indexed like brickor. Start overwrites whatever the inspector
    /// holds, and brickor needs at least 16 entries.
    /// </summary>
    public int[] statusBrickor = new int[16];
    bool rotate;
    bool gameOver;
    bool openDoor;
    GameObject rot1;
    GameObject rot2;
    GameObject rot3;
    GameObject rot4;
    float cum;
    float cumdoor;
    public float rotSpeed;
    public int myPuzzleID;

    int c1;
    int c2;
    int c3;
    int c4;
    int r1;
    int r2;
    int r3;
    int r4;

    void Start ()
    {
        //initate the sides
        c1 = 0;
        c2 = 4;
        c3 = 8;
        c4 = 12;
        r1 = 0;
        r2 = 1;
        r3 = 2;
        r4 = 3;
        door.GetComponent<Collider>().enabled = false;
        //initate the status
        int counter = 0;
        foreach(int stat in statusBrickor)
        {
            statusBrickor[counter] = 1;
            counter++;
        }
        // Eight bricks start flipped, and every row and every column holds exactly two -1 entries;
        // for example, row 0 has indices 1 and 3, and column 0 has indices 4 and 8.
        statusBrickor[1] = -1;
        statusBrickor[3] = -1;
        statusBrickor[4] = -1;
        statusBrickor[6] = -1;
        statusBrickor[8] = -1;
        statusBrickor[10] = -1;
        statusBrickor[13] = -1;
        statusBrickor[15] = -1;

        // A saved solve locks the puzzle and puts the door straight into its open pose instead of
        // animating it.
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            gameOver = true;
            foreach (GameObject button in buttons)
                button.GetComponent<Collider>().enabled = false;
            door.GetComponent<Collider>().enabled = true;
            door.transform.Rotate(new Vector3(0, 0, -15));
        }
    }

    public void checkIfCorrect()
    {
        int cumulative = 0;
        foreach(int stat in statusBrickor)
        {
            cumulative += stat;
        }
        // Sixteen values of +1 or -1 sum to 16 only when every brick is +1, so this is the solved
        // test.
        if(cumulative == 16)
        {
            Debug.Log("Done");
            door.GetComponent<Collider>().enabled = true;
            gameOver = true;
            openDoor = true;
            door.GetComponent<PlayThisSound>().playThisSound();
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
            foreach (GameObject button in buttons)
                button.GetComponent<Collider>().enabled = false;

        }
    }

    void Update ()
    {
        if (rotate == true)
        {
            rot1.transform.Rotate(new Vector3(-1,0,0)*Time.deltaTime*rotSpeed);
            rot2.transform.Rotate(new Vector3(-1, 0, 0) * Time.deltaTime*rotSpeed);
            rot3.transform.Rotate(new Vector3(-1, 0, 0) * Time.deltaTime*rotSpeed);
            rot4.transform.Rotate(new Vector3(-1, 0, 0) * Time.deltaTime*rotSpeed);
            cum += Time.deltaTime * rotSpeed;
            // Overshoot correction: if the last frame pushes cum to 183, the bricks are turned
            // back 3 degrees, so each ends at exactly 180.
            if(cum > 180)
            {
                rot1.transform.Rotate(new Vector3(1, 0, 0) * (cum-180));
                rot2.transform.Rotate(new Vector3(1, 0, 0) * (cum- 180));
                rot3.transform.Rotate(new Vector3(1, 0, 0) * (cum - 180));
                rot4.transform.Rotate(new Vector3(1, 0, 0) * (cum - 180));
                rotate = false;
                // The check runs only when the turn has finished, so the door cannot open
                // mid-animation.
                checkIfCorrect();
            }
        }

        if(openDoor)
        {
            door.transform.Rotate(new Vector3(0, 0, -1) * 10 * Time.deltaTime);
            // This counter follows the door's 10 degrees per second, so the door stops at 15
            // degrees, where a saved solve shows it, after about 1.5 seconds.
            cumdoor += 10 * Time.deltaTime;
            if (cumdoor > (1.5f * 10))
            {
                openDoor = false;
                door.GetComponent<PlayThisSound>().stopPlayingThisSound();
            }
        }
    }

    public void pressedAButton(int id_)
    {
        if(rotate == false && gameOver == false)
        {
            if(id_ < 5)
            {
                // Column press: id 3 uses offset 2 and flips indices 2, 6, 10 and 14.
                rot1 = brickor[c1+(id_-1)];
                statusBrickor[c1+(id_-1)] = statusBrickor[c1 + (id_ - 1)] * -1;
                rot2 = brickor[c2+(id_-1)];
                statusBrickor[c2 + (id_ - 1)] = statusBrickor[c2 + (id_ - 1)] * -1;
                rot3 = brickor[c3+(id_-1)];
                statusBrickor[c3 + (id_ - 1)] = statusBrickor[c3 + (id_ - 1)] * -1;
                rot4 = brickor[c4+(id_-1)];
                statusBrickor[c4 + (id_ - 1)] = statusBrickor[c4 + (id_ - 1)] * -1;
            }else
            {
                // Row press: id 6 gives 4*(6-5) = 4 and flips indices 4, 5, 6 and 7. Ids must stay
                // in 5 to 8 to stay within the 16 bricks.
                rot1 = brickor[r1 + 4*(id_ - 5)];
                statusBrickor[r1 + 4 * (id_ - 5)] = statusBrickor[r1 + 4 * (id_ - 5)] * -1;
                rot2 = brickor[r2 + 4 * (id_ - 5)];
                statusBrickor[r2 + 4 * (id_ - 5)] = statusBrickor[r2 + 4 * (id_ - 5)] * -1;
                rot3 = brickor[r3 + 4 * (id_ - 5)];
                statusBrickor[r3 + 4 * (id_ - 5)] = statusBrickor[r3 + 4 * (id_ - 5)] * -1;
                rot4 = brickor[r4 + 4 * (id_ - 5)];
                statusBrickor[r4 + 4 * (id_ - 5)] = statusBrickor[r4 + 4 * (id_ - 5)] * -1;
            }
            // Statuses flip immediately on the press, while the visible turn and the solve check
            // follow in Update. cum restarts so that each turn measures its own 180 degrees.
            rotate = true;
            cum = 0;
        }

    }

}

/*
 * Runs a sliding-block puzzle in which a mover piece steps on a 7×7 grid, and the blockers in
 * columns 1–6 slide up or down when their buttons are pressed. Stepping right out of column 6 at
 * row 3 opens a door and saves the puzzle as done. The arrays col1–col6 and the cell moverX/moverY
 * are the logical state, and world positions only follow them. pressedAButton sends ids 0–3 to the
 * canIMove… checks and ids 4–9 to howManyStepsMove, which rewrites one column array and returns
 * how many rows its blocker shifts. Update then animates the mover, the blocker and the door
 * toward the targets those calls set.
 */
using UnityEngine;

public class MoveBlockerBossScrpt : MonoBehaviour
{
    public GameObject moverPiece;
    public GameObject blocker1;
    public GameObject blocker2;
    public GameObject blocker3;
    public GameObject blocker4;
    public GameObject blocker5;
    public GameObject blocker6;
    /// <summary>
    /// World height of one grid row. Mover steps up and down by it, and a blocker's target is its
    /// current y plus this times the rows returned by howManyStepsMove.
    /// </summary>
    public float stepSizeVertical;
    public float stepSizeHorizontal;
    /// <summary>
    /// World target of the mover's current step. Update moves toward it, and the next press snaps
    /// the piece onto it first.
    /// </summary>
    Vector3 moveToPosition;
    Vector3 moveBlockerToPosition;
    public float yMin1;
    public float yMin2;
    public float yMin3;
    public float yMin4;
    public float yMin5;
    public float yMin6;
    float yMax1;
    float yMax2;
    float yMax3;
    float yMax4;
    float yMax5;
    float yMax6;
    /// <summary>
    /// World height the last chosen blocker is driven to. Update reads it every frame, and the snap
    /// before each blocker press reuses it.
    /// </summary>
    float yTarget;
    bool canIMove;
    /// <summary>
    /// Each colN array is grid column N from row 0 (index 0, the top) to row 6, with 1 an open cell
    /// and 0 a cell covered by that column's blocker. Column 0 has no array.
    /// </summary>
    int[] col1;
    int[] col2;
    int[] col3;
    int[] col4;
    int[] col5;
    int[] col6;
    /// <summary>
    /// Mover's grid cell. The column runs 0–6 left to right, and the row runs 0–6 with 0 at the
    /// top, so a step up lowers moverY.
    /// </summary>
    int moverX;
    int moverY;
    /// <summary>
    /// Flags read by Update: mover animating, blocker animating, door opening.
    /// </summary>
    bool moveThePiece;
    bool moveABlocker;
    bool openDoor;
    /// <summary>
    /// Transform of the blocker picked by the most recent press of ids 4–9.
    /// </summary>
    Transform blockerToMove;
    public float speed;
    /// <summary>
    /// offsetParent's z and y, captured once in Start. The bounds tests in pressedAButton measure
    /// target positions against them.
    /// </summary>
    float offsetZ;
    float offsetY;
    /// <summary>
    /// Degrees the door has turned so far while opening.
    /// </summary>
    float cumdoor;
    public GameObject offsetParent;
    public GameObject door;
    /// <summary>
    /// Once true, pressedAButton ignores every press.
    /// </summary>
    bool CompletedGame;
    public GameObject green;
    public GameObject red;
    /// <summary>
    /// Counts every accepted press, whether it is a mover button or a blocker button.
    /// </summary>
    public int numberOfClicks;
    public int myPuzzleID;
    public GameObject cam;
    // Start is called before the first frame update
    void Start()
    {
        // The red indicator shows until the puzzle is completed, then the green one replaces it.
        green.SetActive(false);
        red.SetActive(true);
        offsetZ = offsetParent.transform.position.z;
        offsetY = offsetParent.transform.position.y;
        // The starting heights are stored but nothing reads them.
        yMax1 = blocker1.transform.position.y;
        yMax2 = blocker2.transform.position.y;
        yMax3 = blocker3.transform.position.y;
        yMax4 = blocker4.transform.position.y;
        yMax5 = blocker5.transform.position.y;
        yMax6 = blocker6.transform.position.y;
        // The starting layout. col1 holds a two-cell blocker at rows 0–1. col3's top pattern
        // 0,0,0,1,0 is a blocker with an open cell inside it, and col4–col6 also carry openings.
        // howManyStepsMove only ever writes shifted copies of each column's pattern.
        col1 = new int[] { 0, 0, 1, 1, 1, 1,1 };
        col2 = new int[] { 0, 0, 0, 0, 1, 1, 1 };
        col3 = new int[] { 0, 0, 0, 1, 0, 1, 1 };
        col4 = new int[] { 0, 1, 1, 0, 1, 0, 1 };
        col5 = new int[] { 0, 1, 0, 0, 1, 1, 1 };
        col6 = new int[] { 0, 0, 1, 0, 1, 1, 1 };
        // Start cell (0,3). Row 3 is the only row linking column 0 to column 1, because
        // canIMoveLeft allows leaving column 1 only there.
        moverX = 0;
        moverY = 3;
        // The Reset pref clears the saved done flag before it is read, so the puzzle starts
        // unsolved.
        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
        }
        // Already solved: the door is turned its full 120° at once, the lights switch, and input
        // stays blocked. The grid and mover keep their starting state.
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            CompletedGame = true;
            green.SetActive(true);
            red.SetActive(false);
            door.transform.Rotate(new Vector3(0, 120, 0));
        }
        // The camera is looked up by tag 0.1 s after Start. The 20th press uses it to start a
        // monolog.
        Invoke("findCam", 0.1f);
    }

    public void findCam()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    // Update is called once per frame
    void Update()
    {
        if (moveThePiece)
        {
            // MoveTowards returns the target itself once it is within one step, so the exact
            // equality test does end the move.
            moverPiece.transform.position = Vector3.MoveTowards(moverPiece.transform.position, moveToPosition, speed * Time.deltaTime);
            if (moverPiece.transform.position == moveToPosition)
            {
                moveThePiece = false;
            }
        }
        if (moveABlocker)
        {
            // Only y changes, at twice the mover's speed. moveABlocker is only ever set to true,
            // so the chosen blocker keeps being held at yTarget after it arrives.
            blockerToMove.transform.position = Vector3.MoveTowards(blockerToMove.transform.position, new Vector3(blockerToMove.transform.position.x, yTarget, blockerToMove.transform.position.z), (Time.deltaTime)*speed*2);

        }

        if (openDoor)
        {
            // The door turns at 30°/s and stops after the frame that takes cumdoor past 120, so
            // the last frame can add a little more than 120°.
            door.transform.Rotate(new Vector3(0, 1, 0) * Time.deltaTime * 30f);
            cumdoor += 30f * Time.deltaTime;
            if (cumdoor > 120)
            {
                openDoor = false;
            }
        }
    }


    /// <summary>
    /// Moving right enters column moverX+1, so the cell at row moverY in that column's array must
    /// be 1. Example: from the start (0,3), col1[3] is 1, so the move is allowed. From column 6
    /// only row 3 leads out, which is the exit pressedAButton tests.
    /// </summary>
    public bool canIMoveRight()
    {
        if (moverX == 0 && col1[moverY] == 1)
        {
            return true;
        }
        if (moverX == 1 && col2[moverY] == 1)
        {
            return true;
        }
        if (moverX == 2 && col3[moverY] == 1)
        {
            return true;
        }
        if (moverX == 3 && col4[moverY] == 1)
        {
            return true;
        }
        if (moverX == 4 && col5[moverY] == 1)
        {
            return true;
        }
        if (moverX == 5 && col6[moverY] == 1)
        {
            return true;
        }
        if (moverX == 6 && moverY == 3)
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// Moving left enters column moverX−1. From column 1 only row 3 is allowed, since column 0 has
    /// no array. From column k ≥ 2 the array of column k−1 is checked, and column 0 has nothing to
    /// its left.
    /// </summary>
    public bool canIMoveLeft()
    {
        if (moverX == 0)
        {
            return false;
        }
        if (moverX == 1 && moverY == 3)
        {
            return true;
        }
        if (moverX == 2 && col1[moverY] == 1)
        {
            return true;
        }
        if (moverX == 3 && col2[moverY] == 1)
        {
            return true;
        }
        if (moverX == 4 && col3[moverY] == 1)
        {
            return true;
        }
        if (moverX == 5 && col4[moverY] == 1)
        {
            return true;
        }
        if (moverX == 6 && col5[moverY] == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Up checks row moverY−1 of the mover's own column. Row 0 returns before any index is read,
    /// and column 0 matches no case, so there vertical moves always return false.
    /// </summary>
    public bool canIMoveUp()
    {
        if (moverY == 0)
        {
            return false;
        }
        if (moverX == 1 && col1[moverY-1] == 1)
        {
            return true;
        }
        if (moverX == 2 && col2[moverY - 1] == 1)
        {
            return true;
        }
        if (moverX == 3 && col3[moverY - 1] == 1)
        {
            return true;
        }
        if (moverX == 4 && col4[moverY - 1] == 1)
        {
            return true;
        }
        if (moverX == 5 && col5[moverY - 1] == 1)
        {
            return true;
        }
        if (moverX == 6 && col6[moverY - 1] == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same as canIMoveUp but checks row moverY+1. Row 6 is the bottom, and column 0 again gives
    /// false.
    /// </summary>
    public bool canIMoveDown()
    {
        if (moverY == 6)
        {
            return false;
        }
        if (moverX == 1 && col1[moverY + 1] == 1)
        {
            return true;
        }
        if (moverX == 2 && col2[moverY + 1] == 1)
        {
            return true;
        }
        if (moverX == 3 && col3[moverY + 1] == 1)
        {
            return true;
        }
        if (moverX == 4 && col4[moverY + 1] == 1)
        {
            return true;
        }
        if (moverX == 5 && col5[moverY + 1] == 1)
        {
            return true;
        }
        if (moverX == 6 && col6[moverY + 1] == 1)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Replaces a column's array with its blocker's new cells and returns the signed number of rows
    /// it moves. A positive value raises world y, because row indices grow downward. With the mover
    /// outside the column the blocker jumps to the opposite end. With the mover inside, it slides
    /// until it touches the mover, or jumps to the far end if it already touches.
    /// </summary>
    public int howManyStepsMove(int colID)
    {
        if (colID == 1)
        {
            if (moverX != 1)
            {
                int val = 0;
                // The scan keeps the last zero it finds, so val is the blocker's bottom row in
                // every pattern used here.
                for (int i = 0; i < 7; i++)
                {
                    if (col1[i] == 0)
                    {
                        val = i;
                    }
                }
                // Example: at the start the rows are 0–1 and val is 1, so the blocker moves to
                // rows 5–6 and the method returns −5. From the bottom, val is 6, so it returns to
                // rows 0–1 with 6−1 = 5.
                if (val == 1)
                {
                    col1 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    col1[5] = 0;
                    col1[6] = 0;
                    return -5;
                }
                col1 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                col1[0] = 0;
                col1[1] = 0;
                return val - 1;
            }
            else
            {
                int val = 0;
                for (int i = 0; i < 7; i++)
                {
                    if (col1[i] == 0)
                    {
                        val = i;
                    }
                }
                // The mover is below the blocker. A difference of 1 means it sits directly
                // underneath, so the blocker jumps to the top. Otherwise the bottom moves to
                // moverY−1. Example: val 1 and moverY 4 give rows 2–3 and a return of −(4−1−1) =
                // −2.
                if (moverY - val >= 1)
                {
                    if (moverY - val == 1)
                    {
                        col1 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                        col1[0] = 0;
                        col1[1] = 0;
                        return val - 1;
                    }
                    col1 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    col1[moverY-1] = 0;
                    col1[moverY-2] = 0;
                    return -1*(moverY - val - 1);
                }
                // The mover is above the blocker's top row (val−1). A difference of −2 means it
                // sits right above, so the blocker drops to rows 5–6. Otherwise the top moves to
                // moverY+1. Example: val 6 and moverY 1 give rows 2–3 and a return of 6−1−2 = 3.
                if (moverY - val <= -2)
                {
                    if (moverY - val == -2)
                    {
                        col1 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                        col1[5] = 0;
                        col1[6] = 0;
                        return val - 6;
                    }
                    col1 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    col1[moverY+1] = 0;
                    col1[moverY+2] = 0;
                    return (val - moverY - 2);
                }
            }
        }           
        else if (colID == 2)
        {
            if (moverX != 2)
            {
                int val = 0;
                for (int i = 0; i < 7; i++)
                {
                    if (col2[i] == 0)
                    {
                        val = i;
                    }
                }
                // A four-cell blocker that moves between rows 0–3 and rows 3–6, three rows either
                // way.
                if (val == 3)
                {
                    col2 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    col2[3] = 0;
                    col2[4] = 0;
                    col2[5] = 0;
                    col2[6] = 0;
                    return -3;
                }
                col2 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                col2[0] = 0;
                col2[1] = 0;
                col2[2] = 0;
                col2[3] = 0;
                return val - 3;
            }
            else
            {
                int val = 0;
                for (int i = 0; i < 7; i++)
                {
                    if (col2[i] == 0)
                    {
                        val = i;
                    }
                }
                // Same rule as column 1 with four cells. Sliding down lays the blocker on rows
                // moverY−4 to moverY−1.
                if (moverY - val >= 1)
                {
                    if (moverY - val == 1)
                    {
                        col2 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                        col2[0] = 0;
                        col2[1] = 0;
                        col2[2] = 0;
                        col2[3] = 0;
                        return val - 3;
                    }
                    col2 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    col2[moverY - 1] = 0;
                    col2[moverY - 2] = 0;
                    col2[moverY - 3] = 0;
                    col2[moverY - 4] = 0;
                    return -1 * (moverY - val - 1);
                }
                // The threshold is −4 because the blocker's top is val−3, and the mover must sit
                // above it.
                if (moverY - val <= -4)
                {
                    if (moverY - val == -4)
                    {
                        col2 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                        col2[3] = 0;
                        col2[4] = 0;
                        col2[5] = 0;
                        col2[6] = 0;
                        return val - 6;
                    }
                    col2 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    col2[moverY + 1] = 0;
                    col2[moverY + 2] = 0;
                    col2[moverY + 3] = 0;
                    col2[moverY + 4] = 0;
                    return (val - moverY - 4);
                }
            }
        }        
        else if (colID == 3)
        {
            if (moverX != 3)
            {
                int val = 0;
                for (int i = 0; i < 7; i++)
                {
                    if (col3[i] == 0)
                    {
                        val = i;
                    }
                }
                // Five rows with the pattern 0,0,0,1,0, moving between rows 0–4 and rows 2–6, two
                // rows either way. The explicit writes of 1 restate the open cell inside the
                // blocker.
                if (val == 4)
                {
                    col3 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    col3[2] = 0;
                    col3[3] = 0;
                    col3[4] = 0;
                    col3[5] = 1;
                    col3[6] = 0;
                    return -2;
                }
                col3 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                col3[0] = 0;
                col3[1] = 0;
                col3[2] = 0;
                col3[3] = 1;
                col3[4] = 0;
                return val - 4;
            }
            else
            {
                int val = 0;
                for (int i = 0; i < 7; i++)
                {
                    if (col3[i] == 0)
                    {
                        val = i;
                    }
                }
                if (moverY - val >= 1)
                {
                    if (moverY - val == 1)
                    {
                        col3 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                        col3[0] = 0;
                        col3[1] = 0;
                        col3[2] = 0;
                        col3[3] = 1;
                        col3[4] = 0;
                        return val - 4;
                    }
                    col3 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    // Laid upward from moverY−1, with moverY−2 left open, so the top-down pattern
                    // stays 0,0,0,1,0.
                    col3[moverY -1] = 0;
                    col3[moverY -2] = 1;
                    col3[moverY -3] = 0;
                    col3[moverY -4] = 0;
                    col3[moverY -5] = 0;
                    return -1 * (moverY - val - 1);
                }
                // The mover must be above the top, which is val−4, so the threshold is −5.
                if (moverY - val <= -5)
                {
                    if (moverY - val == -5)
                    {
                        col3 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                        col3[2] = 0;
                        col3[3] = 0;
                        col3[4] = 0;
                        col3[5] = 1;
                        col3[6] = 0;
                        return val - 6;
                    }
                    col3 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    col3[moverY + 1] = 0;
                    col3[moverY + 2] = 0;
                    col3[moverY + 3] = 0;
                    col3[moverY + 4] = 1;
                    col3[moverY + 5] = 0;
                    return (val - moverY - 5);
                }
                // The mover is within the blocker's span, including its open cell. Nothing moves
                // and the array is kept.
                return 0;


            }
        }         
        else if (colID == 4)
        {
            if (moverX != 4)
            {
                int val = 0;
                for (int i = 0; i < 7; i++)
                {
                    if (col4[i] == 0)
                    {
                        val = i;
                    }
                }
                // Six rows with the pattern 0,1,1,0,1,0 have only two positions, rows 0–5 and rows
                // 1–6, so every shift is one row.
                if (val == 5)
                {
                    col4 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    col4[1] = 0;
                    col4[2] = 1;
                    col4[3] = 1;
                    col4[4] = 0;
                    col4[5] = 1;
                    col4[6] = 0;
                    return -1;
                }
                col4 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                col4[0] = 0;
                col4[1] = 1;
                col4[2] = 1;
                col4[3] = 0;
                col4[4] = 1;
                col4[5] = 0;
                return val - 5;
            }
            else
            {
                int val = 0;
                for (int i = 0; i < 7; i++)
                {
                    if (col4[i] == 0)
                    {
                        val = i;
                    }
                }
                // In this column a mover below or above the span leaves the blocker and the array
                // unchanged.
                if (moverY - val >= 1)
                {
                    if (moverY - val == 1)
                    {
                        return 0;
                    }
                    return 0;
                }
                if (moverY - val <= -5)
                {
                    if (moverY - val == -5)
                    {
                        return 0;
                    }
                    return 0;
                }
                // Both in-column shifts fire only with the mover at row 2, which is open in both
                // positions. Here val 5 gives moverY 2, while val 6 would mean row 3, which the
                // upper position covers.
                if (moverY - val == -3 && val != 6)
                {
                    col4 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    col4[1] = 0;
                    col4[2] = 1;
                    col4[3] = 1;
                    col4[4] = 0;
                    col4[5] = 1;
                    col4[6] = 0;
                    return -1;
                }
                // val 6 gives moverY 2 and a one-row rise. The guard skips val 5, because that
                // would mean row 1, which the lower position covers.
                if (moverY - val == -4 && val != 5)
                {
                    col4 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    col4[0] = 0;
                    col4[1] = 1;
                    col4[2] = 1;
                    col4[3] = 0;
                    col4[4] = 1;
                    col4[5] = 0;
                    return 1;
                }
                return 0;


            }
        }        
        else if (colID == 5)
        {
            if (moverX != 5)
            {
                int val = 0;
                for (int i = 0; i < 7; i++)
                {
                    if (col5[i] == 0)
                    {
                        val = i;
                    }
                }
                // Four rows with the pattern 0,1,0,0, moving between rows 0–3 and rows 3–6, three
                // rows either way.
                if (val == 3)
                {
                    col5 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    col5[3] = 0;
                    col5[4] = 1;
                    col5[5] = 0;
                    col5[6] = 0;
                    return -3;
                }
                col5 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                col5[0] = 0;
                col5[1] = 1;
                col5[2] = 0;
                col5[3] = 0;
                return val - 3;
            }
            else
            {
                int val = 0;
                for (int i = 0; i < 7; i++)
                {
                    if (col5[i] == 0)
                    {
                        val = i;
                    }
                }
                if (moverY - val >= 1)
                {
                    if (moverY - val == 1)
                    {
                        col5 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                        col5[0] = 0;
                        col5[1] = 1;
                        col5[2] = 0;
                        col5[3] = 0;
                        return val - 3;
                    }
                    col5 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    // Laid upward from moverY−1 with moverY−3 open, so the top-down pattern stays
                    // 0,1,0,0.
                    col5[moverY -1] = 0;
                    col5[moverY -2] = 0;
                    col5[moverY -3] = 1;
                    col5[moverY -4] = 0;
                    return -1 * (moverY - val - 1);
                }
                if (moverY - val <= -4)
                {
                    if (moverY - val == -4)
                    {
                        col5 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                        col5[3] = 0;
                        col5[4] = 1;
                        col5[5] = 0;
                        col5[6] = 0;
                        return val - 6;
                    }
                    col5 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    // Laid downward from moverY+1 with moverY+2 open, matching the same pattern.
                    col5[moverY + 1] = 0;
                    col5[moverY + 2] = 1;
                    col5[moverY + 3] = 0;
                    col5[moverY + 4] = 0;
                    return (val - moverY - 4);
                }
                return 0;


            }
        }         
        else if (colID == 6)
        {
            if (moverX != 6)
            {
                int val = 0;
                for (int i = 0; i < 7; i++)
                {
                    if (col6[i] == 0)
                    {
                        val = i;
                    }
                }
                if (val == 3)
                {
                    // Four rows with the pattern 0,0,1,0, moving between rows 0–3 and rows 3–6.
                    col6 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    col6[3] = 0;
                    col6[4] = 0;
                    col6[5] = 1;
                    col6[6] = 0;
                    return -3;
                }
                col6 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                col6[0] = 0;
                col6[1] = 0;
                col6[2] = 1;
                col6[3] = 0;
                return val - 3;
            }
            else
            {
                int val = 0;
                for (int i = 0; i < 7; i++)
                {
                    if (col6[i] == 0)
                    {
                        val = i;
                    }
                }
                if (moverY - val >= 1)
                {
                    if (moverY - val == 1)
                    {
                        col6 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                        col6[0] = 0;
                        col6[1] = 0;
                        col6[2] = 1;
                        col6[3] = 0;
                        return val - 3;
                    }
                    col6 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    // Laid upward from moverY−1 with moverY−2 open, which keeps the pattern
                    // 0,0,1,0.
                    col6[moverY - 1] = 0;
                    col6[moverY - 2] = 1;
                    col6[moverY - 3] = 0;
                    col6[moverY - 4] = 0;
                    return -1 * (moverY - val - 1);
                }
                if (moverY - val <= -4)
                {
                    if (moverY - val == -4)
                    {
                        col6 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                        col6[3] = 0;
                        col6[4] = 0;
                        col6[5] = 1;
                        col6[6] = 0;
                        return val - 6;
                    }
                    col6 = new int[] { 1, 1, 1, 1, 1, 1, 1 };
                    col6[moverY + 1] = 0;
                    col6[moverY + 2] = 0;
                    col6[moverY + 3] = 1;
                    col6[moverY + 4] = 0;
                    print("JDKLSA");
                    return (val - moverY - 4);
                }
                return 0;


            }
        }


        return -10;
    }

    /// <summary>
    /// Buttons 0–3 step the mover right, left, up and down. Buttons 4–9 shift the blockers of
    /// columns 1–6.
    /// </summary>
    public void pressedAButton(int id)
    {
        if (!CompletedGame)
        {
            numberOfClicks++;
            // The hint fires only on exactly the 20th press, counting both kinds of button.
            if(numberOfClicks == 20)
            {
                cam.GetComponent<MonologScript>().incomingText(1, 11);
                
            }
            if(id <= 3)
            {
                // A piece still moving is first set on its target, so every step starts on the
                // grid.
                if (moveThePiece)
                {
                    moverPiece.transform.position = moveToPosition;
                }
                //Höger
                if (id == 0)
                {
                    canIMove = canIMoveRight();
                    if (canIMove)
                    {
                        // Right is +z in world space. moverX advances before the bounds test
                        // below.
                        moveToPosition = moverPiece.transform.position + new Vector3(0, 0, 1) * stepSizeHorizontal;
                        moverX = moverX + 1;
                        // A target more than 1.8 past offsetZ whose y lies outside 1.65–1.7 is
                        // reset, so the piece stays put. Inside that band the step completes the
                        // puzzle.
                        if (moveToPosition.z - offsetZ > 1.8f && (moveToPosition.y >= 1.7 || moveToPosition.y <= 1.65f))
                        {
                            moveToPosition = moverPiece.transform.position;
                        }
                        else if (moveToPosition.z - offsetZ > 1.8f && moveToPosition.y <= 1.7 && moveToPosition.y >= 1.65f)
                        {
                            // Completion starts the door turning in Update, plays its sound, saves
                            // the done flag and swaps the lights. This step still animates.
                            Debug.Log("Klarat Spelet");
                            openDoor = true;
                            door.GetComponent<PlayThisSound>().playThisSound();
                            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
                            CompletedGame = true;
                            green.SetActive(true);
                            red.SetActive(false);
                        }

                    }
                }
                //Vänster
                else if (id == 1)
                {
                    canIMove = canIMoveLeft();
                    if (canIMove)
                    {
                        // Left is −z in world space.
                        moveToPosition = moverPiece.transform.position + new Vector3(0, 0, -1) * stepSizeHorizontal;
                        moverX = moverX - 1;
                        // Targets under 1.2 past offsetZ whose offsetY-relative height lies
                        // outside 1.65–1.7 are reset. So are targets under 1.1 past offsetZ whose
                        // absolute y lies inside 1.65–1.7.
                        if (moveToPosition.z - offsetZ < 1.2f && (moveToPosition.y - offsetY >= 1.7 || moveToPosition.y - offsetY <= 1.65f))
                        {
                            moveToPosition = moverPiece.transform.position;
                        }
                        else if (moveToPosition.z - offsetZ < 1.1f && moveToPosition.y <= 1.7 && moveToPosition.y >= 1.65f)
                        {
                            moveToPosition = moverPiece.transform.position;
                        }


                    }
                }
                //Upp
                else if (id == 2)
                {
                    canIMove = canIMoveUp();
                    if (canIMove)
                    {
                        // Up is +y, and the row index falls because row 0 is the top.
                        moveToPosition = moverPiece.transform.position + new Vector3(0, 1, 0) * stepSizeVertical;
                        moverY = moverY - 1;
                        // A target at or above y 1.9095, or less than 1.2 past offsetZ, is reset
                        // so the piece stays put.
                        if (moveToPosition.y >= 1.9095f)
                        {
                            moveToPosition = moverPiece.transform.position;
                        }
                        else if (moveToPosition.z - offsetZ < 1.2f)
                        {
                            moveToPosition = moverPiece.transform.position;
                        }

                    }
                }
                //Ner
                else if (id == 3)
                {
                    canIMove = canIMoveDown();
                    if (canIMove)
                    {
                        // Down is −y. Targets at or below y 1.49, or less than 1.2 past offsetZ,
                        // are reset.
                        moveToPosition = moverPiece.transform.position + new Vector3(0, -1, 0) * stepSizeVertical;
                        moverY = moverY + 1;
                        if (moveToPosition.y <= 1.49f)
                        {
                            moveToPosition = moverPiece.transform.position;
                        }
                        else if (moveToPosition.z - offsetZ < 1.2f)
                        {
                            moveToPosition = moverPiece.transform.position;
                        }
                    }
                    
                }
                //Peforma flyttningen
                if (canIMove)
                {
                    // The flag is set whenever the check passed, even for a reset target. Update
                    // then ends the move on its next frame.
                    moveThePiece = true;
                }
            }
            else if(id > 3)
            {
                // A blocker still sliding is first set on its target, so its height agrees with
                // its array before another slide starts.
                if (moveABlocker)
                {
                    blockerToMove.position = new Vector3(blockerToMove.position.x, yTarget, blockerToMove.position.z);
                }
                if (id == 4)
                {
                    blockerToMove = blocker1.transform;
                    // howManyStepsMove rewrites the array before the target is set. Example: a
                    // step of 0.1 and a return of −5 put yTarget 0.5 below the blocker's height.
                    int howmany = howManyStepsMove(1);
                    // yTarget is computed from the blocker's current height; a slide still running
                    // was set on its target above.
                    yTarget = (blocker1.transform.position.y) + stepSizeVertical * howmany;
                    
                }
                else if (id == 5)
                {
                    blockerToMove = blocker2.transform;
                    int howmany = howManyStepsMove(2);
                    yTarget = (blocker2.transform.position.y) + stepSizeVertical * howmany;
                }
                else if (id == 6)
                {
                    blockerToMove = blocker3.transform;
                    int howmany = howManyStepsMove(3);
                    yTarget = (blocker3.transform.position.y) + stepSizeVertical * howmany;
                }
                else if (id == 7)
                {
                    blockerToMove = blocker4.transform;
                    int howmany = howManyStepsMove(4);
                    yTarget = (blocker4.transform.position.y) + stepSizeVertical * howmany;
                }
                else if (id == 8)
                {
                    blockerToMove = blocker5.transform;
                    int howmany = howManyStepsMove(5);
                    yTarget = (blocker5.transform.position.y) + stepSizeVertical * howmany;
                }
                else if (id == 9)
                {
                    blockerToMove = blocker6.transform;
                    int howmany = howManyStepsMove(6);
                    yTarget = (blocker6.transform.position.y) + stepSizeVertical * howmany;
                }
                // Set for every id above 3. An id above 9 picks no new blocker and keeps the old
                // yTarget.
                moveABlocker = true;


            }
        }
        
    }
}

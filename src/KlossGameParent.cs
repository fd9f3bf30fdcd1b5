/*
 * Runs a sliding-block puzzle on a 6×6 grid where four blocks start in the centre and each move
 * call slides every unsolved block as far as it can in one direction, stopping at the edge or
 * against any non-zero cell. The move methods rewrite matrix and each block's target row and
 * column, then startKlossar lets Update animate the blocks there; further moves are refused until
 * every block has arrived. When all four blocks sit in their goal corners, Update opens the door,
 * saves the puzzle as done under myPuzzleID and enables mover, and Start restores that state from
 * a saved flag.
 */
using UnityEngine;

public class KlossGameParent : MonoBehaviour
{

    /// <summary>
    /// The four blocks; a block's number 1–4 here is the value written into matrix for it.
    /// </summary>
    public GameObject kloss1, kloss2, kloss3, kloss4;
    /// <summary>
    /// Marker objects that define the grid: a row marker gives a cell's y, a column marker its z.
    /// They are copied into six-slot arrays in Start, so six entries each are expected; a longer
    /// array overruns the copies.
    /// </summary>
    public GameObject[] rowsObjects = new GameObject[6], columnsObjects = new GameObject[6];
    KlossGameBricka ks1, ks2, ks3, ks4;
    public GameObject door;
    bool openDoor;
    /// <summary>
    /// Grid state indexed [row][column]: 0 is empty, 1–4 are the blocks, 9 is a fixed obstacle, and
    /// any non-zero cell stops a sliding block.
    /// </summary>
    public int[][] matrix = new int[6][];
    /// <summary>
    /// Degrees the door has turned so far during its opening animation.
    /// </summary>
    float doorangle;
    /// <summary>
    /// Each block's target cell, written by the move methods for every unsolved block and read by
    /// Update only while moveKlossar is set, so their starting zeros are never used.
    /// </summary>
    int r1_ID, c1_ID;
    int r2_ID, c2_ID;
    int r3_ID, c3_ID;
    int r4_ID, c4_ID;
    /// <summary>
    /// True while blocks animate; it makes the move methods ignore input and lets Update move the
    /// blocks.
    /// </summary>
    bool moveKlossar;
    /// <summary>
    /// Arrival flags, cleared for unsolved blocks by startKlossar and set by Update once a block
    /// reaches its target.
    /// </summary>
    bool kloss1Done, kloss2Done, kloss3Done, kloss4Done;
    /// <summary>
    /// Solved flags, set when a block arrives in its goal corner and never cleared, so a solved
    /// block is skipped by later moves and stays in matrix as an obstacle.
    /// </summary>
    bool complete1, complete2, complete3, complete4;
    /// <summary>
    /// Filled from columnsObjects and rowsObjects in Start; only the z of columns and the y of rows
    /// are used.
    /// </summary>
    Vector3[] columns = new Vector3[6];
    Vector3[] rows = new Vector3[6];
    public Vector3 rotationCamera, camPos;
    GameObject cam;
    /// <summary>
    /// Once set, Update no longer runs any block or completion logic.
    /// </summary>
    bool gameOver;
    /// <summary>
    /// Suffix of the PlayerPrefs key that records this puzzle as solved.
    /// </summary>
    public int myPuzzleID;
    public GameObject mover; //röra spelaren framåt



    void Start()
    {
        ks1 = kloss1.GetComponent<KlossGameBricka>();
        ks2 = kloss2.GetComponent<KlossGameBricka>();
        ks3 = kloss3.GetComponent<KlossGameBricka>();
        ks4 = kloss4.GetComponent<KlossGameBricka>();
        // The camera is looked up 0.1 s later, so cam stays null until findCameraSoon runs.
        Invoke("findCameraSoon", .1f);
        mover.SetActive(false);

        int counter = 0;
        // Positions are copied by index, so the order of the inspector arrays sets the grid order.
        foreach (GameObject g in columnsObjects)
        {
            columns[counter] = g.transform.position;
            counter++;
        }

        counter = 0;
        foreach (GameObject k in rowsObjects)
        {
            rows[counter] = k.transform.position;
            counter++;
        }

        // Puts the blocks on the centre 2×2 cells, matching the 1–4 entries written into matrix
        // below; each block keeps its own x.
        kloss1.transform.position = new Vector3(kloss1.transform.position.x, rows[2].y, columns[2].z);
        kloss2.transform.position = new Vector3(kloss2.transform.position.x, rows[2].y, columns[3].z);
        kloss3.transform.position = new Vector3(kloss3.transform.position.x, rows[3].y, columns[2].z);
        kloss4.transform.position = new Vector3(kloss4.transform.position.x, rows[3].y, columns[3].z);


        // Row 0 is the row moveUp slides toward; the 9s are obstacles at (0,2), (2,1), (2,4) and
        // (5,2).
        matrix[0] = new int[] { 0, 0, 9, 0, 0, 0 };
        matrix[1] = new int[] { 0, 0, 0, 0, 0, 0 };
        matrix[2] = new int[] { 0, 9, 1, 2, 9, 0 };
        matrix[3] = new int[] { 0, 0, 3, 4, 0, 0 };
        matrix[4] = new int[] { 0, 0, 0, 0, 0, 0 };
        matrix[5] = new int[] { 0, 0, 9, 0, 0, 0 };


        // A global Reset flag of 1 clears this puzzle's saved result before it is read below.
        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
        }

        // A saved solve skips play: the door is turned at once to about the angle its opening
        // animation ends at, gameOver stops Update's block logic and mover is enabled.
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            door.transform.Rotate(new Vector3(0, -105f, 0));
            gameOver = true;

            mover.SetActive(true);
        }


    }

    /// <summary>
    /// Invoked from Start; rotateCameraNow relies on the camera found here.
    /// </summary>
    public void findCameraSoon()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }



    // Update is called once per frame
    void Update()
    {
        // The door turns at 30 degrees per second and stops on the first frame that takes
        // doorangle past 105, so it overshoots by up to one frame's step (0.5 degrees at 60 fps).
        if (openDoor)
        {
            door.transform.Rotate(0, -30 * Time.deltaTime, 0);
            doorangle += 30 * Time.deltaTime;

            if (doorangle > 105)
            {
                openDoor = false;
            }
        }

        // The rX_ID fields hold the matrix row, used with rows[].y. The cX_ID fields hold the
        // matrix column, used with columns[].z.
        if (!gameOver && moveKlossar)
        {

            // Each block moves at 0.5 units per second toward its target cell, changing only y and
            // z. MoveTowards returns the target exactly once it is within one step, so the
            // equality test passes on arrival. Goal corners are (0,5) for block 1, (0,0) for block
            // 2, (5,5) for block 3 and (5,0) for block 4.
            if (!kloss1Done && !complete1)
            {
                kloss1.transform.position = Vector3.MoveTowards(kloss1.transform.position, new Vector3(kloss1.transform.position.x, rows[r1_ID].y, columns[c1_ID].z), 1 * Time.deltaTime * 0.5f);
                if (kloss1.transform.position == new Vector3(kloss1.transform.position.x, rows[r1_ID].y, columns[c1_ID].z))
                {
                    kloss1Done = true;
                    if (kloss1Done && r1_ID == 0 && c1_ID == 5)
                    {
                        complete1 = true;
                    }
                }
            }

            if (!kloss2Done && !complete2)
            {
                kloss2.transform.position = Vector3.MoveTowards(kloss2.transform.position, new Vector3(kloss2.transform.position.x, rows[r2_ID].y, columns[c2_ID].z), 1 * Time.deltaTime * 0.5f);
                if (kloss2.transform.position == new Vector3(kloss2.transform.position.x, rows[r2_ID].y, columns[c2_ID].z))
                {
                    kloss2Done = true;
                    if (kloss2Done && r2_ID == 0 && c2_ID == 0)
                    {
                        complete2 = true;
                    }
                }
            }

            if (!kloss3Done && !complete3)
            {
                kloss3.transform.position = Vector3.MoveTowards(kloss3.transform.position, new Vector3(kloss3.transform.position.x, rows[r3_ID].y, columns[c3_ID].z), 1 * Time.deltaTime * 0.5f);
                if (kloss3.transform.position == new Vector3(kloss3.transform.position.x, rows[r3_ID].y, columns[c3_ID].z))
                {
                    kloss3Done = true;
                    if (kloss3Done && r3_ID == 5 && c3_ID == 5)
                    {
                        complete3 = true;
                    }
                }
            }

            if (!kloss4Done && !complete4)
            {
                kloss4.transform.position = Vector3.MoveTowards(kloss4.transform.position, new Vector3(kloss4.transform.position.x, rows[r4_ID].y, columns[c4_ID].z), 1 * Time.deltaTime * 0.5f);
                if (kloss4.transform.position == new Vector3(kloss4.transform.position.x, rows[r4_ID].y, columns[c4_ID].z))
                {
                    kloss4Done = true;
                    if (kloss4Done && r4_ID == 5 && c4_ID == 0)
                    {
                        complete4 = true;
                    }
                }
            }

            // Solved blocks keep their done flag through startKlossar, so this fires when the last
            // moving block arrives and move input is accepted again.
            if (kloss1Done && kloss2Done && kloss3Done && kloss4Done)
            {
                moveKlossar = false;
            }

            // Door opening, sound, camera turn after 0.5 s, the saved result and mover all happen
            // once, because gameOver then keeps this whole block from running again.
            if (complete1 && complete2 && complete3 && complete4)
            {
                openDoor = true;
                door.GetComponent<PlayThisSound>().playThisSound();
                Invoke("rotateCameraNow", .5f);

                PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
                gameOver = true;
                mover.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Passes rotationCamera to the camera's CameraScript, then calls resetClamp; needs cam from
    /// findCameraSoon.
    /// </summary>
    public void rotateCameraNow()
    {
        cam.GetComponent<CameraScript>().rotateCameraToThis(rotationCamera);
        cam.GetComponent<CameraScript>().resetClamp();
        
    }


    /// <summary>
    /// Starts animation and re-arms arrival flags only for unsolved blocks, so solved ones count as
    /// already arrived.
    /// </summary>
    public void startKlossar()
    {
        moveKlossar = true;
        if (!complete1)
        {
            kloss1Done = false;
        }
        if (!complete2)
        {
            kloss2Done = false;
        }
        if (!complete3)
        {
            kloss3Done = false;
        }
        if (!complete4)
        {
            kloss4Done = false;
        }
    }



    /// <summary>
    /// Slides every unsolved block toward column 0, handling blocks in number order and rescanning
    /// each row for the block.
    /// </summary>
    public void moveLeft()
    {
        if (!moveKlossar)
        {
            // Because blocks are handled in number order, a block stopped by a neighbour that
            // moves later in the same pass only closes the gap on the second pass. For example,
            // with block 1 directly right of block 2, pass one stops block 1 against block 2
            // before block 2 moves, and pass two slides block 1 up to block 2's new cell. The
            // moveKlossar check runs once, so both passes always run and startKlossar is called
            // after each.
            for (int i = 0; i < 2; i++) //loopa 2 ggr (för att fixa bugg, man kan ej flytta till perfekt fit på första försöket?)
            {
                for (int klossIt = 1; klossIt < 5; klossIt++)
                {
                    // Solved blocks are not moved.
                    if (klossIt == 1 && complete1)
                    {
                        continue;
                    }
                    if (klossIt == 2 && complete2)
                    {
                        continue;
                    }
                    if (klossIt == 3 && complete3)
                    {
                        continue;
                    }
                    if (klossIt == 4 && complete4)
                    {
                        continue;
                    }
                    // Here rows is the loop index over matrix rows, hiding the field of row
                    // positions. IndexOf gives the block's column, or -1 in rows without it.
                    for (int rows = 0; rows < 6; rows++)
                    {
                        int col = System.Array.IndexOf(matrix[rows], klossIt);

                        if (col != -1)
                        {
                            // counter is the distance being checked from the block; the scan ends
                            // at the grid edge or the first non-zero cell.
                            bool stop = false;
                            int counter = 1;
                            while (!stop)
                            {
                                if (col - counter < 0)
                                {
                                    // Example from the start grid, row 3: block 3 at column 2
                                    // finds columns 1 and 0 empty, counter reaches 3 and it lands
                                    // in column 0; block 4 then scans past the cell block 3
                                    // vacated and stops at column 1.
                                    matrix[rows][col] = 0;
                                    matrix[rows][0] = klossIt;
                                    stop = true;
                                    if (klossIt == 1)
                                    {
                                        r1_ID = rows;
                                        c1_ID = 0;
                                    }
                                    else if (klossIt == 2)
                                    {
                                        r2_ID = rows;
                                        c2_ID = 0;
                                    }
                                    else if (klossIt == 3)
                                    {
                                        r3_ID = rows;
                                        c3_ID = 0;
                                    }
                                    else if (klossIt == 4)
                                    {
                                        r4_ID = rows;
                                        c4_ID = 0;
                                    }

                                }
                                else if (matrix[rows][col - counter] != 0)
                                {
                                    // The block stops one cell short of the occupied cell. The old
                                    // cell is cleared before the new one is written because, with
                                    // an adjacent neighbour (counter 1), both are the same cell
                                    // and the block must stay there. Example from the start grid:
                                    // block 1 at row 2, column 2 meets the 9 at column 1 and stays
                                    // at 2 − 1 + 1 = 2.
                                    matrix[rows][col] = 0;
                                    matrix[rows][col - counter + 1] = klossIt;
                                    stop = true;
                                    if (klossIt == 1)
                                    {
                                        r1_ID = rows;
                                        c1_ID = col - counter + 1;
                                    }
                                    else if (klossIt == 2)
                                    {
                                        r2_ID = rows;
                                        c2_ID = col - counter + 1;
                                    }
                                    else if (klossIt == 3)
                                    {
                                        r3_ID = rows;
                                        c3_ID = col - counter + 1;
                                    }
                                    else if (klossIt == 4)
                                    {
                                        r4_ID = rows;
                                        c4_ID = col - counter + 1;
                                    }
                                }
                                counter++;

                            }
                        }
                    }

                }

                startKlossar();
            }
        }
    }

    /// <summary>
    /// Mirror of moveLeft toward column 5: the edge test is col + counter &gt; 5 and a stopped
    /// block lands at col + counter − 1.
    /// </summary>
    public void moveRight()
    {
        if (!moveKlossar)
        {
            // Example from the start grid, row 3 {0,0,3,4,0,0}: on pass one block 3 is stopped by
            // block 4 and stays at column 2 while block 4 goes to column 5; pass two moves block 3
            // to column 4.
            for (int i = 0; i < 2; i++) //loopa 2 ggr (för att fixa bugg, man kan ej flytta till perfekt fit på första försöket?)
            {
                for (int klossIt = 1; klossIt < 5; klossIt++)
                {
                    if (klossIt == 1 && complete1)
                    {
                        continue;
                    }
                    if (klossIt == 2 && complete2)
                    {
                        continue;
                    }
                    if (klossIt == 3 && complete3)
                    {
                        continue;
                    }
                    if (klossIt == 4 && complete4)
                    {
                        continue;
                    }
                    for (int rows = 0; rows < 6; rows++)
                    {
                        int col = System.Array.IndexOf(matrix[rows], klossIt);
                        if (col != -1)
                        {
                            bool stop = false;
                            int counter = 1;
                            while (!stop)
                            {
                                if (col + counter > 5)
                                {
                                    matrix[rows][col] = 0;
                                    matrix[rows][5] = klossIt;
                                    stop = true;
                                    if (klossIt == 1)
                                    {
                                        r1_ID = rows;
                                        c1_ID = 5;
                                    }
                                    else if (klossIt == 2)
                                    {
                                        r2_ID = rows;
                                        c2_ID = 5;
                                    }
                                    else if (klossIt == 3)
                                    {
                                        r3_ID = rows;
                                        c3_ID = 5;
                                    }
                                    else if (klossIt == 4)
                                    {
                                        r4_ID = rows;
                                        c4_ID = 5;
                                    }
                                }
                                else if (matrix[rows][col + counter] != 0)
                                {
                                    matrix[rows][col] = 0;
                                    matrix[rows][col + counter - 1] = klossIt;
                                    stop = true;
                                    if (klossIt == 1)
                                    {
                                        r1_ID = rows;
                                        c1_ID = col + counter - 1;
                                    }
                                    else if (klossIt == 2)
                                    {
                                        r2_ID = rows;
                                        c2_ID = col + counter - 1;
                                    }
                                    else if (klossIt == 3)
                                    {
                                        r3_ID = rows;
                                        c3_ID = col + counter - 1;
                                    }
                                    else if (klossIt == 4)
                                    {
                                        r4_ID = rows;
                                        c4_ID = col + counter - 1;
                                    }
                                }
                                counter++;

                            }
                        }
                    }

                }
                startKlossar();
            }
        }
    }

    /// <summary>
    /// Slides unsolved blocks along their column toward row 0, with the same edge and neighbour
    /// rules as moveLeft.
    /// </summary>
    public void moveUp()
    {
        if (!moveKlossar)
        {
            for (int i = 0; i < 2; i++) //loopa 2 ggr (för att fixa bugg, man kan ej flytta till perfekt fit på första försöket?)
            {
                for (int klossIt = 1; klossIt < 5; klossIt++)
                {
                    if (klossIt == 1 && complete1)
                    {
                        continue;
                    }
                    if (klossIt == 2 && complete2)
                    {
                        continue;
                    }
                    if (klossIt == 3 && complete3)
                    {
                        continue;
                    }
                    if (klossIt == 4 && complete4)
                    {
                        continue;
                    }

                    // A block moved up lands in a row this loop has already passed, so it is moved
                    // at most once per pass.
                    for (int rows = 0; rows < 6; rows++)
                    {
                        int col = System.Array.IndexOf(matrix[rows], klossIt);

                        if (col != -1)
                        {
                            bool stop = false;
                            int counter = 1;
                            while (!stop)
                            {
                                if (rows - counter < 0)
                                {
                                    matrix[rows][col] = 0;
                                    matrix[0][col] = klossIt;
                                    stop = true;
                                    if (klossIt == 1)
                                    {
                                        r1_ID = 0;
                                        c1_ID = col;
                                    }
                                    else if (klossIt == 2)
                                    {
                                        r2_ID = 0;
                                        c2_ID = col;
                                    }
                                    else if (klossIt == 3)
                                    {
                                        r3_ID = 0;
                                        c3_ID = col;
                                    }
                                    else if (klossIt == 4)
                                    {
                                        r4_ID = 0;
                                        c4_ID = col;
                                    }
                                }
                                else if (matrix[rows - counter][col] != 0)
                                {
                                    matrix[rows][col] = 0;
                                    matrix[rows - counter + 1][col] = klossIt;
                                    stop = true;
                                    if (klossIt == 1)
                                    {
                                        r1_ID = rows - counter + 1;
                                        c1_ID = col;
                                    }
                                    else if (klossIt == 2)
                                    {
                                        r2_ID = rows - counter + 1;
                                        c2_ID = col;
                                    }
                                    else if (klossIt == 3)
                                    {
                                        r3_ID = rows - counter + 1;
                                        c3_ID = col;
                                    }
                                    else if (klossIt == 4)
                                    {
                                        r4_ID = rows - counter + 1;
                                        c4_ID = col;
                                    }
                                }
                                counter++;

                            }
                        }
                    }

                }
                startKlossar();
            }
        }
    }

    /// <summary>
    /// Slides unsolved blocks along their column toward row 5. From the start grid, pass one sends
    /// block 3 to row 4 against the 9 and block 4 to row 5; pass two brings blocks 1 and 2 down to
    /// rows 3 and 4.
    /// </summary>
    public void moveDown()
    {
        if (!moveKlossar)
        {
            for (int i = 0; i < 2; i++) //loopa 2 ggr (för att fixa bugg, man kan ej flytta till perfekt fit på första försöket?)
            {
                for (int klossIt = 1; klossIt < 5; klossIt++)
                {
                    if (klossIt == 1 && complete1)
                    {
                        continue;
                    }
                    if (klossIt == 2 && complete2)
                    {
                        continue;
                    }
                    if (klossIt == 3 && complete3)
                    {
                        continue;
                    }
                    if (klossIt == 4 && complete4)
                    {
                        continue;
                    }
                    // A block moved down lands in a later row, so this loop finds it again; it
                    // then sits against the edge or the cell that stopped it, so the rescan writes
                    // it back to the same cell.
                    for (int rows = 0; rows < 6; rows++)
                    {
                        int col = System.Array.IndexOf(matrix[rows], klossIt);

                        if (col != -1)
                        {
                            bool stop = false;
                            int counter = 1;
                            while (!stop)
                            {
                                if (rows + counter > 5)
                                {
                                    matrix[rows][col] = 0;
                                    matrix[5][col] = klossIt;
                                    stop = true;
                                    if (klossIt == 1)
                                    {
                                        r1_ID = 5;
                                        c1_ID = col;
                                    }
                                    else if (klossIt == 2)
                                    {
                                        r2_ID = 5;
                                        c2_ID = col;
                                    }
                                    else if (klossIt == 3)
                                    {
                                        r3_ID = 5;
                                        c3_ID = col;
                                    }
                                    else if (klossIt == 4)
                                    {
                                        r4_ID = 5;
                                        c4_ID = col;
                                    }
                                }
                                else if (matrix[rows + counter][col] != 0)
                                {
                                    matrix[rows][col] = 0;
                                    matrix[rows + counter - 1][col] = klossIt;
                                    stop = true;
                                    if (klossIt == 1)
                                    {
                                        r1_ID = rows + counter - 1;
                                        c1_ID = col;
                                    }
                                    else if (klossIt == 2)
                                    {
                                        r2_ID = rows + counter - 1;
                                        c2_ID = col;
                                    }
                                    else if (klossIt == 3)
                                    {
                                        r3_ID = rows + counter - 1;
                                        c3_ID = col;
                                    }
                                    else if (klossIt == 4)
                                    {
                                        r4_ID = rows + counter - 1;
                                        c4_ID = col;
                                    }
                                }
                                counter++;

                            }
                        }
                    }

                }
                startKlossar();
            }
        }
    }
}

/*
 * Runs a 3×3 light-grid puzzle. On each button press, the row is read from the up/down mover's
 * world y position and the column from the left/right mover's world z position. The green light at
 * that cell is then toggled. After every toggle the grid is checked, and the puzzle is solved when
 * exactly cells 0, 1, 4 and 8 are lit. Solving opens the door over several frames in Update, locks
 * all colliders and saves completion in PlayerPrefs, which Start reads to restore the solved
 * state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Door12Puzzle : MonoBehaviour
{
    public GameObject updownMover;
    public GameObject leftrightMover;
    public GameObject focus;
    public GameObject door; 
    private int activeRow;
    private int activeColumn;
    public GameObject[] greenLights;

    /// <summary>
    /// Mirrors which greenLights are on, in row-major order: index = (row-1)*3 + (column-1). A
    /// value of 1 means lit and 0 means dark; the solution check sums these values.
    /// </summary>
    private int[] activatedSquares = new int[9];
    private bool openDoor;
    private bool gameOver;
    public int myPuzzleID;
    /// <summary>
    /// Degrees the door has turned so far during the opening animation; the animation stops once
    /// this passes 15.
    /// </summary>
    private float cum;
    public GameObject button;

    // Start is called before the first frame update
    void Start()
    {
        // All lights start off so they agree with activatedSquares, which starts as all zeros.
        foreach(GameObject g in greenLights)
        {
            g.SetActive(false);
        }

        // The Reset flag clears the saved result before it is read just below, so a reset run
        // starts unsolved.
        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
        }

        // If the puzzle is already solved, the door is turned straight to the 15 degrees the
        // animation would reach and tagged LevelLoader. All three colliders are disabled so the
        // grid cannot be replayed.
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            gameOver = true;
            door.transform.tag = "LevelLoader";
            door.GetComponent<GotText>().enabled = false;
            door.transform.Rotate(new Vector3(0, 0, 1) * 15);
            button.GetComponent<Collider>().enabled = false;
            updownMover.GetComponent<Collider>().enabled = false;
            leftrightMover.GetComponent<Collider>().enabled = false;
            Debug.Log("this");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (openDoor)
        {
            // Turns at 5 degrees per second, so the 15-degree opening takes about 3 seconds; the
            // last frame may overshoot slightly past 15.
            door.transform.Rotate(new Vector3(0, 0, 1) * 5 * Time.deltaTime);
            cum += 5 * Time.deltaTime;
            if (cum > 15)
            {
                openDoor = false;
                door.GetComponent<PlayThisSound>().stopPlayingThisSound();
                door.transform.tag = "LevelLoader";
            }
        }
    }

    public void checkPositionOfMoversAndActivate()
    {
        float yPosition = updownMover.transform.position.y;
        float zPosition = leftrightMover.transform.position.z;

        // Each row is a band of world y; a mover between bands gives 0, meaning no row. For
        // example, y = 1.25 lies in [1.23, 1.3) and gives row 2, while y = 1.2 lies between bands
        // and gives 0.
        if (yPosition >= 1.374f && yPosition < 1.430f)
        {
            activeRow = 1;
        }
        else if(yPosition >= 1.23f && yPosition < 1.3f)
        {
            activeRow = 2;
        }
        else if(yPosition >= 1.09f && yPosition < 1.16f)
        {
            activeRow = 3;
        }
        else
        {
            activeRow = 0;
        }

        // Columns are bands of world z with gaps between them. For example, z = 5.6 is above 5.585
        // but below 5.628, so it gives column 0.
        if(zPosition >= 5.346f && zPosition < 5.448f)
        {
            activeColumn = 1;
        }
        else if(zPosition >= 5.496f && zPosition < 5.585f)
        {
            activeColumn = 2;
        }
        else if(zPosition >= 5.628f && zPosition < 5.721f)
        {
            activeColumn = 3;
        }
        else
        {
            activeColumn = 0;
        }

        // A light is toggled only when both movers sit inside a band; a press in a gap changes
        // nothing and runs no check.
        if(activeColumn != 0 && activeRow != 0)
        {
            activateOrDeactiveLight();
        }
    }

    public void checkIfCorrect()
    {
        int litCount = 0; 
        // All nine cells are summed so that any extra lit cell makes the count exceed 4 and fails
        // the check.
        for(int q = 0; q < 9; q++)
        {
            litCount += activatedSquares[q];
        }

        // The solution is row 1 columns 1 and 2, row 2 column 2, and row 3 column 3, with no other
        // cell lit.
        if(litCount == 4 && activatedSquares[0] ==1 && activatedSquares[1] == 1 && activatedSquares[4] == 1 && activatedSquares[8] == 1 )
        {
            Debug.Log("DONE!");
            // Setting gameOver makes pressedAButton ignore all later presses.
            gameOver = true;
            openDoor = true;
            button.GetComponent<ButtonPressScriptAnimation>().startAnimation = false;
            door.GetComponent<GotText>().enabled = false;
            button.GetComponent<Collider>().enabled = false;
            updownMover.GetComponent<Collider>().enabled = false;
            leftrightMover.GetComponent<Collider>().enabled = false;
            // Saved so that Start restores the open door on the next load.
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
            door.GetComponent<PlayThisSound>().playThisSound();
        }
    }

    public void activateOrDeactiveLight()
    {
        // For row 1, row*column-1 reduces to column-1; for example, column 3 gives index 2.
        if(activeRow == 1)//"normal" activation
        {
            if (!greenLights[activeRow * activeColumn -1].activeSelf)
            {
                greenLights[activeRow * activeColumn - 1].SetActive(true);
                activatedSquares[activeRow * activeColumn - 1] = 1;
            }
            else
            {
                greenLights[activeRow * activeColumn - 1].SetActive(false);
                activatedSquares[activeRow * activeColumn - 1] = 0;
            }
        }
        else if(activeRow == 2)
        {
            // Row 2 maps to index column+2; for example, column 1 gives index 3.
            if(!greenLights[activeColumn +3-1].activeSelf)
            {
                greenLights[activeColumn + 3 - 1].SetActive(true);
                activatedSquares[activeColumn + 3 - 1] = 1;
            }
            else
            {
                greenLights[activeColumn + 3 - 1].SetActive(false);
                activatedSquares[activeColumn + 3 - 1] = 0;
            }
        }
        else if(activeRow == 3)//add 6 in this one
        {
            // Row 3 maps to index column+5; for example, column 3 gives index 8, the last cell.
            if (!greenLights[activeColumn + 6 -1].activeSelf)
            {
                greenLights[activeColumn + 6 - 1].SetActive(true);
                activatedSquares[activeColumn + 6 - 1] = 1;
            }
            else
            {
                greenLights[activeColumn + 6 - 1].SetActive(false);
                activatedSquares[activeColumn + 6 - 1] = 0;
            }
        }
        // The grid is checked after every toggle, including turning a light off, so the puzzle is
        // solved by whichever press completes the pattern.
        this.checkIfCorrect();
    }

    public void pressedAButton(int id_)
    {
        // Presses after solving, or after a restored solved state, are ignored.
        if (!gameOver)
        {
            checkPositionOfMoversAndActivate();
        }
    }
}

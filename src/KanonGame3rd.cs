/*
 * Drives a cannon puzzle. Each frame the cannon's pitch follows a dragged control knob, snapped to
 * six steps. Button 0 fires a ball and pumps the plunger, and buttons 1 to 5 shift one blocker a
 * quarter unit up or down. finished opens the cabinet door, turns the light green, lowers the
 * vase, shows the stone tablet and saves the puzzle as done. When the door stops, gameOver halts
 * all Update work and further presses.
 */
using UnityEngine;

public class KanonGame3rd : MonoBehaviour
{
    public GameObject kontrollKnapp;
    public GameObject cannon;
    public GameObject kolv;
    public GameObject kolvmax;
    public GameObject kolvmin;
    public GameObject ballStart;
    public GameObject ballMynning;
    public GameObject skapdorr;
    public GameObject dorrPivot;
    public GameObject vas;
    public GameObject stentavla;
    public GameObject blocker1;
    public GameObject blocker2;
    public GameObject blocker3;
    public GameObject blocker4;
    public GameObject blocker5;

    public float maxAngle;
    private bool moveKolv;
    private bool moveDorr;
    private bool moveBlocker;
    private bool moveVas;
    private float minKnapp;
    private float maxKnapp;
    private float startCannon;
    private float starty;
    private float startz;
    /// <summary>
    /// Current plunger target: first kolvmax, then kolvmin. moveKolv ends once the plunger reaches
    /// kolvmin.
    /// </summary>
    private Vector3 kolvGoal;

    public float force;
    public float angleCum;
    public GameObject cannonBall;

    private GameObject blockerToMove;
    /// <summary>
    /// Remembered direction for each blocker, so repeated presses keep moving it the same way until
    /// it leaves the 0.9 to 2.5 band.
    /// </summary>
    private float dir1;
    private float dir2;
    private float dir3;
    private float dir4;
    private float dir5;

    private float direction;
    private float oldCannonPercentage;
    private Vector3 goal;
    private Vector3 goalVas;

    private bool gameOver;

    public Light redLight;

    public int myPuzzleID;
    // Start is called before the first frame update
    void Start()
    {
        minKnapp = kontrollKnapp.GetComponent<IcanBeDragged>().minPos;
        maxKnapp = kontrollKnapp.GetComponent<IcanBeDragged>().maxPos;
        startCannon = cannon.transform.eulerAngles.x;
        starty = cannon.transform.eulerAngles.y;
        startz = cannon.transform.eulerAngles.z;

        dir1 = 1.0f;
        dir2 = 1.0f;
        dir3 = 1.0f;
        dir4 = 1.0f;
        dir5 = 1.0f;
        direction = 1.0f;
        goalVas = vas.transform.position - new Vector3(0f, 0.2f, 0);

        // A reset clears this puzzle's saved done flag before it is read below.
        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 0);
        }



        // Solved on load: the door is set straight to its 120-degree open angle, and gameOver
        // keeps Update and pressedAButton idle.
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            gameOver = true;
            skapdorr.transform.RotateAround(dorrPivot.transform.position, new Vector3(1, 0, 0), 120.0f);
            redLight.color = Color.green;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!gameOver)
        {
            float direccion = (kontrollKnapp.transform.position.x - minKnapp) / (maxKnapp - minKnapp); //Ger en direktion
            direccion = direccion * 100;
            // Knob x as a fraction of its drag range, rounded to the nearest 20%, so values run
            // from 0 to 1 in steps of 0.2. Example: at 37% the value is 37, and 37/20 = 1.85
            // rounds to 2, giving 0.4. The pitch is then startCannon - 0.8 * maxAngle.
            direccion = 20 * Mathf.Round(direccion / 20) / (100);

            cannon.transform.eulerAngles = new Vector3(direccion * 2 * (-maxAngle) + startCannon, starty, startz);

            // Plays the click only when the snapped step changes, not every frame.
            if(oldCannonPercentage != direccion)
            {
                GetComponent<PlayThisSound>().playThisOne(1);
            }

            oldCannonPercentage = direccion;

            if (moveKolv)
            {
                kolv.transform.position = Vector3.MoveTowards(kolv.transform.position, kolvGoal, 2.5f * Time.deltaTime);
                // The plunger goes out to kolvmax and then back to kolvmin. pressedAButton refuses
                // a new shot until it is back.
                if (kolv.transform.position == kolvGoal && kolvGoal == kolvmax.transform.position)
                {
                    kolvGoal = kolvmin.transform.position;
                }
                else if (kolv.transform.position == kolvGoal && kolvGoal == kolvmin.transform.position)
                {
                    moveKolv = false;
                }
            }

            if (moveDorr)
            {
                skapdorr.transform.RotateAround(dorrPivot.transform.position, new Vector3(1, 0, 0), 60.0f * Time.deltaTime);
                angleCum = angleCum + 60.0f * Time.deltaTime;
                // The door turns 60 degrees per second, and angleCum totals the turn, stopping it
                // just past 120 after about two seconds. Setting gameOver also stops the vase,
                // which at 0.1 units per second has by then covered about its 0.2 drop.
                if (angleCum > 120.0f)
                {
                    moveDorr = false;
                    gameOver = true;
                }
            }

            if (moveVas)
            {
                vas.transform.position = Vector3.MoveTowards(vas.transform.position, goalVas, 0.1f * Time.deltaTime);
            }

            if (moveBlocker)
            {
                // Steps 0.1 per frame, not scaled by frame time, so a 0.25 move takes three
                // frames.
                blockerToMove.transform.position = Vector3.MoveTowards(blockerToMove.transform.position, goal, 0.1f);
                if (blockerToMove.transform.position == goal)
                {
                    moveBlocker = false;
                }
            }

        }
    }

    public void pressedAButton(int id_)
    {

        if (!gameOver)
        {
            if (id_ == 0 && !moveKolv)
            {
                moveKolv = true;
                kolvGoal = kolvmax.transform.position;
                fireBall();
            }

            if (id_ > 0)
            {
                // Only one blocker moves at a time. A new press retargets blockerToMove and leaves
                // an earlier blocker wherever it stopped.
                if (id_ == 1)
                {
                    moveBlocker = true;
                    blockerToMove = blocker1;
                    // Above 2.5 the blocker turns downward and below 0.9 it turns upward. Between
                    // those values it keeps its last direction.
                    if (blockerToMove.transform.position.y > 2.5f)
                    {
                        dir1 = -1.0f;
                    }
                    if (blockerToMove.transform.position.y < 0.9f)
                    {
                        dir1 = 1.0f;
                    }
                    direction = dir1;
                }
                else if (id_ == 2)
                {
                    moveBlocker = true;
                    blockerToMove = blocker2;
                    if (blockerToMove.transform.position.y > 2.5f)
                    {
                        dir2 = -1.0f;
                    }
                    if (blockerToMove.transform.position.y < 0.9f)
                    {
                        dir2 = 1.0f;
                    }
                    direction = dir2;
                }
                else if (id_ == 3)
                {
                    moveBlocker = true;
                    blockerToMove = blocker3;
                    if (blockerToMove.transform.position.y > 2.5f)
                    {
                        dir3 = -1.0f;
                    }
                    if (blockerToMove.transform.position.y < 0.9f)
                    {
                        dir3 = 1.0f;
                    }
                    direction = dir3;
                }
                else if (id_ == 4)
                {
                    moveBlocker = true;
                    blockerToMove = blocker4;
                    if (blockerToMove.transform.position.y > 2.5f)
                    {
                        dir4 = -1.0f;
                    }
                    if (blockerToMove.transform.position.y < 0.9f)
                    {
                        dir4 = 1.0f;
                    }
                    direction = dir4;
                }
                else if (id_ == 5)
                {
                    moveBlocker = true;
                    blockerToMove = blocker5;
                    if (blockerToMove.transform.position.y > 2.5f)
                    {
                        dir5 = -1.0f;
                    }
                    if (blockerToMove.transform.position.y < 0.9f)
                    {
                        dir5 = 1.0f;
                    }
                    direction = dir5;
                }

                if (blockerToMove.transform.position.y > 2.5f)
                {
                    direction = -1.0f;
                }
                if (blockerToMove.transform.position.y < 0.9f)
                {
                    direction = 1.0f;
                }

                // The goal is a quarter unit from the current position. For example, a blocker at
                // y 2.6 gets direction -1 and a goal of 2.35.
                goal = blockerToMove.transform.position + new Vector3(0, 0.25f, 0) * direction;
            }
        }

    }

    private void fireBall()
    {
        GetComponent<PlayThisSound>().playThisOne(0);

        // The launch direction runs from ballStart to the muzzle point. Normalising it keeps the
        // size of the push equal to force.
        Vector3 newDir = ballMynning.transform.position - ballStart.transform.position; //Ger riktningen, avståndet

        GameObject newBall = Instantiate(cannonBall, ballStart.transform.position, Quaternion.identity);
        Rigidbody rg = newBall.GetComponent<Rigidbody>();

        rg.AddForce(newDir.normalized * force);
    }

    public void finished()
    {
        moveDorr = true;
        redLight.color = Color.green;
        skapdorr.GetComponent<PlayThisSound>().playThisSound();
        // Saved at once, before the door finishes, so a reload shows the solved state.
        PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 1);
        moveVas = true;
        stentavla.SetActive(true);
    }

}

/*
 * Animates a hammer that swings down, bounces and returns, and crushes a stone when one has been
 * placed. pressedAButton is the entry point: when the hammer is up it starts a swing, when it is
 * down it starts a lift, and it ignores presses while any motion runs. Update advances three
 * phases in turn. smashHammer accelerates toward a goal rotation, studsa rocks the hammer about z
 * and then calls pressedAButton itself to lift it, and pickup returns the hammer to its start
 * rotation. The solved state is saved under "ThisGameIsDone_ID_" plus myPuzzleID.
 */
using UnityEngine;

public class HammerScript : MonoBehaviour
{
    public GameObject hammer;
    bool smashHammer;
    bool studsa;
    bool down;
    bool pickup;
    bool stoneInplace;
    float cum;
    Vector3 startRotation;
    public GameObject goalRotationUtan;
    public GameObject goalRotationMed;
    public GameObject crushedStone;
    public GameObject stone;
    float speed;
    float incSpeed;
    float direction;
    public int myPuzzleID;
    Vector3 goal;
    public GameObject hammerSound;
    // Start is called before the first frame update
    void Start()
    {
        startRotation = hammer.transform.eulerAngles;
        speed = 15f;

        // The "Reset" flag clears this puzzle's saved state before it is read just below.
        if (PlayerPrefs.GetInt("Reset") == 1) 
       {
           PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
       }

        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            if (PlayerPrefs.GetInt("Collected_ID_28") == 0) 
            {
                crushedStone.SetActive(true);
                crushedStone.GetComponent<CollectableScript>().makeSureImActive();
                stone.SetActive(false);
            }
            else 
            {
                stone.SetActive(false);
            }
        }
        else if (PlayerPrefs.GetInt("ThisGameIsDone_ID_2302") == 1) {
            stone.SetActive(true);
            stoneInPlace();
        }
    }
    
    public void stoneInPlace() 
    {
        stoneInplace = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (smashHammer)
        {
            hammer.transform.eulerAngles = Vector3.MoveTowards(hammer.transform.eulerAngles, goal, speed * Time.deltaTime*incSpeed);
            // The step grows by 10% each frame, so the swing speeds up as it falls.
            incSpeed = incSpeed * 1.1f;
            // MoveTowards lands on the target when within one step, but the angles read back
            // through the rotation can differ from it by a hair, so a small tolerance is used.
            if (Vector3.Distance(hammer.transform.eulerAngles, goal) < 0.01f) 
            {
                smashHammer = false;
                studsa = true;
                direction = 1f;
                // The bounce starts at a tenth of the speed the swing ended with.
                incSpeed = incSpeed/10f;
                down = true;
                if (stoneInplace)
                {
                    stone.SetActive(false);
                    crushedStone.SetActive(true);
                    PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
                    hammerSound.GetComponent<PlayThisSound>().playThisSoundOverRideTrumma();
                }
                else {
                    hammerSound.GetComponent<PlayThisSound>().playThisSound();
                }
            }
        }

        if (studsa) {
        
            hammer.transform.Rotate(new Vector3(0,0,1)*speed*Time.deltaTime*incSpeed*direction);
            cum += speed*Time.deltaTime*incSpeed;
            if (direction == 1)
            {
                // Example: incSpeed shrinks by 10% per frame until it is under 0.05, then
                // direction flips and it grows by 10% per frame. Once it is above 2 the bounce
                // ends, and pressedAButton(1) lifts the hammer because down is still true.
                incSpeed = incSpeed*0.9f;
                if (incSpeed < 0.05f) 
                {
                    direction = -1;
                }
            }
            else
            {
                incSpeed = incSpeed*1.1f;
                if (incSpeed > 2) 
                {
                    studsa = false;
                    pressedAButton(1);
                    
                }
            }
            
        }

        if (pickup)
        {
            hammer.transform.eulerAngles = Vector3.MoveTowards(hammer.transform.eulerAngles, goal, speed * Time.deltaTime);
            // Only the z angle is compared, with a tolerance of one degree.
            if (Mathf.Abs(hammer.transform.eulerAngles.z - goal.z) < 1)
            {
                pickup = false;
                down = false;
            }
        }
    }

    public void smashHammerMethod()
    {
        
        smashHammer = true;
        incSpeed = 1;
        if (stoneInplace) 
        {
            goal = goalRotationMed.transform.eulerAngles;
        }
        else 
        {
            goal = goalRotationUtan.transform.eulerAngles;
        }
    }

    public void pickupHammerMethod()
    {
        pickup = true;
        goal = startRotation;
        studsa = false;
    }

    public void pressedAButton( int id_) 
    {
        // Presses are ignored while any phase is running; down decides between swinging and
        // lifting.
        if (!smashHammer && !pickup && !studsa)
        {
            if (!down)
            {
               smashHammerMethod();
            }
            else
            {
                pickupHammerMethod();
            }

        }
    }
}

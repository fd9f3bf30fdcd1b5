/*
 * Runs a four-stone crane puzzle. Stones spawned on a treadmill are picked up one at a time and
 * carried to a flusher. There the player shifts each stone left or right between numbered slots
 * and drops it, and the four recorded types and slots are then checked. Each animation stage is a
 * bool flag stepped every frame in Update, and a finished stage raises the flag of the next, so
 * pickup, carry, release and return run as one chain started from pressedAButton. PlayerPrefs
 * supply the stone order under KlossOrder and keep the solved state per myPuzzleID, and a flush
 * frees the placed stones before resetIt restores the start transforms and respawns the stones.
 */
using UnityEngine;

public class CraneParentScript : MonoBehaviour
{

    //The flusher
    public GameObject flusher;
    /// <summary>
    /// True while the flusher swing runs; button 1 refuses to start another flush until it clears.
    /// </summary>
    bool flushBool;
    /// <summary>
    /// Degrees swung in the current pass of the flusher; a pass ends once this passes 120.
    /// </summary>
    float flushCounter;
    /// <summary>
    /// Plus one for the outward swing, minus one for the return swing.
    /// </summary>
    float flushDirection;
    public float flushSpeed;

    //The cranes
    public GameObject kran;
    public GameObject kranFaste;

    /// <summary>
    /// Both arms always turn together about local Z; from rest they open 50 degrees, close
    /// angleToCloseTo to grip, and later reopen and close 50 to get back to rest.
    /// </summary>
    public GameObject kranArm1, kranArm2;
    public GameObject positionVidFlusher;
    public GameObject kranPickuposition;
    /// <summary>
    /// World position of kran at rest, taken in Start and again in resetIt; the lift after a pickup
    /// ends here.
    /// </summary>
    Vector3 kranStartPositionLeft;
    bool pickUpWithKran;
    bool openArms;
    bool closeArms;
    bool dropKran;
    bool liftKran;
    bool carryingStone;
    bool resetArms;
    bool moveToFlusher;

    float kranCounterPickUp;
    float pickUpDirection;







    float krandropCounter;
    /// <summary>
    /// Degrees turned in the current arm stage, shared by openArms, openArmsAtRight and
    /// resetArmsAtRight, so each stage zeroes it before it starts.
    /// </summary>
    float armAngleCounter;
    /// <summary>
    /// Minus one opens the arms, plus one closes them.
    /// </summary>
    float armsDirection;
    float kranDirection;


    /// <summary>
    /// Closing and resetting the arms run at half of openArmSpeed and count their own degrees.
    /// </summary>
    float closeArmAngleCounter,resetArmAngleCounter;
    float kranLiftCounterAtRight;

    public float openArmSpeed;

    public float dropKranSpeed;

    /// <summary>
    /// Degrees the open arms close to grip a stone; when nothing is gripped, resetArms closes the
    /// remaining 50 minus this to reach rest.
    /// </summary>
    public float angleToCloseTo;


    /// <summary>
    /// Set when the base reaches the flusher; it enables the move and drop buttons and tells
    /// flushit that the carried stone hangs over the flusher.
    /// </summary>
    bool kranAtRightCenter;
    bool moveKranAtRight;
    bool moveKranBackToLeft;



    /// <summary>
    /// Target of the slow 1.5 units per second sideways move over the flusher.
    /// </summary>
    Vector3 goalKranAtRight;
    /// <summary>
    /// Base position taken in init; the base returns here after each release.
    /// </summary>
    Vector3 goalAtLeft;

    bool lowerCraneAtRight;
    bool liftCraneBackAgainAtRight;
    bool openArmsAtRight;
    bool resetArmsAtRight;

    bool moveKranBackToCenterAtRight;
    bool whenResetAtRightMoveBack;

    /// <summary>
    /// Slot over the flusher, 5 on arrival; each step is 0.51 units along X, and moving left adds
    /// to X while lowering this number.
    /// </summary>
    int currentPositionForRockAtRight = 5;

    /// <summary>
    /// True between placement rounds; pressedAButton(5) only advances the treadmill while it is
    /// set.
    /// </summary>
    bool rundaKlar;


    //Klossarna
    GameObject stoneOnTreadMillForPickup;
    public GameObject kloss1xType, kloss2xType, kloss3xType, kloss4xType;

    public GameObject[] klossPositions;

    /// <summary>
    /// The four spawned stones, indexed by their place in KlossOrder; entries keep pointing at the
    /// stones after they leave the treadmill.
    /// </summary>
    GameObject[] klossarOnTreadMill = new GameObject[4];

    /// <summary>
    /// Per stone index, the type and the slot at which it was released; both are read once the
    /// fourth entry is written.
    /// </summary>
    public int[] klossOrderOnFlusher = new int[4];
    public int[] klossPositionOnFlusher = new int[4];

    string klossOrder;
    /// <summary>
    /// Count of stones already released onto the flusher; flushit uses it to tell placed stones
    /// from the rest.
    /// </summary>
    int klossarOnFlusher;
    public bool stenInPositionBool;

    /// <summary>
    /// Type of the stone at the pickup point, 1 to 4; the move buttons keep its slot between this
    /// value and 10 minus it.
    /// </summary>
    public int klossType;

    public GameObject rullbandSoundObject;

    bool rullbandIsActivated;
    bool moveTheRullband;
    Vector3 rullbandsGoal;
    public GameObject rullband;
    /// <summary>
    /// Index of the stone at the pickup point: minus one before the first treadmill move, and 4
    /// once the treadmill has moved past the last stone.
    /// </summary>
    public int klossCounter;
    public float rullbandSpeed;

    public GameObject moverForTrappa;
    public GameObject textObject;

    public int myPuzzleID;

    public GameObject correctklossar;
    public GameObject textKuggar;
    /// <summary>
    /// Once set, pressedAButton ignores every button.
    /// </summary>
    bool gameOver;

    public GameObject higher_TextObject;


    /// <summary>
    /// Local position of kran at rest; resetIt and the lift over the flusher both return kran to
    /// it.
    /// </summary>
    public Vector3 kranStartPosition;
    public Vector3 arm1startrotation;
    public Vector3 arm2startrotation;
    public Vector3 rullbandstartposition;
    public Vector3 kranfastestartposition;


    // Start is called before the first frame update
    void Start()
    {
        // Hidden first, so that only a solved save shows it.
        correctklossar.SetActive(false);

        // A Reset flag in PlayerPrefs clears this puzzle's solved state before it is read below.
        if(PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
            PlayerPrefs.SetInt("FarFromWall", 0);
        }

        //If done, do the setup
        if(PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            // Solved earlier: show the finished layout and block the buttons through gameOver.
            correctklossar.SetActive(true);
            textKuggar.SetActive(false);
            gameOver = true;
        }
        
        textObject.SetActive(false);
        // Rest transforms are captured before any animation moves them, since resetIt restores
        // these values.
        kranStartPositionLeft = kran.transform.position;
        kranStartPosition = kran.transform.localPosition;

        arm1startrotation = kranArm1.transform.eulerAngles;
        arm2startrotation = kranArm2.transform.eulerAngles;

        rullbandstartposition = rullband.transform.position;
        kranfastestartposition = kranFaste.transform.position;

        //Get the rockOrder
        klossOrder = PlayerPrefs.GetString("KlossOrder");

        // Without a stored stone order, no stones are spawned and the puzzle stays idle until init
        // is called from elsewhere.
        if (!(string.Empty == klossOrder))
        {
            init();
        }

    }
    public void init()
    {
        klossOrder = PlayerPrefs.GetString("KlossOrder");
        // Minus one marks that the treadmill has not yet brought a stone to the pickup point.
        klossCounter = -1;
        stenInPositionBool = true;
        // Captured here so that after resetIt it is the restored base position.
        goalAtLeft = kranFaste.transform.position;

        rullbandIsActivated = true;



        rundaKlar = true;
        higher_TextObject.SetActive(false);
        if(rullbandIsActivated)
        {
            // rullbandIsActivated was set just above, so every init spawns the four stones.
            createKlossar();
        }
    }
    public void resetIt()
    {
        // Transforms go back to their Start values before init reads the base position again.
        kran.transform.localPosition = kranStartPosition;

        kranArm1.transform.eulerAngles = arm1startrotation;
        kranArm2.transform.eulerAngles = arm2startrotation;

        rullband.transform.position = rullbandstartposition;
        kranFaste.transform.position = kranfastestartposition;
        // Recomputed because the restored local position plus the restored base give a new world
        // rest position.
        kranStartPositionLeft = kran.transform.position;

        klossarOnFlusher = 0;
        pickUpWithKran = false;
        openArms = false;
        closeArms = false;
        dropKran = false;
        liftKran = false;
        carryingStone = false;
        resetArms = false;
        moveToFlusher = false;

        kranAtRightCenter = false;
        moveKranAtRight = false;
        moveKranBackToLeft = false;
        lowerCraneAtRight = false;
        liftCraneBackAgainAtRight = false;
        openArmsAtRight = false;
        resetArmsAtRight = false;
        moveKranBackToCenterAtRight = false;
        whenResetAtRightMoveBack = false;
        rundaKlar = false;
        stenInPositionBool = false;
        moveTheRullband = false;

        // init respawns the stones and re-enables the treadmill after all flags are cleared.
        init();
    }
    public void createKlossar()
    {
        // Reads the first four characters of klossOrder as digits 1 to 4, so "4213" spawns a type
        // 4, a type 2, a type 1 and a type 3 stone at klossPositions 0 to 3.
        for (int i = 0; i < 4;i++)
        {
            if (int.Parse(klossOrder.Substring(i, 1))== 1)
            {
                klossarOnTreadMill[i] = Instantiate(kloss1xType, klossPositions[i].transform.position, Quaternion.identity);
            }
            else if (int.Parse(klossOrder.Substring(i, 1)) == 2)
            {
                klossarOnTreadMill[i] = Instantiate(kloss2xType, klossPositions[i].transform.position, Quaternion.identity);
            }
            else if (int.Parse(klossOrder.Substring(i, 1)) == 3)
            {
                klossarOnTreadMill[i] = Instantiate(kloss3xType, klossPositions[i].transform.position, Quaternion.identity);
            }
            else if (int.Parse(klossOrder.Substring(i, 1)) == 4)
            {
                klossarOnTreadMill[i] = Instantiate(kloss4xType, klossPositions[i].transform.position, Quaternion.identity);
            }

            //Set the right value:
            klossarOnTreadMill[i].GetComponent<KlossCollisionScript>().klossTypeID = int.Parse(klossOrder.Substring(i, 1));

            // Parented to the treadmill so each stone moves with it during a treadmill step.
            klossarOnTreadMill[i].transform.SetParent(rullband.transform);
            klossarOnTreadMill[i].transform.eulerAngles = new Vector3(90, 0, 90);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Swings the flusher 120 degrees about its X axis and back, one pass at a time.
        if (flushBool)
        {
            flusher.transform.Rotate(new Vector3(-1, 0, 0) * flushSpeed*Time.deltaTime* flushDirection);
            flushCounter += flushSpeed * Time.deltaTime;
            // At 60 per second with a frame of 0.1 seconds, the counter goes from 118 to 124, and
            // the lines below turn the flusher back by the 4 degrees of overshoot.
            if (flushCounter > 120)
            {
                if (flushDirection == 1)
                {
                    flushDirection = -1;
                    // 120 minus the counter is negative here, so this turns against the swing and
                    // leaves exactly 120 degrees.
                    flusher.transform.Rotate(new Vector3(-1, 0, 0) * (120 - flushCounter));
                    flushCounter = 0;
                }
                else if (flushDirection == -1)
                {
                    // Same overshoot correction for the return pass, after which the swing stops.
                    flusher.transform.Rotate(new Vector3(1, 0, 0) * (120 - flushCounter));
                    flushBool = false;
                }
                

            }
        }

        //Cranes:
        //Pick up
        if (pickUpWithKran)
        {
            // Lowers kran to the pickup point while openArms opens the arms in the same frames.
            if (dropKran)
            {
                kran.transform.position = Vector3.MoveTowards(kran.transform.position, kranPickuposition.transform.position, dropKranSpeed * Time.deltaTime);
                // MoveTowards returns the target itself once it is within one step, so this
                // equality check is reached.
                if (kran.transform.position == kranPickuposition.transform.position)
                {
                    closeArms = true;
                    armsDirection = 1;
                    closeArmAngleCounter = 0;
                    dropKran = false;
                }
            }
            // Lifting waits until the drop has ended, since closeArms only sets liftKran after the
            // drop.
            if(liftKran && !dropKran)
            {
                kran.transform.position = Vector3.MoveTowards(kran.transform.position, kranStartPositionLeft, dropKranSpeed *  Time.deltaTime);
                if(kran.transform.position == kranStartPositionLeft)
                {
                    liftKran = false;
                    pickUpWithKran = false;
                    krandropCounter = 0;
                    // Ending the pickup also stops any arm stage inside this block; the base then
                    // travels to the flusher.
                    if (rullbandIsActivated)
                    {
                        moveToFlusher = true;
                    }
                    
                }
            }
            

            if (openArms)
            {
                kranArm1.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
                kranArm2.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
                armAngleCounter += openArmSpeed * Time.deltaTime;
                // Stops at 50 degrees and turns back the overshoot, as the flusher does.
                if(armAngleCounter > 50)
                {
                    kranArm1.transform.Rotate(new Vector3(0, 0, -1) * (50 - armAngleCounter));
                    kranArm2.transform.Rotate(new Vector3(0, 0, -1) * (50 - armAngleCounter));
                    openArms = false;
                    
                }
            }
            if(resetArms)
            {
                kranArm1.transform.Rotate(new Vector3(0, 0, 1) * (openArmSpeed/2) * Time.deltaTime * armsDirection);
                kranArm2.transform.Rotate(new Vector3(0, 0, 1) * (openArmSpeed/2) * Time.deltaTime * armsDirection);
                resetArmAngleCounter += (openArmSpeed/2) * Time.deltaTime;
                // Closes the 50 minus angleToCloseTo that is left after a grip, returning empty
                // arms to rest.
                if(resetArmAngleCounter > 50 - angleToCloseTo)
                {
                    kranArm1.transform.Rotate(new Vector3(0, 0, 1) * (50 - angleToCloseTo- resetArmAngleCounter));
                    kranArm2.transform.Rotate(new Vector3(0, 0, 1) * (50 - angleToCloseTo - resetArmAngleCounter));
                    resetArms = false;
                }
            }

            // Closing waits for the opening to finish even if kran reached the pickup point first.
            if (closeArms && !openArms)
            {
                kranArm1.transform.Rotate(new Vector3(0, 0, 1) * (openArmSpeed/2) * Time.deltaTime * armsDirection);
                kranArm2.transform.Rotate(new Vector3(0, 0, 1) * (openArmSpeed/2) * Time.deltaTime * armsDirection);
                closeArmAngleCounter += (openArmSpeed/2) * Time.deltaTime;
                if (closeArmAngleCounter > angleToCloseTo)
                {
                    kranArm1.transform.Rotate(new Vector3(0, 0, 1) * (angleToCloseTo - closeArmAngleCounter));
                    kranArm2.transform.Rotate(new Vector3(0, 0, 1) * (angleToCloseTo - closeArmAngleCounter));
                    closeArms = false;
                    liftKran = true;
                    kranDirection = 1;
                    krandropCounter = 0;
                    
                    // stenInPositionBool is set in every init, so a grip counts as carrying
                    // whenever the treadmill is active.
                    if (stenInPositionBool && rullbandIsActivated)
                    {
                        carryingStone = true;
                        // Parenting to kran makes the stone follow the lift and every later base
                        // move.
                        stoneOnTreadMillForPickup.transform.SetParent(kran.transform);

                        currentPositionForRockAtRight = 5;

                    }
                    else
                    {
                        // Nothing is carried, so the arms finish closing to rest on their own.
                        carryingStone = false;
                        resetArms = true;
                        resetArmAngleCounter = 0;
                    }   
                }
            }
        }

        //Goto Flusher
        if(moveToFlusher)
        {
            // Fast move of the base, at 15 units per second, to the flusher; arrival enables
            // buttons 2, 3 and 4.
            kranFaste.transform.position = Vector3.MoveTowards(kranFaste.transform.position, positionVidFlusher.transform.position, 15*Time.deltaTime);
            if(kranFaste.transform.position == positionVidFlusher.transform.position)
            {
                moveToFlusher = false;
                kranAtRightCenter = true;
            }
        }

        //At The Right
        if (moveKranAtRight)
        {
            kranFaste.transform.position = Vector3.MoveTowards(kranFaste.transform.position, goalKranAtRight,1.5f*Time.deltaTime);
            if(kranFaste.transform.position == goalKranAtRight)
            {
                moveKranAtRight = false;
                // Only the return move after a release chains on to the trip back to the treadmill
                // side.
                if (whenResetAtRightMoveBack)
                {
                    moveKranBackToLeft = true;
                    whenResetAtRightMoveBack = false;
                }
            }
        }

        // The drop has no end point here; it continues until StoneJustHitSomething clears the
        // flag.
        if(lowerCraneAtRight)
        {
            kran.transform.position += new Vector3(0, 1, 0) * dropKranSpeed * Time.deltaTime * kranDirection;
            krandropCounter += dropKranSpeed * Time.deltaTime;
        }

        if(openArmsAtRight)
        {
            kranArm1.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
            kranArm2.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
            armAngleCounter += openArmSpeed * Time.deltaTime;
            // Reopens the arms by the grip angle, so they are fully open, and then switches to
            // closing them back to rest.
            if (armAngleCounter > angleToCloseTo)
            {
                kranArm1.transform.Rotate(new Vector3(0, 0, -1) * (angleToCloseTo - armAngleCounter));
                kranArm2.transform.Rotate(new Vector3(0, 0, -1) * (angleToCloseTo - armAngleCounter));
                openArmsAtRight = false;
                resetArmsAtRight = true;
                // The same counter is reused by resetArmsAtRight with the direction flipped to
                // close.
                armsDirection = -1* armsDirection;
                armAngleCounter = 0;


                //Set the new Kloss:
                klossPositionOnFlusher[klossCounter] = currentPositionForRockAtRight;
                // Records which stone index went to which slot; the fourth record triggers the
                // check.
                klossOrderOnFlusher[klossCounter] = klossType;

                if(klossCounter == 3)
                {
                    checkIfCorrectIsPlacedOnFlusher();
                }
            }
        }

        if (resetArmsAtRight)
        {
            kranArm1.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
            kranArm2.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
            armAngleCounter += openArmSpeed * Time.deltaTime;
            // Closing 50 degrees from fully open brings the arms back to their rest angle.
            if (armAngleCounter > 50)
            {
                kranArm1.transform.Rotate(new Vector3(0, 0, 1) * (50 - armAngleCounter));
                kranArm2.transform.Rotate(new Vector3(0, 0, 1) * (50 - armAngleCounter));
                resetArmsAtRight = false;
            }
        }

        if(liftCraneBackAgainAtRight)
        {
            // Local target, so kran rises back to its rest height wherever the base now stands.
            kran.transform.localPosition = Vector3.MoveTowards(kran.transform.localPosition, kranStartPosition, dropKranSpeed * Time.deltaTime);
            if(kran.transform.localPosition == kranStartPosition)
            {
                // Set here and again below; the base move it guards is started on the next block.
                whenResetAtRightMoveBack = true;
                moveKranBackToCenterAtRight = true;
                liftCraneBackAgainAtRight = false;
            }
        }

        if(moveKranBackToCenterAtRight)
        {
            // Undoes the sideways steps: at slot 3 the base moves 2 times 0.51 units toward minus
            // X, and at slot 7 it moves 1.02 units toward plus X, back over slot 5.
            goalKranAtRight = kranFaste.transform.position - new Vector3(0.51f, 0, 0) * (5 - currentPositionForRockAtRight);
            whenResetAtRightMoveBack = true;
            moveKranAtRight = true;
            moveKranBackToCenterAtRight = false;
        }

        if(moveKranBackToLeft)
        {
            kranFaste.transform.position = Vector3.MoveTowards(kranFaste.transform.position, goalAtLeft, 15 * Time.deltaTime);
            if(kranFaste.transform.position == goalAtLeft)
            {
                moveKranBackToLeft = false;
                carryingStone = false;
                pickUpWithKran = false;
                // Until all four stones are used, arriving back starts the next pickup.
                if (klossCounter < 4)
                {
                    pressedAButton(5);
                }
            }
        }
        //Treadmill
        if(moveTheRullband)
        {
            // Each step moves the treadmill 5 units along X, which shifts every stone by one spawn
            // point.
            rullband.transform.position = Vector3.MoveTowards(rullband.transform.position, rullbandsGoal, (rullbandSpeed* 1.5f) * Time.deltaTime);
            if(rullband.transform.position == rullbandsGoal)
            {
                moveTheRullband = false;
                rullbandSoundObject.GetComponent<PlayThisSound>().stopPlayingThisSound();
                // The next stone becomes the pickup target; past the fourth the counter reaches 4
                // and no stone is taken.
                klossCounter += 1;
                if(klossCounter < 4)
                {
                    stoneOnTreadMillForPickup = klossarOnTreadMill[klossCounter];
                    klossType = klossarOnTreadMill[klossCounter].GetComponent<KlossCollisionScript>().klossTypeID;
                }
            }
        }
        
    }

    public void flushit()
    {
        // Starts the swing, releases the placed stones, removes the others, and schedules resetIt
        // 0.2 seconds later.
        flusher.GetComponent<PlayThisSound>().playThisSound();
        flushBool = true;
        flushCounter = 0;
        flushDirection = 1;

        PlayerPrefs.SetInt("FarFromWall", 0);

        textObject.SetActive(false);

        Debug.Log(kranAtRightCenter + "kranatrutight");
        Debug.Log(klossarOnFlusher + " klossarontreadmil");
        for(int i = 0; i <4;i++)
        {
            // Stones already released onto the flusher lose their collider and constraints so
            // physics carries them off.
            if(i < klossarOnFlusher)
            {
                klossarOnTreadMill[i].GetComponent<KlossCollisionScript>().destroyObject();
                klossarOnTreadMill[i].GetComponent<Collider>().enabled = false;
                klossarOnTreadMill[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                klossarOnTreadMill[i].GetComponent<Rigidbody>().isKinematic = false;
                
            }
            else if(i == klossarOnFlusher)
            {

                // The next stone is freed the same way only if it is hanging over the flusher;
                // otherwise it is removed through destroyIn2 like the rest.
                if (stoneOnTreadMillForPickup && kranAtRightCenter)
                {
                    klossarOnTreadMill[i].GetComponent<KlossCollisionScript>().destroyObject();
                    stoneOnTreadMillForPickup.GetComponent<Collider>().enabled = false;
                    stoneOnTreadMillForPickup.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    stoneOnTreadMillForPickup.GetComponent<Rigidbody>().isKinematic = false;
                    stoneOnTreadMillForPickup.transform.SetParent(transform);
                }
                else
                {
                    klossarOnTreadMill[i].GetComponent<KlossCollisionScript>().destroyIn2();
                }

            }
            else
            {
                klossarOnTreadMill[i].GetComponent<KlossCollisionScript>().destroyIn2();
            }
            
        }

        Invoke("resetIt", 0.2f);
    }

    /// <summary>
    /// Freezes all four spawned stones in place when the puzzle is solved.
    /// </summary>
    public void freezeAll()
    {
        foreach(GameObject i in klossarOnTreadMill)
        {
            i.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
    }




    /// <summary>
    /// Walks stone indices 0 to 3 and stops at the first mismatch; only a pass through index 3
    /// marks the puzzle solved.
    /// </summary>
    public void checkIfCorrectIsPlacedOnFlusher()
    {
        for (int i = 0; i < 4; i++)
        {
            // Index i must hold type 4 minus i at slot 4 minus i, so a solved board has types 4,
            // 3, 2, 1 at slots 4, 3, 2, 1.
            if (klossOrderOnFlusher[i] == 4 - i && klossPositionOnFlusher[i] == 4 - i)
            {
                Debug.Log(i + " is correct");
                if (i == 3)
                {
                    PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
                    freezeAll();
                    if (!moverForTrappa.activeSelf)
                    {
                        moverForTrappa.SetActive(true);
                    }
                    textKuggar.SetActive(false);
                    gameOver = true;
                }
            }
            else
            {
                textObject.SetActive(true);
                // With types 4, 3, 2, 1 but a wrong slot, for example slots 4, 3, 2, 2,
                // FarFromWall is also set to 1.
                if(klossOrderOnFlusher[0] == 4 && klossOrderOnFlusher[1] == 3
                    && klossOrderOnFlusher[2] ==2 && klossOrderOnFlusher[3] == 1)
                {
                    PlayerPrefs.SetInt("FarFromWall",1);
                }
                break;

            }
        }
    }

    /// <summary>
    /// Button ids: 1 flushes, 2 and 3 move the base one slot, 4 drops the stone, and 5 runs the
    /// treadmill or starts a pickup; StoneJustHitSomething and the return trip also call id 5.
    /// </summary>
    public void pressedAButton(int id_)
    {
        //Check If it's done
        if (!gameOver)
        {
            //id = 1 : Flush
            if (id_ == 1)
            {
                // A flush is refused while a stone is being lowered or released over the flusher.
                if (!lowerCraneAtRight && !openArmsAtRight && !resetArmsAtRight)
                {
                    if (!flushBool)
                    {
                        flushit();
                        PlayerPrefs.SetInt("StoneOnFlap", 0);
                    }
                }
            }
            //id = 2 : Move Left
            else if (id_ == 2)
            {
                if (!moveKranAtRight&& kranAtRightCenter)
                {
                    int minimumPositionBeforeWall = 0;
                    // The lower slot limit equals the stone type, so a type 3 stone cannot go left
                    // of slot 3.
                    if(klossType == 1)
                    {
                        minimumPositionBeforeWall = 1;
                    }
                    else if(klossType == 2)
                    {
                        minimumPositionBeforeWall = 2;
                    }
                    else if (klossType == 3)
                    {
                        minimumPositionBeforeWall = 3;
                    }
                    else if (klossType == 4)
                    {
                        minimumPositionBeforeWall = 4;
                    }

                    if(currentPositionForRockAtRight > minimumPositionBeforeWall)
                    {
                        // Moving left adds 0.51 units along X and lowers the slot number.
                        goalKranAtRight = kranFaste.transform.position + new Vector3(0.51f, 0, 0);
                        moveKranAtRight = true;
                        currentPositionForRockAtRight -= 1;
                    }
                }
                
            }
            //id = 3 : Move Right
            else if (id_ == 3)
            {
                if (!moveKranAtRight && kranAtRightCenter)
                {
                    int maximumPositionBeforeWall = 0;
                    if (klossType == 1)
                    {
                        maximumPositionBeforeWall = 9;
                    }
                    else if (klossType == 2)
                    {
                        maximumPositionBeforeWall = 8;
                    }
                    else if (klossType == 3)
                    {
                        maximumPositionBeforeWall = 7;
                    }
                    else if (klossType == 4)
                    {
                        maximumPositionBeforeWall = 6;
                    }

                    if (currentPositionForRockAtRight < maximumPositionBeforeWall)
                    {
                        // Moving right subtracts 0.51 units and raises the slot number, up to 10
                        // minus the stone type, so a type 4 stone ranges over slots 4 to 6.
                        goalKranAtRight = kranFaste.transform.position - new Vector3(0.51f, 0, 0);
                        moveKranAtRight = true;
                        currentPositionForRockAtRight += 1;
                    }
                }
            }
            //id = 4 : Drop Crane
            else if (id_ == 4)
            {
                if (kranAtRightCenter)
                {
                    // kran is lowered every frame until the falling stone reports a hit through
                    // StoneJustHitSomething.
                    lowerCraneAtRight = true;
                    kranDirection = -1;
                    krandropCounter = 0;
                    PlayerPrefs.SetInt("StoneOnFlap", 1);
                }
            }
            //id = 5 : Pick Up Kloss or Release Kloss
            else if (id_ == 5)
            {
                // All stones used: flush, and the branches below can still run in the same call.
                if (klossCounter >= 4)
                {
                    flushit();
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MonologScript>().incomingText(12,8);
                    PlayerPrefs.SetInt("StoneOnFlap", 0);
                }
                //The Treadmill is off and there is no stone at the pickup position
                if (rullbandIsActivated && (!moveTheRullband && stoneOnTreadMillForPickup == null && rundaKlar))
                {
                    // Advances the treadmill when no stone waits at the pickup point and the
                    // previous round has ended.
                    rullbandsGoal = rullband.transform.position + new Vector3(5, 0, 0);
                    rullbandSoundObject.GetComponent<PlayThisSound>().playThisSound();
                    moveTheRullband = true;

                    //If klossCounter == -1 no object exists
                    if(klossCounter == -1)
                    {
                        // On the very first press the crane starts down while the treadmill is
                        // still bringing stone 0.
                        lowerKranAndTryToPickUp();
                        rundaKlar = false;
                    }

                   
                }
                //Not carrying a stone in any way
                else if (!pickUpWithKran && !carryingStone)
                {
                    // Otherwise, with a stone waiting and the crane idle, a new pickup starts.
                    lowerKranAndTryToPickUp();
                    rundaKlar = false;
                }

                
                
            }
        }
    }

    /// <summary>
    /// Ends a drop: kran stops, rises and opens its arms, the stone is handed to this object, and
    /// the treadmill is asked for the next stone.
    /// </summary>
    public void StoneJustHitSomething()
    {
        lowerCraneAtRight = false;
        liftCraneBackAgainAtRight = true;
        openArmsAtRight = true;

        // Parented away from kran so the stone stays where it landed when kran rises.
        stoneOnTreadMillForPickup.transform.SetParent(transform);
        stoneOnTreadMillForPickup.GetComponent<PlayThisSound>().playThisSound();

        //The first kloss shall be static, not the other ones
        if(klossCounter == 0)
        {
            // The first stone placed is frozen in place; every later one falls under physics.
            stoneOnTreadMillForPickup.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            stoneOnTreadMillForPickup.GetComponent<Rigidbody>().isKinematic = true;
        }
        else
        {
            stoneOnTreadMillForPickup.GetComponent<Rigidbody>().isKinematic = false;
        }
        
        // Cleared so the pressedAButton(5) call below sees no stone waiting and advances the
        // treadmill.
        stoneOnTreadMillForPickup = null;

        armAngleCounter = 0;
        armsDirection = -1;
        kranLiftCounterAtRight = 0;
        kranDirection = 1;
        Debug.Log("Stop the crane at right");

        klossarOnFlusher += 1;
        // The hint shows after the first, second and third stone, and hides after the fourth.
        if (klossarOnFlusher > 0 && klossarOnFlusher < 4)
        {
            higher_TextObject.SetActive(true);
        }
        else
        {
            higher_TextObject.SetActive(false);
        }
        rundaKlar = true;
        pressedAButton(5);
        // Cleared last, so the move and drop buttons stop working until the base reaches the
        // flusher again.
        kranAtRightCenter = false;
    }

    /// <summary>
    /// Starts the pickup chain in Update: kran drops and the arms open at the same time.
    /// </summary>
    public void lowerKranAndTryToPickUp()
    {
        pickUpWithKran = true;
        openArms = true;
        armsDirection = -1;
        kranDirection = -1;
        armAngleCounter = 0;
        krandropCounter = 0;
        dropKran = true;
    }
}

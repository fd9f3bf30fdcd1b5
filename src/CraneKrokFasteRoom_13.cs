/*
 * Moves a crane carriage (this transform) and its hanging hook (kran) between marker objects, and
 * swings two arms to grip or release a block, using boolean phase flags checked in Update. Each
 * phase ends by calling a small starter method that raises the next flag, so the phases run as a
 * chain. pickUpStone picks one of two chains. With no block on the belt, the carriage goes back,
 * lowers the hook, grips a newly spawned block sized by setSize, returns to the front and leaves
 * the block on the belt. With a block already there, the hook lifts it, carries it far back, drops
 * it, and then starts the first chain. The arm phases share armsDirection and armAngleCounter,
 * which each starter resets.
 */
using UnityEngine;

public class CraneKrokFasteRoom_13 : MonoBehaviour
{
    public GameObject bakPosition;
    public GameObject lowerBackPosition;
    public GameObject kran;
    public GameObject arm1;
    public GameObject arm2;

    public GameObject kranDropRullbandPosition;
    public GameObject stone;


    public GameObject kranFarBackPosition;

    /// <summary>
    /// Hook height captured just before lowering at the back, so raiseUpKranAtBak returns the hook
    /// to that same height.
    /// </summary>
    Vector3 kranBakPosition;

    Vector3 kranfasteStartposition;
    Vector3 kranStartPosition;

    bool moveToBakUp;
    bool lowerBak;
    bool openTheArms;
    bool closeToCarryingPosition;
    bool raiseUpKranAtBak;
    bool moveToFront;
    bool lowerAndDropOnRullband;
    bool goToStartAndClose;
    /// <summary>
    /// Each flag below marks one active phase of the chains described above.
    /// </summary>
    bool openToCarryingposition;

    bool lowerOnRullbandForPickup;
    bool raiseFromRullbandWithStone;
    bool moveToFarBack;
    public float kranfasteSpeed;
    public float kranSpeed;
    public float openArmSpeed;

    /// <summary>
    /// +1 or -1, giving the swing direction of the current arm phase.
    /// </summary>
    float armsDirection;

    /// <summary>
    /// Degrees swung so far in the current arm phase, compared against 50, 21 or 29.
    /// </summary>
    float armAngleCounter;

    bool busy;

    /// <summary>
    /// True while a block left by this crane sits on the belt. It decides which chain pickUpStone
    /// runs.
    /// </summary>
    bool stoneOnRullband;

    /// <summary>
    /// Block prefabs indexed by size minus one, so sizes 1 to 4 use entries 0 to 3.
    /// </summary>
    public GameObject[] klossar;

    public int id_;
    public GameObject controllerparent;

    int sizeOfKloss;
    void Start()
    {
        // Start positions are recorded once here. The returning phases move back to these values.
        kranfasteStartposition = this.transform.position;
        kranStartPosition = kran.transform.position;
    }


    public void setSize( int size_)
    {
        sizeOfKloss = size_;

    }
    // Update is called once per frame
    void Update()
    {
        if (moveToBakUp)
        {
            // MoveTowards never overshoots, so the carriage lands exactly on the marker and the
            // equality test can end the phase.
            transform.position = Vector3.MoveTowards(transform.position,bakPosition.transform.position,kranfasteSpeed*Time.deltaTime);

            if (transform.position == bakPosition.transform.position)
            {
                moveToBakUp = false;
                lowerArmToPickUp();
            }
        }

        if (lowerBak)
        {
            kran.transform.position = Vector3.MoveTowards(kran.transform.position, lowerBackPosition.transform.position, kranSpeed * Time.deltaTime);

            if (kran.transform.position == lowerBackPosition.transform.position)
            {
                lowerBak = false;
                closeArmsToCarryingPosition();
            }
        }

        if (openTheArms)
        {
            arm1.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime*armsDirection);
            arm2.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
            armAngleCounter = armAngleCounter + (openArmSpeed * Time.deltaTime);

            // Opens the arms 50 degrees in the negative direction, then undoes the overshoot. For
            // example, a counter of 52 gives a correction of +2.
            if (armAngleCounter > 50)
            {


                arm1.transform.Rotate(new Vector3(0, 0, -1) * (50-armAngleCounter));
                arm2.transform.Rotate(new Vector3(0, 0, -1) * (50 - armAngleCounter));

                openTheArms = false;
            }



        }


        if (closeToCarryingPosition)
        {
            arm1.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
            arm2.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
            armAngleCounter = armAngleCounter + (openArmSpeed * Time.deltaTime);

            // Closes the arms 21 degrees toward carrying width. With the 29-degree close at the
            // front, the arms return to their start angle (-50 + 21 + 29 = 0).
            if (armAngleCounter > 21)
            {
                

                arm1.transform.Rotate(new Vector3(0, 0, 1) * (21-armAngleCounter));
                arm2.transform.Rotate(new Vector3(0, 0, 1) * (21 - armAngleCounter));

                closeToCarryingPosition = false;

                // The block is spawned only when the carriage is at bakPosition. setSize must have
                // been called, since the prefab index is sizeOfKloss - 1.
                if (transform.position == bakPosition.transform.position)
                {
                    raiseKranBak();
                    // The block is placed 1.4 units below the hook and parented to it, so it moves
                    // with the hook.
                    stone = Instantiate(klossar[sizeOfKloss-1], kran.transform.position + new Vector3(0,-1.4f,0), Quaternion.identity);
                    stone.transform.eulerAngles = new Vector3(90, 0, 90);
                    stone.transform.SetParent(kran.transform);
                }
            }
        }


        if (raiseUpKranAtBak)
        {
            kran.transform.position = Vector3.MoveTowards(kran.transform.position, kranBakPosition, kranSpeed * Time.deltaTime);

            if (kran.transform.position == kranBakPosition)
            {
                raiseUpKranAtBak = false;
                moveBackToFront();
            }
        }

        if (moveToFront)
        {
            transform.position = Vector3.MoveTowards(transform.position, kranfasteStartposition, kranfasteSpeed * Time.deltaTime);

            if (transform.position == kranfasteStartposition)
            {
                moveToFront = false;
                lowerAndDropStone();
            }
        }


        if (lowerAndDropOnRullband)
        {
            kran.transform.position = Vector3.MoveTowards(kran.transform.position, kranDropRullbandPosition.transform.position, kranSpeed * Time.deltaTime);

            if (kran.transform.position == kranDropRullbandPosition.transform.position)
            {
                lowerAndDropOnRullband = false;
                goBackToStart();
                stoneOnRullband = true;
                // Reparenting to the carriage's parent leaves the block on the belt while the hook
                // rises.
                stone.transform.SetParent(this.transform.parent);
            }
        }


        if (goToStartAndClose)
        {
            kran.transform.position = Vector3.MoveTowards(kran.transform.position, kranStartPosition, kranSpeed * Time.deltaTime);

            // The arms swing shut only after the hook is back at its start height.
            if (kran.transform.position == kranStartPosition)
            {
                arm1.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
                arm2.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
                armAngleCounter = armAngleCounter + (openArmSpeed * Time.deltaTime);

                if (armAngleCounter > 29)
                {


                    arm1.transform.Rotate(new Vector3(0, 0, 1) * (29- armAngleCounter));
                    arm2.transform.Rotate(new Vector3(0, 0, 1) * (29 - armAngleCounter));

                    goToStartAndClose = false;
                    // Only the hook whose id_ is 1 reports back to the controller.
                    if (id_ == 1)
                    {
                        controllerparent.GetComponent<CraneControllerParent_Room13>().kranarIsReady();
                    }

                }
            }
        }

        if (openToCarryingposition)
        {
            arm1.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
            arm2.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
            armAngleCounter = armAngleCounter + (openArmSpeed * Time.deltaTime);

            // Opens the arms 29 degrees, back to carrying width, before lowering to grab the block
            // left on the belt.
            if (armAngleCounter > 29)
            {


                arm1.transform.Rotate(new Vector3(0, 0, -1) * (29-armAngleCounter));
                arm2.transform.Rotate(new Vector3(0, 0, -1) * (29 - armAngleCounter));

                openToCarryingposition = false;

                pickUpOnRullbandMethod();



            }
        }


        if (lowerOnRullbandForPickup)
        {
            kran.transform.position = Vector3.MoveTowards(kran.transform.position, kranDropRullbandPosition.transform.position, kranSpeed * Time.deltaTime);

            if (kran.transform.position == kranDropRullbandPosition.transform.position)
            {
                lowerOnRullbandForPickup = false;
                raiseFromRullbandWithStoneMethod();
                // Reuses the block reference kept from the drop-off and reattaches it to the hook.
                stone.transform.SetParent(kran.transform);
            }
        }


        if (raiseFromRullbandWithStone)
        {
            kran.transform.position = Vector3.MoveTowards(kran.transform.position, kranStartPosition, kranSpeed * Time.deltaTime);

            if (kran.transform.position == kranStartPosition)
            {
                raiseFromRullbandWithStone = false;
                moveToFarbackMethod();
            }
        }


        if (moveToFarBack)
        {
            transform.position = Vector3.MoveTowards(transform.position, kranFarBackPosition.transform.position, kranfasteSpeed * Time.deltaTime);

            if (transform.position == kranFarBackPosition.transform.position)
            {
                stoneOnRullband = false;
                arm1.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
                arm2.transform.Rotate(new Vector3(0, 0, 1) * openArmSpeed * Time.deltaTime * armsDirection);
                armAngleCounter = armAngleCounter + (openArmSpeed * Time.deltaTime);
                // Runs every frame of this swing but acts only while stone is non-null, so the
                // block is released once.
                dropAndKillStone();
                if (armAngleCounter > 29)
                {
                    arm1.transform.Rotate(new Vector3(0, 0, 1) * (29 - armAngleCounter));
                    arm2.transform.Rotate(new Vector3(0, 0, 1) * (29 - armAngleCounter));
                    moveToFarBack = false;
                    openArms();
                    // After the arms open 50 degrees, the carriage heads back to fetch a new
                    // block, so the drop-off chain follows automatically.
                    moveToBakUp = true;



                }
            }
        }
    }


    public void dropAndKillStone()
    {
        if (stone != null)
        {
            // Turning off isKinematic lets the block fall under physics. DestroyIn removes it
            // about 2 seconds later.
            stone.GetComponent<Rigidbody>().isKinematic = false;
            stone.GetComponent<DestroyIn>().destroyThis();
            stone.transform.SetParent(this.transform.parent);
            stone = null;
        }
    }



    public void moveToFarbackMethod()
    {
        moveToFarBack = true;
        armsDirection = 1;
        armAngleCounter = 0;
    }

    public void raiseFromRullbandWithStoneMethod()
    {
        raiseFromRullbandWithStone = true;
    }

    public void pickUpOnRullbandMethod()
    {
        lowerOnRullbandForPickup = true;
    }
    public void goBackToStart() {

        goToStartAndClose = true;
        armsDirection = 1;
        armAngleCounter = 0;
    }

    public void lowerAndDropStone()
    {
        lowerAndDropOnRullband = true;
    }

    public void moveBackToFront()
    {
        moveToFront = true;
    }

    public void raiseKranBak()
    {
        raiseUpKranAtBak = true;
    }
    public void closeArmsToCarryingPosition()
    {
        closeToCarryingPosition = true;
        armsDirection = 1;
        armAngleCounter = 0;
    }

    public void openArms()
    {
        openTheArms = true;
        armsDirection = -1;
        armAngleCounter = 0;
    }


    public void lowerArmToPickUp()
    {
        lowerBak = true;
        // Saves the hook height before it is lowered, for the later raise.
        kranBakPosition = kran.transform.position;
    }

    public void openToCarryingPositionMethod()
    {
        openToCarryingposition = true;
        armAngleCounter = 0;
        armsDirection = -1;
    }

    public void pickUpStone()
    {
        // This branch picks a new block from the back. The else branch first clears the block left
        // on the belt.
        if (!stoneOnRullband)
        {
            openArms();
            moveToBakUp = true;
        }
        else
        {
            openToCarryingPositionMethod();
        }

    }
}

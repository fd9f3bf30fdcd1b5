/*
 * Runs a staged machine puzzle. Buttons 1 and 2 slide koppling between its start position and
 * kopplingInPosition. Button 3 starts kopter spinning only once kuggarRedo and kopplingRedo are
 * both true. Before the lock is placed, any turn of kuggeObject reported to howMuchDidItRotate is
 * undone; after it is placed, four full turns set kuggarRedo. While spinning, kopterSpeed rises by
 * 2 each frame and, past a threshold, starts particles and a timed sequence that shows
 * pandorasBox, saves the puzzle as done and then slows the machine until the speed goes negative.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using TMPro;


public class SpinningJennyParent : MonoBehaviour {
    public GameObject kopter;
    public GameObject kopplingBase;
    public GameObject rod1,rod2,rod3;
    public GameObject particle1, particle2, particle3, tableParticle1, tableParticle2, pandorasBox;

    /// <summary>
    /// kopterSpeed is degrees per second for kopter and kopplingBase. oldSpeed holds a tenth of the
    /// speed from the previous frame and drives both the rods and the phase checks.
    /// </summary>
    float kopterSpeed, incr, oldSpeed, angleCount, rodSpeed, timer;

    Boolean stop, summon, slowDown, moveKoppling, kuggarRedo, lockSparr;

    public Boolean kopplingRedo;

    public GameObject koppling;
    public GameObject kopplingInPosition;
    Vector3 startPositionForKoppling, goalPositionForKoppling, startRotationForSparr;

    Boolean lockPlaced, openSparr, rotateBack, placedBox;

    float angleCounterForBackRotation;
    float howMuchToRotateBack, rotatingSpeed, startingAngleKugge;


    public GameObject kuggeObject, sparr, sparrlocked;

    public Vector3 moveToThis, rotateToThis;

    bool moveCamera, gameOver;

    public int myPuzzleID;

    public GameObject controller;

    /// <summary>
    /// The Time.time at which the spin sound last played.
    /// </summary>
    float timerSound;
    float dt; //time between sound intervals

    // Use this for initialization
    void Start () {
        kopterSpeed = 0;
        incr = 2;
        rodSpeed = 0.8f;
        startPositionForKoppling = koppling.transform.position;
        goalPositionForKoppling = kopplingInPosition.transform.position;
        startingAngleKugge = kuggeObject.transform.eulerAngles.z;
        // stop starts true, so nothing spins until button 3 is pressed.
        stop = true;

        // If puzzle 504 is done, the lock counts as already placed, and sparr's current rotation
        // is kept as its open rotation.
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_504") == 1)
        {
            lockPlaced = true;
            startRotationForSparr = sparr.transform.eulerAngles;
        }
        if(kopplingRedo)
            kuggeObject.transform.tag = "Dummy";

        // A finished puzzle blocks the buttons through gameOver. pandorasBox is shown again only
        // while Collected_ID_23 is 0.
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            if (PlayerPrefs.GetInt("Collected_ID_23") == 0)
            {
                pandorasBox.SetActive(true);
                placedBox = true;
                gameOver = true;
            }
            else
            {
                gameOver = true;
            }
        }
        dt = 2;
    }

    public void kopplinPlace()
    {
        kuggeObject.transform.tag = "Dummy";
        kopplingRedo = true;
    }
    public void kopplingOutOfPlace()
    {
        kuggeObject.transform.tag = "Rotatable";
        kopplingRedo = false;
    }

    public void openLock(bool cond)
    {
        // Without the lock in place the call is ignored, and sparr stays where it is.
        if (lockPlaced)
        {
            if (cond)
                openSparr = true;
            else
                openSparr = false;
        }
        
    }

    public void lockInPlace()
    {
        lockPlaced = true;
        startRotationForSparr = sparr.transform.eulerAngles;
    }

    public void howMuchDidItRotate(float angle_)
    {
        if (lockPlaced)
        {
            // angle_ is in degrees, so the threshold is 1440, four full turns. For example, 1000
            // gives 2.78 and the other message.
            if (angle_ / 360 >= 4)
            {
                Debug.Log("That's enough");
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent< MonologScript>().incomingText(5,7);
                kuggarRedo = true;
            }
            else
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MonologScript>().incomingText(5, 6);
        }
        else
        {
            // Without the lock, the turn is undone. kuggeObject is tagged Dummy while it turns
            // back, and Update restores Rotatable when the turn finishes.
            rotateBack = true;
            howMuchToRotateBack = angle_;
            kuggeObject.transform.tag = "Dummy";
            if (howMuchToRotateBack > 2000)
            {
                howMuchToRotateBack = 2000;
            }
            angleCounterForBackRotation = 0;
            // The speed equals the distance, so the turn back takes about one second: 720 degrees
            // at 720 per second. The 2000 cap also caps the speed.
            rotatingSpeed = howMuchToRotateBack / 1f;

            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MonologScript>().incomingText(5, 8);
            // With no reported turn, it falls back to the z angle minus 90, at 90 degrees per
            // second. A z of 150 gives 60 degrees in about 0.67 s. Below 90 there is nothing to
            // undo, and the gear is released at once.
            if (howMuchToRotateBack == 0)
            {
                howMuchToRotateBack = kuggeObject.transform.eulerAngles.z - 90;
                rotatingSpeed = 90;
                if (howMuchToRotateBack < 0)
                {
                    rotateBack = false;
                    kuggeObject.transform.tag = "Rotatable";
                    kuggeObject.GetComponent<IcanRotate>().resetAngleCounter();
                }
            }
        }
       
    }

    public void checkKuggePositionForLock()
    {
        if (lockPlaced)
        {
            float angle = kuggeObject.transform.eulerAngles.z;
            // Rounds to the nearest multiple of 30: 47 becomes 60 and 44 becomes 30.
            float snappedAngle = Mathf.Round(angle / 30) * 30;

            kuggeObject.transform.eulerAngles = new Vector3(kuggeObject.transform.eulerAngles.x, kuggeObject.transform.eulerAngles.y, snappedAngle);


            // Starts easing sparr toward sparrlocked in Update.
            lockSparr = true;
        }
    }

    // Update is called once per frame
    void Update () {
        if (!stop)
        {
            kopter.transform.Rotate(new Vector3(0, 0, kopterSpeed) * Time.deltaTime);
            kopplingBase.transform.Rotate(new Vector3(0, 0, kopterSpeed) * Time.deltaTime);
            // The sound interval shrinks as speed rises: a speed of 100 gives 2 s and 1000 gives
            // 0.2 s. At speed 0 the float division gives infinity, so no sound plays.
            dt = 2*100/(kopterSpeed);

            if(Time.time > timerSound + dt)
            {
                kopter.GetComponent<PlayThisSound>().playThisSoundOverRide();
                timerSound = Time.time;
            }


            // Rods turn per frame, not per second, by rodSpeed times the change in speed/10 since
            // the last frame. While ramping up that is 0.8 × 0.2 = 0.16 degrees. rod2 turns the
            // other way, and all three reverse while slowing.
            rod1.transform.Rotate(new Vector3(rodSpeed * ( kopterSpeed / 10 - oldSpeed), 0, 0));
            rod2.transform.Rotate(new Vector3(rodSpeed * -(kopterSpeed / 10 - oldSpeed), 0, 0));
            rod3.transform.Rotate(new Vector3(rodSpeed * (kopterSpeed / 10 - oldSpeed), 0, 0));


            // Holds at the top. Once oldSpeed reaches 108, about 1080 degrees per second, incr and
            // rodSpeed go to 0, so the speed stays fixed and the rods stop.
            if (oldSpeed >= 108f && !slowDown)
            {
                incr = 0;
                oldSpeed = kopterSpeed / 10;
                rodSpeed = 0;

            }
            else if (oldSpeed < 108f && !slowDown)
            {
                oldSpeed = kopterSpeed / 10;
                kopterSpeed = kopterSpeed + incr;

                // The first crossing of 60 (600 degrees per second) starts the summon timeline. An
                // active particle1 keeps this from repeating.
                if (oldSpeed > 60 && !particle1.activeSelf)
                {
                    particle1.SetActive(true);
                    particle2.SetActive(true);
                    particle3.SetActive(true);
                    GetComponent<PlayThisSound>().playThisSound();
                    summon = true;
                    timer = Time.time;

                }
            }
            else if (slowDown)
            {
                // Slowing mirrors the ramp-up at -2 per frame, and rodSpeed is restored so the
                // rods turn back.
                incr = -2;
                oldSpeed = kopterSpeed / 10;
                kopterSpeed = kopterSpeed + incr;

                rodSpeed = 0.8f;

                if (oldSpeed < 60)
                {
                    particle1.SetActive(false);
                    particle2.SetActive(false);
                    particle3.SetActive(false);
                }
            }

            if (kopterSpeed < 0)
            {
                // A negative speed ends the spin. gameOver, set at the 15 s mark, keeps button 3
                // from starting it again.
                stop = true;

            }

            // Seconds after the particles start: at 5 the first table particle, at 7 the camera
            // move and moverController call, at 13 the second table particle, at 15 pandorasBox,
            // the done flag and the slow-down. Flags and active checks keep each step from running
            // twice.
            if (summon)
            {
                if (Time.time > timer + 5 && !tableParticle1.activeSelf)
                {
                    tableParticle1.SetActive(true);
                }
                if (Time.time > timer + 7 && !moveCamera)
                {
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(moveToThis, rotateToThis);
                    GameObject.FindGameObjectWithTag("MoverController").GetComponent<moverController>().justClickedThis(5, 11);
                    moveCamera = true;
                }
                if (Time.time > timer + 13 && !tableParticle2.activeSelf)
                {
                    tableParticle2.SetActive(true);
                }
                if(Time.time > timer + 15)
                {
                    if (!placedBox)
                    {
                        placedBox = true;
                        pandorasBox.SetActive(true);
                        gameOver = true;
                        PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 1);
                    }
                    tableParticle1.SetActive(false);
                    slowDown = true;
                }
            }
        }

        if(moveKoppling)
        {
            // koppling slides at 1 unit per second until it matches the goal exactly. Buttons 1
            // and 2 can change the goal mid-move.
            koppling.transform.position = Vector3.MoveTowards(koppling.transform.position, goalPositionForKoppling, 1 * Time.deltaTime);
            if (koppling.transform.position == goalPositionForKoppling)
                moveKoppling = false;
        }

        if(lockSparr)
        {
            // MoveTowards on Euler angles does not wrap. Ending compares the rotations, as the
            // angles Unity reads back may be wrapped or slightly off.
            sparr.transform.eulerAngles = Vector3.MoveTowards(sparr.transform.eulerAngles, sparrlocked.transform.eulerAngles, 30 * Time.deltaTime);
            if (Quaternion.Angle(sparr.transform.rotation, sparrlocked.transform.rotation) < 0.01f)
                lockSparr = false;
        }

        if(openSparr)
        {
            // Eases sparr back to the rotation recorded when the lock was placed, with the same
            // rotation-based end check as lockSparr.
            sparr.transform.eulerAngles = Vector3.MoveTowards(sparr.transform.eulerAngles, startRotationForSparr, 30 * Time.deltaTime);
            if (Quaternion.Angle(sparr.transform.rotation, Quaternion.Euler(startRotationForSparr)) < 0.01f)
                openSparr = false;
        }

        if(rotateBack)
        {
            // Turns back at rotatingSpeed degrees per second and counts the turned angle. Once the
            // count passes howMuchToRotateBack, the tag is restored and resetAngleCounter is
            // called on IcanRotate.
            kuggeObject.transform.Rotate(new Vector3(0, 0, -1) * Time.deltaTime*rotatingSpeed);
            angleCounterForBackRotation += 1 * Time.deltaTime * rotatingSpeed;
            if (angleCounterForBackRotation > howMuchToRotateBack)
            {
                rotateBack = false;
                kuggeObject.transform.tag = "Rotatable";
                kuggeObject.GetComponent<IcanRotate>().resetAngleCounter();
            }
         
        }
    }

    public void pressedAButton(int ID_)
    {
        // Buttons act only before the puzzle is done and while nothing spins.
        if (!gameOver && stop)
        {
            if (ID_ == 1)
            {
                moveKoppling = true;
                goalPositionForKoppling = startPositionForKoppling;
            }

            else if (ID_ == 2)
            {
                moveKoppling = true;
                goalPositionForKoppling = kopplingInPosition.transform.position;
            }
            else if (ID_ == 3)
            {
                // Starting needs four full turns made after the lock was placed, plus kopplingRedo
                // from kopplinPlace. MoveWithMe on controller is disabled for the spin.
                if (kuggarRedo && kopplingRedo)
                {
                    stop = false;
                    controller.GetComponent<MoveWithMe>().enabled = false;
                }

            }
        }

    }
}

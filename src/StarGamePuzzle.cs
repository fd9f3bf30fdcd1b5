/*
 * Runs a star puzzle. Pins rise to set positions, and rays show once the pins are up and tavla is
 * in place; whichever of the two comes last turns them on. pressedAButton moves the pins only
 * after justActivatedTheWheel has been called. starGamebuttons tracks 24 buttons and solves the
 * puzzle when exactly seven particular ones are on. Solving saves the done flag, so a later Start
 * snaps everything to its final state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using TMPro;


public class StarGamePuzzle : MonoBehaviour {
    public GameObject pinne;
    public GameObject pinne1;
    public GameObject pinne2;
    public GameObject pinne3;

    public GameObject pinnePos;
    public GameObject pinne1Pos;
    public GameObject pinne2Pos;
    public GameObject pinne3Pos;


    public GameObject tavla, rays, shadows,stairs, stairsGoal;

    Boolean pinnarUppe, movePinnar, openStairs, tavlaInPlace, listening, wheelActive;

    public int myPuzzleID, buttonCounter;

    /// <summary>
    /// One slot per button at index id minus 1, holding 1 for on and 0 for off. Ids outside 1 to 24
    /// throw.
    /// </summary>
    public  int[] buttonChecker = new int[24];

    public GameObject audioParent;
    public GameObject moveCameraToThis;

    // Use this for initialization
    void Start () {
        pinnarUppe = false;
        listening = true;
        if(tavlaInPlace)
            shadows.SetActive(true);

        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 0);
        }

        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID) == 1)
        {
            // Delayed 0.05 s. Snaps stairs, pins, shadows and rays to their solved state without
            // animation.
            Invoke("moveEverythingInASec",0.05f);
        }

    }

    public void pressedAButton(int id_)
    {
        // The button id is ignored; any press moves the pins once the wheel is active.
        if (wheelActive)
            moveThePinnar();
    }

    public void justActivatedTheWheel()
    {
        wheelActive = true;
    }

    public void moveEverythingInASec()
    {
        stairs.transform.position = stairsGoal.transform.position;
        shadows.SetActive(true);
        rays.SetActive(true);

        pinne.transform.position = pinnePos.transform.position;
        pinne1.transform.position = pinne1Pos.transform.position;
        pinne2.transform.position = pinne2Pos.transform.position;
        pinne3.transform.position = pinne3Pos.transform.position;

        
        movePinnar = false;
    }

    public void kartaInPlace()
    {
        tavlaInPlace = true;
        shadows.SetActive(true);
        // Rays need both conditions. This branch covers tavla arriving after the pins are up.
        if (pinnarUppe)
            rays.SetActive(true);
    }

    public void moveThePinnar()
    {
        movePinnar = true;
        // Rays wait for the pins to be up; if they are not yet, their arrival lights them.
        if (tavlaInPlace && pinnarUppe)
            rays.SetActive(true);
    }


    public void starGamebuttons(int id_,Boolean active)
    {
        if (listening)
        {
            if (active)
            {
                buttonChecker[id_ - 1] = 1;
            }
            else
            {
                buttonChecker[id_ - 1] = 0;
            }

            int counter = 0;
            for (int i = 0; i < buttonChecker.Length; i++)
            {
                counter = counter + buttonChecker[i];
            }

            // A total of 7 with these seven slots set means no other button is on. The solution is
            // exactly ids 1, 5, 10, 15, 16, 23 and 24.
            if (counter == 7 && buttonChecker[0] == 1 && buttonChecker[4] == 1 && buttonChecker[9] == 1 &&
                buttonChecker[14] == 1 && buttonChecker[15] == 1 && buttonChecker[22] == 1 && buttonChecker[23] == 1)
            {
                Debug.Log("open the stairs");
                Invoke("playStairsSound", 0.4f);
                // listening goes false, so later toggles change nothing and the solve runs only
                // once.
                listening = false;
                openStairs = true;
                PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 1);
                GameObject.FindGameObjectWithTag("MoverController").GetComponent<moverController>().justClickedThis(10, 1);
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(moveCameraToThis.transform.position, moveCameraToThis.transform.eulerAngles);
            }
        }
        
    }

    public void playStairsSound()
    {
        audioParent.GetComponent<PlayThisSound>().playThisSound();
    }
    // Update is called once per frame
    void Update () {
		if(movePinnar)
        {
            pinne.transform.position = Vector3.MoveTowards(pinne.transform.position, pinnePos.transform.position, 0.15f * Time.deltaTime);
            pinne1.transform.position = Vector3.MoveTowards(pinne1.transform.position, pinne1Pos.transform.position, 0.15f * Time.deltaTime);
            pinne2.transform.position = Vector3.MoveTowards(pinne2.transform.position, pinne2Pos.transform.position, 0.15f * Time.deltaTime);
            pinne3.transform.position = Vector3.MoveTowards(pinne3.transform.position, pinne3Pos.transform.position, 0.15f * Time.deltaTime);


            // Only pinne is checked. The other three pins stop moving at the same moment, wherever
            // they have reached.
            if(pinne.transform.position == pinnePos.transform.position)
            {
                movePinnar = false;
                pinnarUppe = true;
                if(tavlaInPlace)
                    rays.SetActive(true);
            }
        }

        if(openStairs)
        {
            // The stairs move at 0.2 units per second until they match stairsGoal exactly.
            stairs.transform.position = Vector3.MoveTowards(stairs.transform.position, stairsGoal.transform.position, 0.2f * Time.deltaTime);
            if (stairs.transform.position == stairsGoal.transform.position)
                openStairs = false;
        }

	}
}

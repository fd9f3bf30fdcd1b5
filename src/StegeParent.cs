/*
 * Slides fifteen steps out one after another, in five groups of three, once startStege is set. A
 * group's first step moves alone for 0.1 units, then the second joins, then the third at 0.2. At
 * 0.3 the next group's first step takes over, while the other two keep moving until their slots
 * are reassigned, so each step travels about 0.3 units. After the last group, moverUpStairs is
 * activated and the remaining steps finish before all movement stops. If puzzle 403 is recorded as
 * done, Start instead places every step 0.3 units out at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using TMPro;


public class StegeParent : MonoBehaviour {
    public GameObject steg1, steg2, steg3, steg4, steg5, steg6, steg7, steg8, steg9, steg10, steg11, steg12, steg13, steg14, steg15, moverUpStairs;
    /// <summary>
    /// The steps now moving in the first, second and third slots of a group. stegmove1 becomes null
    /// after the last group.
    /// </summary>
    GameObject stegmove1, stegmove2, stegmove3;
    public Boolean move1, move2, move3, startStege;
    /// <summary>
    /// The distance in units each slot has travelled. Only tot1 selects the phase.
    /// </summary>
    float tot1, tot2, tot3;
    public AudioSource source;
    public AudioClip soundClipSpak;
	// Use this for initialization
	void Start () {
        stegmove1 = steg1;
        move1 = true;

        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            // A Reset value of 1 clears the done flag of puzzle 405. Start then reads the flag of
            // puzzle 403.
            PlayerPrefs.SetInt("ThisGameIsDone_ID_405", 0);
        }

        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_403") == 1)
        {
            moverUpStairs.SetActive(true);
            // Matches the 0.3 units each step travels when animated.
            moverUpStairs.transform.tag = "LevelLoader";
            steg1.transform.Translate(Vector3.right * 0.3f);
            steg2.transform.Translate(Vector3.right * 0.3f);
            steg3.transform.Translate(Vector3.right * 0.3f);
            steg4.transform.Translate(Vector3.right * 0.3f);
            steg5.transform.Translate(Vector3.right * 0.3f);
            steg6.transform.Translate(Vector3.right * 0.3f);
            steg7.transform.Translate(Vector3.right * 0.3f);
            steg8.transform.Translate(Vector3.right * 0.3f);
            steg9.transform.Translate(Vector3.right * 0.3f);
            steg10.transform.Translate(Vector3.right * 0.3f);
            steg11.transform.Translate(Vector3.right * 0.3f);
            steg12.transform.Translate(Vector3.right * 0.3f);
            steg13.transform.Translate(Vector3.right * 0.3f);
            steg14.transform.Translate(Vector3.right * 0.3f);
            steg15.transform.Translate(Vector3.right * 0.3f);

        }
	}
	
	// Update is called once per frame
	void Update () {
        if (startStege&&move1)
        {
            // After step 13 is out there is no first step left; steps 14 and 15 still finish.
            if (stegmove1 != null)
            {
                stegmove1.transform.Translate(Vector3.right * Time.deltaTime * 0.25f);

                // Sound is requested on every frame a step moves.
                stegmove1.GetComponent<PlayThisSound>().playThisSound();
            }
            // Counts even when stegmove1 is null, so the last phases still run after the final
            // group.
            tot1 += Time.deltaTime * 0.25f;
            if (move2)
            {
                stegmove2.transform.Translate(Vector3.right * Time.deltaTime * 0.25f);
                
                stegmove2.GetComponent<PlayThisSound>().playThisSound();
                tot2 += Time.deltaTime * 0.25f;

                if (tot2 > 0.3f)
                {
                    tot2 = 0;
                }
            }
            if (move3)
            {
                stegmove3.transform.Translate(Vector3.right * Time.deltaTime * 0.25f);
                
                stegmove3.GetComponent<PlayThisSound>().playThisSound();
                tot3 += Time.deltaTime * 0.25f;
                if (tot3 > 0.3f)
                {
                    tot3 = 0;

                    // When tot3 wraps while steg15 holds the third slot, moverUpStairs is
                    // activated as well.
                    if (stegmove3 == steg15)
                    {
                        moverUpStairs.SetActive(true);
                    }
                }
            }

            // The windows start the 2nd and 3rd steps of a group at 0.1 and 0.2 units of travel.
            // They are 0.1 wide, so no frame skips over one.
            if (tot1>0.1f && tot1<0.2f)
            {

                // Runs on every frame in the window. The slot keeps its old step until now, which
                // gives each second step its 0.3 of travel: steg2 starts at tot1 0.1 and is
                // replaced when steg4's group reaches 0.1.
                move2 = true;
                if (stegmove1 == steg1)
                {
                    stegmove2 = steg2;
                }
                else if (stegmove1 == steg4)
                {
                    stegmove2 = steg5;
                }
                else if (stegmove1 == steg7)
                {
                    stegmove2 = steg8;
                }
                else if (stegmove1 == steg10)
                {
                    stegmove2 = steg11;
                }
                else if (stegmove1 == steg13)
                {
                    stegmove2 = steg14;
                }
                else if (stegmove1 == null)
                {
                    // Step 14 is out in full.
                    move2 = false;
                }
            }
            else if (tot1 > 0.2f && tot1 <= 0.3f)
            {
                // Third steps start at 0.2 and are replaced at 0.2 of the next group, which is
                // again 0.3 of travel.
                move3 = true;
                if (stegmove1 == steg1)
                {
                    stegmove3 = steg3;
                }
                else if (stegmove1 == steg4)
                {
                    stegmove3 = steg6;
                }
                else if (stegmove1 == steg7)
                {
                    stegmove3 = steg9;
                }
                else if (stegmove1 == steg10)
                {
                    stegmove3 = steg12;
                }
                else if (stegmove1 == steg13)
                {
                    stegmove3 = steg15;
                }
                else if (stegmove1 == null)
                {
                    // Step 15 is out in full, and all movement ends.
                    move1 = false;
                }
            }
            else if (tot1 > 0.3f)
            {
                // Resetting tot1 starts the next group in the order steg1, steg4, steg7, steg10,
                // steg13, then null after the last group.
                tot1 = 0;
                if (stegmove1 == steg1)
                {
                    stegmove1 = steg4;
                }
                else if (stegmove1 == steg4)
                {
                    stegmove1 = steg7;
                }
                else if (stegmove1 == steg7)
                {
                    stegmove1 = steg10;

                }
                else if (stegmove1 == steg10)
                {
                    stegmove1 = steg13;

                }
                else if (stegmove1 == steg13)
                {
                    stegmove1 = null;
                    moverUpStairs.SetActive(true);
                }
            }
        }

    }
}

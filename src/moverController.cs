/*
 * Controls which camera movers (the hover points held in the movers array) are visible in a room
 * scene. At Start each mover that has a cameraMoverScript is asked to updateYourInfo. Then every
 * mover is switched off, and startCondition switches on the set that belongs to the room number in
 * myRoom and, for most rooms, to the saved PlayerPrefs integer "WhatPosition". After that,
 * justClickedThis rebuilds the visible set on every click: it again switches everything off, then
 * shows the movers reachable from the clicked one, often widened or narrowed by
 * "ThisGameIsDone_ID_" flags read from PlayerPrefs. Mover ids are indexes into movers, so the
 * inspector order of that array is the map that every hard-coded list depends on. Room 12 also
 * drives a HissRoom12 component through three small wrapper methods, two of which run after a
 * delayed Invoke.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class moverController : MonoBehaviour { 
    //Use this for controlling all the hoverpoints  

    //Save all the movers
    public GameObject Room5_room2Movers;
  
    
    //save the movers in this room
    public GameObject[] movers; 
    


    //define which room this is:
    public int myRoom;
   


    //The moverID you want start with  -- Depricated? yes but we keep it anyway, justincase
    public int myStartingMoverID;

    /// <summary>
    /// Only touched in room 12. startCondition turns its BoxCollider off and hides the object once
    /// game 1201 is marked 1. Clicking mover 4 turns the BoxCollider back on. It must be assigned,
    /// and must carry a BoxCollider, whenever myRoom is 12.
    /// </summary>
    public GameObject stoneInRoom12;

    /// <summary>
    /// Must hold a HissRoom12 component. movehiss, deactivateCanvas and lowerhiss each look it up
    /// with GetComponent on every call, so a missing component only fails at the moment of the
    /// call. For movehiss and lowerhiss that moment is 1.8 seconds after the click.
    /// </summary>
    public GameObject hissroom12;

    /// <summary>
    /// Only used in room 10. Its Collider is disabled when the scene starts at saved position 1 or
    /// 2, and nothing in this class enables it again.
    /// </summary>
    public GameObject blocker_Room_10;

    /// <summary>
    /// Cached once in Start. It is true only in room 1 while the PlayerPrefs key "TutorialDone" is
    /// not 1. Changes to that key later in the scene do not update it, so the room 1 monolog texts
    /// keep following the value read at Start.
    /// </summary>
    private bool showTutorial;



    /// <summary>
    /// Unity calls this once before the first frame. The steps run in a fixed order: refresh the
    /// movers, hide them all, then show the starting set. Swapping the last two would leave every
    /// mover hidden.
    /// </summary>
    void Start() {
        // Runs before disableAll, so each mover is still in whatever active state the scene gave
        // it when updateYourInfo is called. A null slot in movers makes this loop throw, and
        // disableAll has the same requirement.
        foreach (GameObject mover in movers) {
            // Movers without a cameraMoverScript are skipped here but still take part in
            // activation by index later.
            if (mover.GetComponent<cameraMoverScript>()) {
                mover.GetComponent<cameraMoverScript>().updateYourInfo();
            }
        }

        


        // Everything is cleared first because startCondition only ever switches movers on. Without
        // this step, any mover left active in the scene would stay visible next to the starting
        // set.
        disableAll(); //Start motto: disable all movers. No GameObject can exist, without getting out of it.
       

        // Passes the field, so the inspector value of myRoom picks the branch.
        startCondition(myRoom); //Check in which room you are

        // Evaluated after startCondition, which does not read showTutorial; only justClickedThis
        // uses it. Example: in room 1 with no "TutorialDone" key saved, GetInt returns 0, 0 is not
        // 1, and showTutorial becomes true.
        if(myRoom == 1 && PlayerPrefs.GetInt("TutorialDone") != 1) {
            showTutorial = true;
        }
    }



    /// <summary>
    /// Switches on the starting movers for a room, chosen by the room number and, in most rooms, by
    /// "WhatPosition", which each branch that needs it reads fresh. It never switches anything off,
    /// so it relies on disableAll having run first, as Start does. The parameter hides the field of
    /// the same name. A missing key reads as 0, so a fresh save gets each room's position 0 layout.
    /// A position with no matching branch, such as 5 in room 3, leaves every mover off. Every
    /// listed index must exist in movers, or the call throws and the remaining activations are
    /// skipped.
    /// </summary>
    public void startCondition(int myRoom) {


        //Room 3 (house hallway)
        if (myRoom == 3) {



            // Positions 0 and 2 share movers 0, 1, 2 and 14, and position 2 adds mover 15.
            // Position 1 shows a separate set, and positions 3 and 4 overlap in movers 11, 12 and
            // 16.
            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");

            if (myCurrentPosition == 0) { //wizardschamber room
                movers[0].SetActive(true);
                movers[2].SetActive(true);
                movers[1].SetActive(true);
                movers[14].SetActive(true);
            }

            else if (myCurrentPosition == 1) { //Mociration bedroom
                movers[1].SetActive(true);
                movers[5].SetActive(true);
                movers[6].SetActive(true);
                movers[8].SetActive(true);
                movers[10].SetActive(true);
                movers[13].SetActive(true);
            }

            else if (myCurrentPosition == 2) { //Side room 1

                movers[0].SetActive(true);
                movers[2].SetActive(true);
                movers[1].SetActive(true);
                movers[14].SetActive(true);
                movers[15].SetActive(true);
            }

            else if (myCurrentPosition == 3) { //side room 2
                // Same effect as one SetActive(true) per listed index. The order inside the list
                // does not matter.
                activateThese(new int[] { 11, 12, 13, 16 });
            }

            else if (myCurrentPosition == 4) {
                activateThese(new int[] { 1, 11, 12, 16, 17 });
            }
        }






        //Movers etc for room 1 (mociration bedroom)
        else if (myRoom == 1) {

            // Only two starting positions: 0 shows mover 0, and 1 shows mover 4. Mover 0 begins
            // the chain 0, 1, 3, 4 that justClickedThis walks in room 1.
            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");

            if (myCurrentPosition == 0) { //Nightstand position

                movers[0].SetActive(true);

            } else if (myCurrentPosition == 1) { //door position

                movers[4].SetActive(true);

            }

        }




        //room 2 & 5 (Mociration room with wooden door)
        else if (myRoom == 2) {

            // Each position shows seven of movers 0 to 7 and leaves one out: 0 for position 0, 4
            // for position 1, 1 for position 2 and 2 for position 3. A position above 3 shows
            // nothing.
            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");

            if (myCurrentPosition == 0) { //Within the game mocirationroom  position 0
                movers[1].SetActive(true);
                movers[2].SetActive(true);
                movers[3].SetActive(true);
                movers[4].SetActive(true);
                movers[5].SetActive(true);
                movers[6].SetActive(true);
                movers[7].SetActive(true);
            } else if (myCurrentPosition == 1) { //Within the game mociration room position 1
                movers[1].SetActive(true);
                movers[2].SetActive(true);
                movers[3].SetActive(true);
                movers[0].SetActive(true);
                movers[5].SetActive(true);
                movers[6].SetActive(true);
                movers[7].SetActive(true);
            } else if (myCurrentPosition == 2) { //Within the game mociration room position 2
                movers[0].SetActive(true);
                movers[2].SetActive(true);
                movers[3].SetActive(true);
                movers[4].SetActive(true);
                movers[5].SetActive(true);
                movers[6].SetActive(true);
                movers[7].SetActive(true);
            } else if (myCurrentPosition == 3) { //Within the game mociration room position 3
                movers[0].SetActive(true);
                movers[1].SetActive(true);
                movers[3].SetActive(true);
                movers[4].SetActive(true);
                movers[5].SetActive(true);
                movers[6].SetActive(true);
                movers[7].SetActive(true);
            }

        }



        //Movers etc for room 4 (marathon)
        else if (myRoom == 4) {

            // Position 0 shows movers 0 to 5, 7 and 8. Any other value, not just 1, takes the else
            // branch, which drops movers 2 and 8 and adds mover 6.
            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");

            if (myCurrentPosition == 0) { //marathon tribunes
                movers[0].SetActive(true);
                movers[1].SetActive(true);
                movers[2].SetActive(true);
                movers[3].SetActive(true);
                movers[4].SetActive(true);
                movers[5].SetActive(true);
                movers[7].SetActive(true);
                movers[8].SetActive(true);
            } else { //Mociration bedroom
                movers[0].SetActive(true);
                movers[1].SetActive(true);
                movers[6].SetActive(true);
                movers[3].SetActive(true);
                movers[4].SetActive(true);
                movers[5].SetActive(true);
                movers[7].SetActive(true);
            }
        } else if (myRoom == 5) {

            // Room 5 ignores "WhatPosition". The key is built by appending 502, giving
            // "ThisGameIsDone_ID_502". When that game is marked 1, mover 6 is shown in place of
            // mover 1; movers 2, 4 and 5 appear either way.
            if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + 502) == 1) {
                movers[2].SetActive(true);
                movers[6].SetActive(true);
                movers[4].SetActive(true);
                movers[5].SetActive(true);
            } else {
                movers[2].SetActive(true);
                movers[1].SetActive(true);
                movers[4].SetActive(true);
                movers[5].SetActive(true);
            }

        }


        //Movers etc for room 6 (slagboomen etc.)
        else if (myRoom == 6) { //slagboompjes room
            // Room 6 always starts with movers 0 to 4, whatever the saved position. Mover 5 only
            // appears after a click.
            movers[1].SetActive(true);
            movers[0].SetActive(true);
            movers[2].SetActive(true);
            movers[3].SetActive(true);
            movers[4].SetActive(true);
        }



        //Movers etc for room 7 (mupwerewolf)
        else if (myRoom == 7) {

            // Position 0 shows movers 1 and 4. Any other value shows movers 5, 6 and 8.
            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");


            if (myCurrentPosition == 0) { //Entrance to mupwerewolf 
                movers[4].SetActive(true);
                movers[1].SetActive(true);
            } else { //Center of the MUPworld + stage
                activateThese(new int[] { 5, 6, 8 });
            }
        }


        //Movers etc for room 8(library)
        else if (myRoom == 8) {

            // Position 1 activates index 23, so this room's movers array needs at least 24
            // entries. Positions above 2 leave everything off.
            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");

            if (myCurrentPosition == 0) { //author cubicle position
                movers[0].SetActive(true);
                movers[7].SetActive(true);
                movers[3].SetActive(true);
                movers[20].SetActive(true);
                movers[17].SetActive(true);
            } else if (myCurrentPosition == 1) { //Alderman of words position
                activateThese(new int[] { 18, 8, 9, 13, 16, 21, 23 });
            } else if (myCurrentPosition == 2) { //mociration entrance position
                activateThese(new int[] { 1, 2, 4, 5 });
            }
        }


        //Movers etc for room 9 (poker)
        else if (myRoom == 9) {



            // The saved position is overridden before branching. When game 902 is marked 1 and the
            // saved position is 0, the code treats it as 2, so mover 2 is shown instead of movers
            // 1 and 3. The PlayerPrefs value itself is not rewritten.
            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");
            if (PlayerPrefs.GetInt("ThisGameIsDone_ID_902") == 1 && myCurrentPosition == 0) { //Joker is won
                myCurrentPosition = 2;
            }

            if (myCurrentPosition == 0) {
                movers[1].SetActive(true);
                movers[3].SetActive(true);
            }

            else if (myCurrentPosition == 1) {
                movers[7].SetActive(true);
            }

            else if (myCurrentPosition == 2) {
                movers[2].SetActive(true);
            }
        }


        //Movers instellen voor kamer 10 (chef dagobert)
        else if (myRoom == 10) {
            // At position 0, mover 3 joins the set only when game 1002 is marked 1, giving
            // {0,1,3,6,7} instead of {0,1,6,7}. justClickedThis applies the same rule to the
            // movers that can lead to mover 3.
            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");


            if (myCurrentPosition == 0) { //On chef Dagobert
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1002") == 1) {
                    activateThese(new int[] { 0, 1, 3, 6, 7 });
                } else {
                    activateThese(new int[] { 0, 1, 6, 7 });
                }
            }

            //Panoramas
            else if (myCurrentPosition == 1) {
                activateThese(new int[] { 8, 10 });
                // Positions 1 and 2 switch off the Collider on blocker_Room_10. Positions 0 and 3
                // leave it as the scene set it.
                blocker_Room_10.GetComponent<Collider>().enabled = false;
            }
            else if (myCurrentPosition == 2) {
                activateThese(new int[] { 8, 9 });
                blocker_Room_10.GetComponent<Collider>().enabled = false;
            }
            else if (myCurrentPosition == 3) {
                activateThese(new int[] { 5 });
            }
        }

        else if (myRoom == 11) { //Kamer 11

            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");


            if (myCurrentPosition == 0) { //bedroom position
                activateThese(new int[] { 0, 2 });
            } else if (myCurrentPosition == 1) { //side room position
                activateThese(new int[] { 0, 1 });
            }
        }



        //Kamer 12
        else if (myRoom == 12) {
            // Position 0 shows only mover 11 and position 2 only mover 15. Position 1 shows the
            // main group around movers 0 to 14.
            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");


            if (myCurrentPosition == 0) { //From kamer 11 to room 12
                activateThese(new int[] { 11 });

            }
            else if (myCurrentPosition == 1) { //From kamer 13 to 12
                activateThese(new int[] { 0, 1, 2, 6, 10, 12, 14 });
            }
            else if (myCurrentPosition == 2) { //Plaza position
                activateThese(new int[] { 15 });
            }

            // Runs for every room 12 position, after the movers are chosen. The stone's
            // BoxCollider starts off, and only a click on mover 4 in justClickedThis turns it on.
            stoneInRoom12.GetComponent<BoxCollider>().enabled = false;



            // Once game 1201 is marked 1, the whole stone object is deactivated. The collider line
            // above still runs first, so stoneInRoom12 must be assigned even then.
            if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1201") == 1) {
                stoneInRoom12.SetActive(false);
            }





        } else if (myRoom == 13) {
            // Rooms 6, 13, 15, 17, 19, 21, 22 and 24 start with a fixed set and never read
            // "WhatPosition".
            activateThese(new int[] { 4 });

        }


        else if (myRoom == 14) { //Kitchen Dagobert

            // Position 0 shows movers 0 to 3 and position 1 shows movers 1 to 4. Each leaves out
            // one of the five.
            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");

            if (myCurrentPosition == 0) {

                activateThese(new int[] { 0, 1, 2, 3 });

            } else if (myCurrentPosition == 1) { //Dining room
                activateThese(new int[] { 1, 2, 3, 4 });
            }


        } else if (myRoom == 15) { //Slaapkamer gameboy

            activateThese(new int[] { 0, 2, 3, 1, 5, 6 });

        }


        //Movers etc for room 16 (ponies)
        else if (myRoom == 16) {

            // Each position shows a single mover: 2, 9 or 12. Mover 12 is the entry to the
            // separate area of movers 12 to 29 handled in justClickedThis.
            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");

            if (myCurrentPosition == 0) { //marathon tribunes
                activateThese(new int[] { 2 });
            } else if (myCurrentPosition == 1) { //Mociration bedroom
                activateThese(new int[] { 9 });
            } else if (myCurrentPosition == 2) { //Poker room
                activateThese(new int[] { 12 });
            }
        }

        //Schatkist van Dagobert
        else if (myRoom == 17) {
            activateThese(new int[] { 0, 1, 2, 3, 4, 6 });
        }


        //Movers etc for room 18 (timemachine)
        else if (myRoom == 18) {
            // Positions 2 and 3 both show movers 0 to 3 plus 6, and differ only in mover 5 versus
            // mover 4. Position 1 shows a separate set, 10, 11 and 13.
            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");

            if (myCurrentPosition == 0) { //Timemachine entrance
                activateThese(new int[] { 0, 1, 2, 3, 4, 5 });
            } else if (myCurrentPosition == 1) { //Intro position
                activateThese(new int[] { 10, 11, 13 });
            } else if (myCurrentPosition == 2) { //math monster position
                activateThese(new int[] { 0, 1, 2, 3, 5, 6 });
            } else if (myCurrentPosition == 3) { //reading monster position
                activateThese(new int[] { 0, 1, 2, 3, 4, 6 });
            }
        }



        //Movers etc for room 19 (math monster arena)
        else if (myRoom == 19) {
            activateThese(new int[] { 0, 1, 2, 3, 4, 5, 6 });
        }

        //Kamer20 Final battle arena
        else if (myRoom == 20) {
            // Position 0 and any value other than 0 or 1 end up with mover 15 alone. Only position
            // 1 shows movers 2 to 6 and 12.
            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");

            if (myCurrentPosition == 0) { //supermupioboss started?
                activateThese(new int[] { 15 });
            } else if (myCurrentPosition == 1) { //info-monster beaten?
                activateThese(new int[] { 2, 3, 4, 5, 6, 12 });
            } else {
                activateThese(new int[] { 15 }); //failsafe
            }
        }

        //Kamer 21 Gate
        else if (myRoom == 21) {
            activateThese(new int[] { 0, 2 });
        }

        //Kamer22 Street(timemachine exit)
        else if (myRoom == 22) {
            activateThese(new int[] { 0, 1, 4, 6 });
        }


        //Schipper-werewolf Fight
        else if (myRoom == 23) {
            // Position 0 shows movers 0 and 19. Any other value shows movers 0, 1 and 18.
            int myCurrentPosition = PlayerPrefs.GetInt("WhatPosition");

            if (myCurrentPosition == 0) { //Begin of game
                activateThese(new int[] { 0, 19 });
            } else { //Schipper Werewolf defeated
                activateThese(new int[] { 0, 1, 18 });
            }
        }


        else if (myRoom == 24) {
            // Movers 6 and 7 are shown here regardless of game 2101. justClickedThis adds them
            // only once that game is marked 1.
            activateThese(new int[] { 1, 2, 3, 5, 6, 7 });
        }
    }



    //Disable all movers
    void disableAll() {




        //Transverse along all movers
        foreach (GameObject m in movers) {
            // Deactivates every slot, including ones already off, so each slot must hold an
            // object. Start and justClickedThis both call this before switching a new set on.
            m.SetActive(false);
        }

    }
    //

    void activateThese(int[] moversToActivate) {
        // Each value is an index into movers. A repeated index just sets the same object active
        // twice, and an empty array activates nothing. An index outside the array throws and
        // leaves the rest of the list unprocessed.
        for (int i = 0; i < moversToActivate.Length; i++) {
            movers[moversToActivate[i]].SetActive(true);
        }
    }




    //This function gets activated when you **just** clicked a given mover
    public void justClickedThis(int room, int moverID) {
        //Note that this class only alters the movers to what is being seen. 
        //PlayerPrefs are being handled by the cameramover script. 


        disableAll(); //Remove all possible locations, and reevaluate



        // After the clear above, each room branch switches on the movers reachable from the
        // clicked one. Because everything is already off, a room or id with no branch leaves no
        // mover active. The room argument picks the branch for rooms 1 to 4 and 9 to 18, while the
        // branches for rooms 5 to 8 and 19 to 24 test the field myRoom.
        if (room == 1) {
            // In room 1 the movers form a short chain: 0 leads to 1, 1 to 2 and 3, 3 to 4, and 4
            // back to 2 and 3. The numbers 53, 55 and 59 are passed unchanged to incomingTextTop
            // on the MonologScript of the object tagged MainCamera. That object is looked up again
            // on every such click, and only while showTutorial is set.
            if (moverID == 0) {

                if (showTutorial) {
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MonologScript>().incomingTextTop(53);
                }

                activateThese(new int[] { 1 });
            } else if (moverID == 1) {
                if (showTutorial) {
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MonologScript>().incomingTextTop(55);
                }

                activateThese(new int[] { 2, 3 });
            } else if (moverID == 2) {

                // Reads "TutorialDone" live instead of using showTutorial, so a value written
                // after Start counts here. When it is 1, mover 2 offers only mover 3; otherwise it
                // offers movers 0 and 1 again.
                if (PlayerPrefs.GetInt("TutorialDone") == 1)
                    activateThese(new int[] { 3 });
                else
                    activateThese(new int[] { 0, 1 });
            } else if (moverID == 3) {
                if (showTutorial) {
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MonologScript>().incomingTextTop(59);
                }

                activateThese(new int[] { 4 });
            } else if (moverID == 4) {
                activateThese(new int[] { 2, 3 });
            }

        }



        //If we are currently in the wooden pathway of mociration.
        if (room == 2) {

            // Switches off the mover just clicked. In rooms 2, 3 and 4, no branch's list contains
            // the clicked id, so that mover stays off until another click.
            movers[moverID].SetActive(false);

            // Most ids offer the others among movers 1 to 8. Mover 0 is offered only from mover 5.
            // Mover 9 is offered only from mover 4 once game 702 is marked 1, and mover 9 in turn
            // opens mover 10.
            if (moverID == 0) {
                activateThese(new int[] { 1, 2, 3, 4, 6, 7, 8 });
            } else if (moverID == 1) {
                activateThese(new int[] { 2, 3, 4, 5, 6, 7, 8 });
            } else if (moverID == 2) {
                activateThese(new int[] { 1, 3, 4, 5, 6, 7, 8 });
            } else if (moverID == 3) {
                activateThese(new int[] { 1, 2, 4, 5, 6, 7, 8 });
            } else if (moverID == 4) {
                // This is the same "ThisGameIsDone_ID_702" key that the room 7 branch checks, so
                // finishing that game changes the choices in both rooms.
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_702") == 1) {
                    activateThese(new int[] { 1, 2, 3, 5, 6, 7, 8, 9 });
                } else {
                    activateThese(new int[] { 1, 2, 3, 5, 6, 7, 8 });
                }
            } else if (moverID == 5) {
                activateThese(new int[] { 0, 1, 2, 3, 4, 6, 7, 8 });
            } else if (moverID == 6) {
                activateThese(new int[] { 1, 2, 3, 4, 5, 7, 8 });
            } else if (moverID == 7) {
                activateThese(new int[] { 1, 2, 3, 4, 5, 6, 8 });
            } else if (moverID == 8) {
                activateThese(new int[] { 1, 2, 3, 4, 5, 6, 7 });
            } else if (moverID == 9) {
                activateThese(new int[] { 1, 2, 3, 5, 6, 7, 8, 10 });
            }
        }



        // Room 3's lists are not symmetric. Mover 10 opens 11, 12 and 17, but none of 11, 12, 13,
        // 16 and 17 offers 10 back. The way back from that part runs through 13 or 16, which offer
        // mover 1.
        if (room == 3) {
            movers[moverID].SetActive(false);

            if (moverID == 0) {
                activateThese(new int[] { 2, 1, 14, 15 });
            } else if (moverID == 1) {
                activateThese(new int[] { 3, 4, 5, 6, 8, 9, 10, 13 });
            } else if (moverID == 2) {
                activateThese(new int[] { 0, 1, 10, 14, 15 });
            } else if (moverID == 3) {
                activateThese(new int[] { 4, 5, 6, 8, 9, 10, 13, 15 });
            } else if (moverID == 4) {
                activateThese(new int[] { 3, 5, 6, 8, 9, 10, 13 });
            } else if (moverID == 5) {
                activateThese(new int[] { 1, 6, 8, 9, 10 });
            } else if (moverID == 6) {
                activateThese(new int[] { 0, 1, 2, 5, 8, 10, 14, 15 });
            } else if (moverID == 7) {
                activateThese(new int[] { 0, 1, 2, 5, 8, 10, 14, 15 });
            } else if (moverID == 8) {
                activateThese(new int[] { 1, 2, 5, 6, 9, 10, 13 });
            } else if (moverID == 9) {
                activateThese(new int[] { 1, 5, 6, 8, 10, 13 });
            } else if (moverID == 10) {
                activateThese(new int[] { 1, 2, 5, 6, 8, 9, 11, 12, 13, 14, 17 });
            } else if (moverID == 11) {
                activateThese(new int[] { 12, 13, 16, 17 });
            } else if (moverID == 12) {
                activateThese(new int[] { 11, 16, 17 });
            } else if (moverID == 13) {
                activateThese(new int[] { 1, 11, 12, 16, 17 });
            } else if (moverID == 14) {
                activateThese(new int[] { 0, 2, 1, 10, 15 });
            } else if (moverID == 15) {
                activateThese(new int[] { 0, 2, 1, 14 });
            } else if (moverID == 16) {
                activateThese(new int[] { 1, 2, 5, 6, 8, 9, 11, 12, 13, 14, 17 });
            } else if (moverID == 17) {
                activateThese(new int[] { 11, 12, 13, 16 });
            }
        }



        ////// 	////// 	////// 	////// 	////// 	////// 
        ////// 	kamer 4 	////// 	////// 	////// 
        ////// 	////// 	////// 	////// 	////// 	////// 


        if (room == 4) {
            // Movers 0 to 8 each offer all the others, except that mover 5 also leaves out mover
            // 2. Mover 9 appears only after clicking mover 8, and it offers 0 to 8 again.
            movers[moverID].SetActive(false);

            if (moverID == 0) {
                activateThese(new int[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            } else if (moverID == 1) {
                activateThese(new int[] { 0, 2, 3, 4, 5, 6, 7, 8 });
            } else if (moverID == 2) {
                activateThese(new int[] { 0, 1, 3, 4, 5, 6, 7, 8 });
            } else if (moverID == 3) {
                activateThese(new int[] { 0, 1, 2, 4, 5, 6, 7, 8 });
            } else if (moverID == 4) {
                activateThese(new int[] { 0, 1, 2, 3, 5, 6, 7, 8 });
            } else if (moverID == 5) {
                activateThese(new int[] { 0, 1, 3, 4, 6, 7, 8 });
            } else if (moverID == 6) {
                activateThese(new int[] { 0, 1, 2, 3, 4, 5, 7, 8 });
            } else if (moverID == 7) {
                activateThese(new int[] { 0, 1, 2, 3, 4, 5, 6, 8 });
            } else if (moverID == 8) {
                activateThese(new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 9 });
            } else if (moverID == 9) {
                activateThese(new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 });
            }
        }



        else if (myRoom == 5) {
            // In room 5, mover 0 leads only to mover 1, and movers 1 to 5 offer one another. Mover
            // 6 opens a second group, movers 7 to 14, and mover 12 leads back to movers 2 to 6.
            if (moverID == 0) {
                activateThese(new int[] { 1 });
            } else if (moverID == 1) {
                activateThese(new int[] { 2, 3, 4, 5, 6 });
            } else if (moverID == 2) {
                activateThese(new int[] { 1, 3, 4, 5 });
            } else if (moverID == 3) {
                activateThese(new int[] { 1, 2, 4, 5 });
            } else if (moverID == 4) {
                activateThese(new int[] { 1, 2, 3, 5 });
            } else if (moverID == 5) {
                activateThese(new int[] { 1, 2, 3, 4 });
            } else if (moverID == 6) { //room 2 game start
                activateThese(new int[] { 7, 8, 12, 13 });
            } else if (moverID == 7) {
                activateThese(new int[] { 8, 12, 13 });
            } else if (moverID == 8) {
                activateThese(new int[] { 7, 9, 10, 11, 12, 13 });
            } else if (moverID == 9) {
                // Movers 9, 10 and 11 offer one another plus mover 14, and mover 14 returns to 7,
                // 9 to 13.
                activateThese(new int[] { 10, 11, 14 });
            } else if (moverID == 10) {
                activateThese(new int[] { 9, 11, 14 });
            } else if (moverID == 11) {
                activateThese(new int[] { 9, 10, 14 });
            } else if (moverID == 12) {
                activateThese(new int[] { 2, 3, 4, 5, 6 });
            } else if (moverID == 13) {
                activateThese(new int[] { 7, 8, 12 });
            } else if (moverID == 14) {
                activateThese(new int[] { 7, 9, 10, 11, 12, 13 });
            }


        } else if (myRoom == 6) { //Room 6 movers
            // Every mover from 0 to 5 offers the other five. That includes mover 5, which
            // startCondition does not show, so it first appears after a click.
            if (moverID == 0) {
                activateThese(new int[] { 1, 2, 3, 4, 5 });
            } else if (moverID == 1) {
                activateThese(new int[] { 0, 2, 3, 4, 5 });
            } else if (moverID == 2) {
                activateThese(new int[] { 0, 1, 3, 4, 5 });
            } else if (moverID == 3) {
                activateThese(new int[] { 0, 1, 2, 4, 5 });
            } else if (moverID == 4) {
                activateThese(new int[] { 0, 1, 2, 3, 5 });
            } else if (moverID == 5) {
                activateThese(new int[] { 0, 1, 2, 3, 4 });
            }


        } else if (myRoom == 7) {
            //Started from the MUPWerewolf home, with yellow bean
            if (moverID == 0) {
                // Mover 1 offers only 4 and 0, and mover 10 only 1 and 4. The movers listed after
                // this one offer wider sets.
                activateThese(new int[] { 2, 9, 13, 15 });
            } else if (moverID == 1) {
                activateThese(new int[] { 4, 0 });
            } else if (moverID == 2) {
                activateThese(new int[] { 1, 3, 9, 10, 13, 15 });
            } else if (moverID == 3) {
                activateThese(new int[] { 2, 9, 0, 13, 15 });
            } else if (moverID == 4) {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_702") == 1) {
                    activateThese(new int[] { 1, 3, 11, 9, 10, 13, 15 });
                } else {
                }
                activateThese(new int[] { 1, 3, 9, 10, 13, 15 });
            }



            //Started from the MUPWerewolf home, with grey bean
            else if (moverID == 5) {

                // For movers 5, 6, 8, 9 and 11, a 1 in "ThisGameIsDone_ID_702" adds mover 7 to the
                // list, and mover 11 also gains mover 12. Mover 12 leads only back to movers 7 and
                // 8.
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_702") == 1) {
                    activateThese(new int[] { 6, 7, 8, 11 });
                } else {
                    activateThese(new int[] { 6, 11, 8 });
                }
            } else if (moverID == 6) {

                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_702") == 1) {
                    activateThese(new int[] { 5, 7, 8, 13, 11 });
                } else {
                    activateThese(new int[] { 5, 11, 8, 13 });
                }
            } else if (moverID == 7) {
                activateThese(new int[] { 5, 6, 8 });
            } else if (moverID == 8) {

                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_702") == 1) {
                    activateThese(new int[] { 10, 1, 3, 5, 6, 7, 11, 13, 15 });
                } else {
                    activateThese(new int[] { 10, 1, 3, 5, 6, 11, 13, 15 });
                }
            } else if (moverID == 9) {

                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_702") == 1) {
                    activateThese(new int[] { 1, 3, 10, 11, 5, 6, 7, 13, 15 });
                } else {
                    activateThese(new int[] { 1, 3, 10, 5, 6, 11, 13, 15 });
                }
            } else if (moverID == 10) {
                activateThese(new int[] { 1, 4 });
            } else if (moverID == 11) {

                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_702") == 1) {
                    activateThese(new int[] { 2, 3, 5, 6, 7, 13, 12 });
                } else {
                    activateThese(new int[] { 2, 3, 5, 6, 13 });
                }
            } else if (moverID == 12) {
                activateThese(new int[] { 7, 8 });
            } else if (moverID == 13) {
                activateThese(new int[] { 2, 3, 5, 6, 11, 14, 15 });
            } else if (moverID == 14) {
                activateThese(new int[] { 2, 3, 5, 6, 11, 13, 15 });
            } else if (moverID == 15) {
                activateThese(new int[] { 2, 9, 0, 13 });
            }

        } else if (myRoom == 8) { //Library
                                  //If you started at the cubicle with author
            if (moverID == 0) {
                // Movers 3 and 4 bridge two parts: both offer 0, 7, 16 and 17 as well as 1, 2, 6
                // and 15. Movers 17 and 18 also reach 8, 9, 13, 19 and 23. Mover 5 offers only
                // mover 0 and is listed only by mover 15.
                activateThese(new int[] { 3, 7, 16, 17 });
            } else if (moverID == 1) {
                activateThese(new int[] { 2, 4, 6, 15 });
            } else if (moverID == 2) {
                activateThese(new int[] { 1, 4, 6, 15 });
            } else if (moverID == 3) {
                activateThese(new int[] { 0, 1, 2, 6, 7, 15, 16, 17 });
            } else if (moverID == 4) {
                activateThese(new int[] { 0, 1, 2, 6, 7, 15, 16, 17 });
            } else if (moverID == 5) {
                activateThese(new int[] { 0 });
            } else if (moverID == 6) {
                activateThese(new int[] { 1, 2, 4, 15 });
            } else if (moverID == 7) {
                activateThese(new int[] { 0, 3, 17, 16 });
            } else if (moverID == 8) { //status / management hallway
                activateThese(new int[] { 9, 13, 18, 19, 23 });
            } else if (moverID == 9) {
                activateThese(new int[] { 8, 13, 18, 19, 23 });
            } else if (moverID == 10) {
                // Movers 10, 11 and 12 offer one another and mover 14. From outside that part they
                // are listed only by movers 14 and 22.
                activateThese(new int[] { 11, 12, 14 });
            } else if (moverID == 11) {
                activateThese(new int[] { 10, 12, 14 });
            } else if (moverID == 12) {
                activateThese(new int[] { 10, 11, 14 });
            } else if (moverID == 13) {
                activateThese(new int[] { 8, 9, 18, 19, 22, 23 });
            } else if (moverID == 14) {
                activateThese(new int[] { 8, 9, 10, 11, 12, 18, 19, 23 });
            } else if (moverID == 15) {
                activateThese(new int[] { 1, 2, 4, 5, 6 });
            } else if (moverID == 16) {
                activateThese(new int[] { 0, 3, 7, 17, 20 });
            } else if (moverID == 17) {
                activateThese(new int[] { 0, 3, 7, 8, 9, 13, 13, 16, 19, 23 });
            } else if (moverID == 18) {
                activateThese(new int[] { 0, 3, 7, 8, 9, 13, 16, 19, 23 });
            } else if (moverID == 19) {
                activateThese(new int[] { 18, 8, 9, 13, 16, 21, 23 });
            } else if (moverID == 21) {
                activateThese(new int[] { 18, 8, 9, 13, 16 });
            } else if (moverID == 22) {
                activateThese(new int[] { 10, 11, 12, 14, 23 });
            } else if (moverID == 23) {
                activateThese(new int[] { 22, 18, 19, 8, 9 });
            }
        } else if (room == 9) { //POKER
            // Two steps depend on finished games. From mover 1, mover 0 is offered only when game
            // 901 is marked 1. From mover 4 the path leads on to mover 5 when game 903 is marked
            // 1, and back to mover 2 otherwise.
            if (moverID == 0) {
                activateThese(new int[] { 2 });
            } else if (moverID == 1) {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_901") == 1) {
                    activateThese(new int[] { 0, 3 });
                } else {
                    activateThese(new int[] { 3 });
                }

            } else if (moverID == 2) {
                activateThese(new int[] { 4, 5 });
            } else if (moverID == 3) {
                activateThese(new int[] { 1 });
            } else if (moverID == 4) {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_903") == 1) {
                    activateThese(new int[] { 5 });
                } else {
                    activateThese(new int[] { 2 });
                }

            } else if (moverID == 5) {
                activateThese(new int[] { 4, 6 });
            } else if (moverID == 6) {
                activateThese(new int[] { 7 });
            } else if (moverID == 7) {
                activateThese(new int[] { 4, 6 });
            }

        } else if (room == 10) { //Kamer 10 dagobert

            // For movers 0, 1, 2, 6 and 7, mover 3 is added when game 1002 is marked 1, the same
            // rule startCondition uses. Mover 3 leads to 4, mover 4 only to 5, and mover 5 back to
            // the main group. Movers 8, 9 and 10 offer only one another, matching the start sets
            // of positions 1 and 2.
            if (moverID == 0) {

                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1002") == 1) {
                    activateThese(new int[] { 1, 2, 3, 6, 7 });
                } else {
                    activateThese(new int[] { 1, 2, 6, 7 });
                }


            }

            else if (moverID == 1) {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1002") == 1) {
                    activateThese(new int[] { 0, 2, 3, 6, 7 });
                } else {
                    activateThese(new int[] { 0, 2, 6, 7 });
                }
            }
            else if (moverID == 2) {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1002") == 1) {
                    activateThese(new int[] { 0, 1, 3, 6, 7 });
                } else {
                    activateThese(new int[] { 0, 1, 6, 7 });
                }
            }
            else if (moverID == 3) {
                activateThese(new int[] { 0, 1, 2, 4, 6 });
            }
            else if (moverID == 4) {
                activateThese(new int[] { 5 });
            }
            else if (moverID == 5) {
                activateThese(new int[] { 4, 0, 1, 2, 6 });
            }
            else if (moverID == 6) {

                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1002") == 1) {
                    activateThese(new int[] { 0, 1, 2, 3, 7 });
                } else {
                    activateThese(new int[] { 0, 1, 2, 7 });
                }

            }
            else if (moverID == 7) {

                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1002") == 1) {
                    activateThese(new int[] { 0, 1, 3, 6, 2 });
                } else {
                    activateThese(new int[] { 0, 1, 6, 2 });
                }
            }

            else if (moverID == 8)
                activateThese(new int[] { 9, 10 });
            else if (moverID == 9)
                activateThese(new int[] { 8, 10 });
            else if (moverID == 10)
                activateThese(new int[] { 8, 9 });

        }


        else if (room == 11) { //Kamer 11

            // Three movers, each offering the other two.
            if (moverID == 0) {
                activateThese(new int[] { 1, 2 });
            } else if (moverID == 1)
                activateThese(new int[] { 0, 2 });
            else if (moverID == 2)
                activateThese(new int[] { 0, 1 });

        }



        //Kamer 12
        else if (room == 12) {

            //Ingang van raadsel in Dagobert
            if (moverID == 0) {
                activateThese(new int[] { 1, 2, 6, 7, 10, 12, 14 });
            }
            else if (moverID == 1) {
                activateThese(new int[] { 0, 2, 6, 7, 10, 12, 14 });
            }
            else if(moverID == 2) {
                // Here the test is for 0, where startCondition tests for 1. While game 1201 is not
                // done, mover 2 offers the main group. Once it is done, mover 2 also offers mover
                // 3, which leads on to 4 and then 5.
                if(PlayerPrefs.GetInt("ThisGameIsDone_ID_1201") == 0) {
                    activateThese(new int[] { 0, 1, 6, 7, 10, 12, 14 });
                } else {
                    activateThese(new int[] { 0, 1, 3, 6, 7, 10, 12, 14 });
                }

                
            }
            else if (moverID == 3) {
                activateThese(new int[] { 0, 1, 4, 6, 7});
            }
            else if (moverID == 4) {
                activateThese(new int[] { 5 });
                // Re-enables the stone collider that startCondition disabled on load. Within the
                // scene, nothing in this class disables it again.
                stoneInRoom12.GetComponent<BoxCollider>().enabled = true;

            }
            else if (moverID == 5) {
                activateThese(new int[] { 1, 6, 7 });
            }
            else if (moverID == 6) {
                // Mover 8 is added to mover 6's list only once game 1201 is done, while movers 14
                // and 15 always list it.
                if(PlayerPrefs.GetInt("ThisGameIsDone_ID_1201") == 0) {
                    activateThese(new int[] { 0, 1, 2, 7, 10, 12, 14 });
                } else {
                    activateThese(new int[] { 0, 1, 2, 7, 8, 10, 12, 14 });
                }
                
            }
            else if (moverID == 7) {
                activateThese(new int[] { 0, 1, 2, 6, 10, 12, 14 });
            }
            else if (moverID == 8) {
                // Shows mover 9, calls deactivateCanvas at once, and schedules movehiss 1.8
                // seconds later. Invoke finds the method by its string name, so renaming movehiss
                // breaks this call without a compile error. A second click before the delay ends
                // schedules a second call.
                activateThese(new int[] { 9 });
                deactivateCanvas();
                Invoke("movehiss", 1.8f);
            }
            else if(moverID == 9) {
                // Mover 9 leads only to mover 15, whose click runs the matching lowering sequence.
                activateThese(new int[] { 15 });
            }
            else if (moverID == 10) {
                activateThese(new int[] { 0, 1, 2, 6, 7, 12, 14 });

            }
            else if(moverID == 11) {
                activateThese(new int[] { 0, 1, 2, 6, 7, 10, 13, 14 });
            }
            else if(moverID == 12) {
                activateThese(new int[] { 0, 1, 2, 6, 7, 10, 13, 14 });
            }
            else if(moverID == 13) {
                activateThese(new int[] { 11 });
            }
            else if (moverID == 14) {
                activateThese(new int[] {0, 1, 2, 6, 7, 8, 10, 12});
            }
            else if(moverID == 15) {
                activateThese(new int[] { 0, 1, 2, 7, 8, 10, 12, 14 });
                deactivateCanvas();
                // Same pattern as mover 8: the canvas goes off at once, then lowerhiss runs by
                // name after 1.8 seconds. The main movers are shown immediately, before the
                // delayed call.
                Invoke("lowerhiss", 1.8f);
            }
        }

        else if (room == 13) {
            // Mover 0 offers only mover 4, the mover startCondition shows. Movers 4 and 5 both
            // offer 0 to 3, and mover 5 is offered only by mover 2.
            if (moverID == 0) {
                activateThese(new int[] { 4 });
            }
            else if (moverID == 1) {
                activateThese(new int[] { 0, 2, 3 });
            }
            else if (moverID == 2) {
                activateThese(new int[] { 1, 3, 5 });
            }
            else if (moverID == 3) {
                activateThese(new int[] { 0, 1, 2 });
            }
            else if (moverID == 4) {
                activateThese(new int[] { 0, 1, 2, 3 });
            }
            else if (moverID == 5) {
                activateThese(new int[] { 0, 1, 2, 3 });
            }
        }
        //keuken-chef
        else if (room == 14) {
            // Movers 0 to 4 each offer the other four.
            if (moverID == 0) {
                activateThese(new int[] { 1, 2, 3, 4 });
            }
            else if (moverID == 1) {
                activateThese(new int[] { 0, 2, 3, 4 });
            }
            else if (moverID == 2) {
                activateThese(new int[] { 1, 0, 3, 4 });
            }
            else if (moverID == 3) {
                activateThese(new int[] { 1, 2, 0, 4 });
            }
            else if (moverID == 4) {
                activateThese(new int[] { 1, 2, 3, 0 });
            }
        }
        //gameboyslaapkamer
        else if (room == 15) {
            // Movers 0 to 6 each offer the other six. The lists are written in varying order,
            // which activateThese ignores.
            if (moverID == 0) {
                activateThese(new int[] { 1, 2, 3, 4, 5, 6 });
            }
            else if (moverID == 1) {
                activateThese(new int[] { 0, 2, 3, 4, 5, 6 });
            }
            else if (moverID == 2) {
                activateThese(new int[] { 0, 1, 3, 4, 5, 6 });
            }
            else if (moverID == 3) {
                activateThese(new int[] { 0, 2, 1, 4, 5, 6 });
            }
            else if (moverID == 4) {
                activateThese(new int[] { 0, 2, 3, 1, 5, 6 });
            }
            else if (moverID == 5) {
                activateThese(new int[] { 0, 2, 3, 1, 4, 6 });
            }
            else if (moverID == 6) {
                activateThese(new int[] { 0, 2, 3, 1, 4, 5 });
            }
        }
        else if (room == 16) {

            if (moverID == 0) {

                // Here mover 10 is offered while game 1602 is still 0. Once the game is done,
                // mover 2's list gains mover 5 and mover 5's list gains mover 8. From mover 1 the
                // done list shrinks to 2 and 4.
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1602") == 0) {
                    activateThese(new int[] { 3, 2, 4, 10 });
                } else {
                    activateThese(new int[] { 3, 2, 4 });
                }

            }
            else if (moverID == 1) {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1602") == 0) {
                    activateThese(new int[] { 0, 2, 4, 10 });
                } else {
                    activateThese(new int[] { 2, 4 });
                }
            }
            else if (moverID == 2) {

                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1602") == 0) {
                    activateThese(new int[] { 1, 4, 11, 21 });
                } else {
                    activateThese(new int[] { 1, 4, 5, 11, 21 });
                }
            }
            else if (moverID == 3) {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1602") == 0) {
                    activateThese(new int[] { 0, 2, 4, 10 });
                } else {
                    activateThese(new int[] { 0, 2, 4 });
                }
            }
            else if (moverID == 4) {
                activateThese(new int[] { 1, 2 });
            }
            else if (moverID == 5) {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1602") == 0) {
                    activateThese(new int[] { 6, 7, 10 });
                }
                else {
                    activateThese(new int[] { 6, 7, 8, 10 });
                }
                
            }
            else if (moverID == 6) {
                activateThese(new int[] { 5 });
            }
            else if (moverID == 7) {
                activateThese(new int[] { 5 });
            }
            else if (moverID == 8) {
                activateThese(new int[] { 9 });
            }
            else if (moverID == 9) {
                activateThese(new int[] { 6, 7, 10 });
            }
            else if (moverID == 10) {
                activateThese(new int[] { 1, 4, 5, 11 });
            }
            else if (moverID == 11) {
                activateThese(new int[] { 2 });
            }

            //Curtain part
            else if (moverID == 12) {
                // Movers 12 to 29 form a separate area. From the main part it is entered through
                // mover 21, which mover 2 offers. Its only links back are movers 16 and 21, which
                // offer mover 2.
                activateThese(new int[] { 16, 29 });
            }
            else if (moverID == 13) {
                activateThese(new int[] { 14, 18 });
            }
            else if (moverID == 14) {
                activateThese(new int[] { 13, 18, 22 });
            }
            else if (moverID == 15) {
                activateThese(new int[] { 12 });
            }
            else if (moverID == 16) {
                activateThese(new int[] { 17, 19, 20, 2 });
            }
            else if (moverID == 17) {
                activateThese(new int[] { 16, 19 });
            }
            else if (moverID == 18) {
                activateThese(new int[] { 13, 14 });
            }

            else if (moverID == 19) {
                activateThese(new int[] { 16, 17 });
            }

            else if (moverID == 20) {
                activateThese(new int[] { 16, 29 });
            }

            else if (moverID == 21) {
                activateThese(new int[] { 17, 19, 20, 2 });
            }

            else if (moverID == 22) {
                // Mover 22 opens 23, and movers 23 to 26 lead around to 27, which returns to 13,
                // 18 and 22 and also opens 28.
                activateThese(new int[] { 14, 18, 23 });
            }

            else if (moverID == 23) {
                activateThese(new int[] { 26, 24 });
            }
            else if (moverID == 24) {
                activateThese(new int[] { 25 });
            }

            else if (moverID == 25) {
                activateThese(new int[] { 24, 26 });
            }

            else if (moverID == 26) {
                activateThese(new int[] { 23, 27 });
            } else if (moverID == 27) {
                activateThese(new int[] { 13, 18, 22, 28 });
            } else if (moverID == 28) {
                activateThese(new int[] { 14, 18 });
            }

            else if (moverID == 29) {
                activateThese(new int[] { 12 });
            }



        }

        else if (room == 17) { //Kamer17: Schatkist van Dagobert.
            // Movers 0 to 6 each offer the other six.
            if (moverID == 0) {
                activateThese(new int[] { 1, 2, 3, 4, 5, 6 });
            }
            else if (moverID == 1) {
                activateThese(new int[] { 0, 2, 3, 4, 5, 6 });
            }
            else if (moverID == 2) {
                activateThese(new int[] { 0, 1, 3, 4, 5, 6 });
            }
            else if (moverID == 3) {
                activateThese(new int[] { 0, 1, 2, 4, 5, 6 });
            }
            else if (moverID == 4) {
                activateThese(new int[] { 0, 1, 2, 3, 5, 6 });
            }
            else if (moverID == 5) {
                activateThese(new int[] { 0, 1, 2, 3, 4, 6 });
            }
            else if (moverID == 6) {
                activateThese(new int[] { 0, 1, 2, 3, 4, 5 });
            }

        }
        else if (room == 18) { //Kamer 18 .
            if (moverID == 0) {
                activateThese(new int[] { 1, 2, 3, 7, 6 });
            }

            else if (moverID == 1) {
                activateThese(new int[] { 0, 2, 3, 6, 7 });
            }

            else if (moverID == 2) {


                // Mover 8 is listed only here, once game 1802 is done. It opens 2, 10 and 12,
                // leading into the part of movers 10 to 14, and mover 11 leads back to mover 7.
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1802") == 0) {
                    activateThese(new int[] { 0, 1, 3, 6, 7 });
                } else {
                    activateThese(new int[] { 0, 1, 3, 6, 7, 8 });
                }
            }

            else if (moverID == 3) {
                activateThese(new int[] { 0, 1, 2, 6, 7 });
            }

            else if (moverID == 4) {
                // Movers 4 and 5 offer each other plus 6 and 9. Movers 7 and 9 return to the full
                // set 0 to 6.
                activateThese(new int[] { 5, 6, 9 });

            }

            else if (moverID == 5) {
                activateThese(new int[] { 4, 6, 9 });
            }

            else if (moverID == 6) {
                activateThese(new int[] { 0, 1, 2, 3, 4, 5 });
            }

            else if (moverID == 7) {

                activateThese(new int[] { 0, 1, 2, 3, 4, 5, 6 });

            }
            else if (moverID == 8) {
                activateThese(new int[] { 2, 10, 12 });
            }

            else if (moverID == 9) {
                activateThese(new int[] { 0, 1, 2, 3, 4, 5, 6 });
            }

            else if (moverID == 10) {
                activateThese(new int[] { 11, 12, 14 });
            }

            else if (moverID == 11) {
                activateThese(new int[] { 7, 10, 12 });
            }

            else if (moverID == 12) {
                activateThese(new int[] { 11,  10, 13 });
            }

            else if (moverID == 14) {
                activateThese(new int[] { 10, 13, 11, 12 });
            }

        }
        else if (myRoom == 19) { // kamer 19 . math monster arena
            // Mover 0 offers 1 to 6, while movers 1 to 5 each offer movers 0 to 5 except
            // themselves.
            if (moverID == 0) {
                activateThese(new int[] { 1, 2, 3, 4, 5, 6 });
            }

            else if (moverID == 1) {
                activateThese(new int[] { 0, 2, 3, 4, 5 });
            }

            else if (moverID == 2) {
                activateThese(new int[] { 1, 0, 3, 4, 5 });
            }

            else if (moverID == 3) {
                activateThese(new int[] { 1, 2, 0, 4, 5 });
            }

            else if (moverID == 4) {
                activateThese(new int[] { 1, 2, 3, 0, 5 });
            }

            else if (moverID == 5) {
                activateThese(new int[] { 1, 2, 3, 4, 0 });
            }
        }
        else if (myRoom == 20) { //kamer 20 . Final Boss fight supercdj
            // Room 20 has three groups: 0 to 6 with 11 and 12; 7 to 10 with 17, which offer only
            // one another; and 13 to 16. Movers 12 and 16 open mover 13, and movers 13 and 15 open
            // 14 and 16.
            if (moverID == 0) {
                activateThese(new int[] { 1, 2, 3, 4, 5, 6 });
            }

            else if (moverID == 1) {
                activateThese(new int[] { 0, 2, 3, 4, 5, 6 });
            }

            else if (moverID == 2) {
                activateThese(new int[] { 0, 1, 3, 4, 5, 6, 11, 12 });
            }

            else if (moverID == 3) {
                activateThese(new int[] { 0, 2, 1, 4, 5, 6, 11, 12 });
            }

            else if (moverID == 4) {
                activateThese(new int[] { 0, 1, 2, 3, 5, 6, 11, 12 });
            }

            else if (moverID == 5) {
                activateThese(new int[] { 0, 1, 2, 3, 4, 6, 11, 12 });
            }

            else if (moverID == 6) {
                activateThese(new int[] { 0, 1, 2, 3, 4, 5, 11, 12 });
            }

            else if (moverID == 7) {
                activateThese(new int[] { 8, 9, 17 });
            }

            else if (moverID == 8) {
                activateThese(new int[] { 7, 9, 17 });
            }

            else if (moverID == 9) {
                activateThese(new int[] { 7, 8, 17 });
            }

            else if (moverID == 10) {
                activateThese(new int[] { 7, 8, 9, 17 });
            }

            else if (moverID == 11) {
                activateThese(new int[] { 2, 3, 4, 5, 6 });
            }

            else if (moverID == 12) {
                activateThese(new int[] { 2, 3, 4, 5, 6, 11, 13 });
            }

            else if (moverID == 13) {
                activateThese(new int[] { 14, 16 });
            }

            else if (moverID == 14) {
                activateThese(new int[] { 15 });
            }

            // boss arrival
            else if (moverID == 15) {
                activateThese(new int[] { 14, 16 });
            }

            else if (moverID == 16) {
                activateThese(new int[] { 2, 3, 4, 5, 6, 11, 13 });
            }

            else if (moverID == 17) {
                activateThese(new int[] { 7, 8, 9, 10 });
            }
        }
        else if (myRoom == 21) { //kamer 21 Onderweg naar li'l sebastiaan
            if (moverID == 0) {
                activateThese(new int[] { 1, 2 });
            }
            else if (moverID == 1) {
                activateThese(new int[] { 0, 2 });
            }
            else if (moverID == 2) {
                activateThese(new int[] { 1, 0 });
            }
        } else if (myRoom == 22) { // kamer 22 . Onderweg naar li'l sebastiaan + voetballende krantenjongens
            // Movers 2 and 3 offer each other and mover 7. Mover 7 leads back to 0 and to 2
            // through 5.
            if (moverID == 0) {
                activateThese(new int[] { 1, 4, 5 });
            }

            else if (moverID == 1) {
                activateThese(new int[] { 0, 2, 3, 4, 5 });
            }

            else if (moverID == 2) { // aan de voorkant tv window
                activateThese(new int[] { 3, 7 });
            }

            else if (moverID == 3) { // aan de achterkant tv window
                activateThese(new int[] { 2, 7 });
            }

            else if (moverID == 4) { // richting de voorkant
                activateThese(new int[] { 0, 1, 5 });
            }

            else if (moverID == 5) { // richting de voorkant van tv window
                activateThese(new int[] { 1, 4, 0, 6 });
            }

            else if (moverID == 6) {
                // An empty list: after clicking mover 6, no mover in this room is active.
                activateThese(new int[] { });
            }

            else if (moverID == 7) { // rechts voorkant tv window
                activateThese(new int[] { 0, 2, 3, 4, 5 });
            }

        } else if (myRoom == 23) { //kamer23
            // Mover 6, and through it movers 7, 8 and 9, is offered from mover 1 only once game
            // 2301 is marked 1. Movers 10 to 16 offer one another and are not listed by movers 0
            // to 9 or 18. Mover 18 is the only mover that lists 19.
            if (moverID == 0) { //begin of game
                activateThese(new int[] { 1, 2, 3, 18 });
            }

            else if (moverID == 1) {

                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_2301") == 1) {
                    activateThese(new int[] { 0, 2, 5, 6, 18 });
                } else {
                    activateThese(new int[] { 0, 2, 5, 18 });
                }

            }

            else if (moverID == 2) {
                activateThese(new int[] { 0, 1, 18 });
            }

            else if (moverID == 3) {
                activateThese(new int[] { 0, 4, 18 });
            }

            else if (moverID == 4) { //schipper werewolf fight
                activateThese(new int[] { 1, 3 });
            }
            else if (moverID == 5) { //schipper werewolf fight
                activateThese(new int[] { 1, 3 });
            }
            else if (moverID == 6) {
                activateThese(new int[] { 7, 8, 9 });
            }
            else if (moverID == 7) {
                activateThese(new int[] { 8, 9 });
            }
            else if (moverID == 8) {
                activateThese(new int[] { 0, 2, 5, 6, 7 });
            }
            else if (moverID == 9) {
                activateThese(new int[] { 7, 8 });
            }
            else if (moverID == 10) {
                activateThese(new int[] { 11, 16 });
            }
            else if (moverID == 11) {
                activateThese(new int[] { 10, 12, 16 });
            }
            else if (moverID == 12) {
                activateThese(new int[] { 14, 13 });
            }
            else if (moverID == 13) {
                activateThese(new int[] { 12, 14 });
            }
            else if (moverID == 14) {
                activateThese(new int[] { 10, 12, 16 });
            }
            else if (moverID == 15) {
                activateThese(new int[] { 10, 16 });
            }
            else if (moverID == 16) {
                activateThese(new int[] { 10, 15, 11 });
            }
            else if (moverID == 18) {
                activateThese(new int[] { 0, 1, 3, 19 });
            }



        } else if (myRoom == 24) {

            if (moverID == 0) {

                // For movers 0, 1, 2, 3 and 5, movers 6 and 7 are added once game 2101 is marked
                // 1. Movers 6 and 7 themselves always offer the rest.
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_2101") == 1) {
                    activateThese(new int[] { 1, 2, 3, 5, 6, 7 });
                } else {
                    activateThese(new int[] { 1, 2, 3, 5 });
                }

            } else if (moverID == 1) {

                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_2101") == 1) {
                    activateThese(new int[] { 0, 2, 3, 5, 6, 7 });
                } else {
                    activateThese(new int[] { 0, 2, 3, 5 });
                }

            } else if (moverID == 2) {


                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_2101") == 1) {
                    activateThese(new int[] { 0, 1, 3, 5, 6, 7 });
                } else {
                    activateThese(new int[] { 0, 1, 3, 5 });
                }

            } else if (moverID == 3) {

                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_2101") == 1) {
                    activateThese(new int[] { 0, 2, 1, 5, 6, 7 });
                } else {
                    activateThese(new int[] { 0, 2, 1, 5 });
                }

            } else if (moverID == 5) {

                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_2101") == 1) {
                    activateThese(new int[] { 0, 2, 1, 3, 6, 7 });
                } else {
                    activateThese(new int[] { 0, 2, 1, 3 });
                }

            } else if (moverID == 6) {
                activateThese(new int[] { 0, 2, 1, 3, 5, 7 });
            } else if (moverID == 7) {
                activateThese(new int[] { 0, 2, 1, 3, 5, 6 });
            }

        }
    }






    /// <summary>
    /// Called by name through Invoke from the room 12 mover 8 branch. Like the two methods below,
    /// it fetches HissRoom12 from hissroom12 on every call and forwards to it.
    /// </summary>
    public void movehiss() {
        hissroom12.GetComponent<HissRoom12>().raiseHiss();
    }

    /// <summary>
    /// The room 12 branches call this directly, before scheduling movehiss or lowerhiss.
    /// </summary>
    public void deactivateCanvas() {
        hissroom12.GetComponent<HissRoom12>().deactivateCanvas();
    }

    /// <summary>
    /// Target of the delayed Invoke from the room 12 mover 15 branch. It forwards to
    /// lowerHissWithCamera.
    /// </summary>
    public void lowerhiss() {
        hissroom12.GetComponent<HissRoom12>().lowerHissWithCamera();
    }

}

/*
 * Builds the in-game map. Start highlights the button for the current scene and shows only the
 * buttons for rooms whose visited flag is saved. With hints on, updateHintsMap marks each visited
 * room done or not done from its saved progress flags. zoomIn and zoomOut scale the scroll content
 * in steps of 0.5. The levelNPressed methods, called from map buttons, save play time and load a
 * room scene, unless a flag pair holds the player back and plays a monologue line instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class KartaParentController : MonoBehaviour
{
    /// <summary>
    /// Slot i holds the button for room i+1, so the array needs at least 24 entries for the loops
    /// below.
    /// </summary>
    public GameObject[] buttons;
    /// <summary>
    /// Room number of the current scene, taken from the build-index mapping in Start and used only
    /// to pick the framed button.
    /// </summary>
    int roomNameNr;
    public RectTransform scrollrecten;
    public MonologScript monolog;
    public KartaCanvasControllerScript kartaCanvas;
    /// <summary>
    /// Read only at the end of Start, so changing it later through activateHints or deactivateHints
    /// does not refresh the icons until updateHintsMap is called.
    /// </summary>
    bool hintsOn;

    public void activateHints()
    {
        hintsOn = true;
    }

    public void deactivateHints()
    {
        hintsOn = false;
    }

    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh save starts with hints off.
        if (PlayerPrefs.GetInt("Hints") == 1)
        {
            activateHints();
        }
        // The build-index to room-number mapping is not in order. Indices 6 and 27 both map to
        // room 1, index 5 to room 8, index 14 to room 7 and index 16 to room 6. Indices 17 to 24
        // map to the same numbers.
        int whichScene_ = SceneManager.GetActiveScene().buildIndex;
        if (whichScene_ == 1)
        {
            roomNameNr = 2;
        }
        else if (whichScene_ == 2)
        {
            roomNameNr = 3;
        }
        else if (whichScene_ == 3)
        {
            roomNameNr = 4;
        }
        else if (whichScene_ == 4)
        {
            roomNameNr = 5;
        }
        else if (whichScene_ == 5)
        {
            roomNameNr = 8;
        }
        else if (whichScene_ == 6)
        {
            roomNameNr = 1;
        }
        else if (whichScene_ == 7)
        {
            roomNameNr = 10;
        }
        else if (whichScene_ == 8)
        {
            roomNameNr = 9;
        }
        else if (whichScene_ == 9)
        {
            roomNameNr = 12;
        }
        else if (whichScene_ == 10)
        {
            roomNameNr = 13;
        }
        else if (whichScene_ == 11)
        {
            roomNameNr = 11;
        }
        else if (whichScene_ == 12)
        {
            roomNameNr = 14;
        }
        else if (whichScene_ == 13)
        {
            roomNameNr = 15;
        }
        else if (whichScene_ == 14)
        {
            roomNameNr = 7;
        }
        else if (whichScene_ == 15)
        {
            roomNameNr = 16;
        }
        else if (whichScene_ == 16)
        {
            roomNameNr = 6;
        }
        else if (whichScene_ == 17)
        {
            roomNameNr = 17;
        }
        else if (whichScene_ == 18)
        {
            roomNameNr = 18;
        }
        else if (whichScene_ == 19)
        {
            roomNameNr = 19;
        }
        else if (whichScene_ == 20)
        {
            roomNameNr = 20;
        }
        else if (whichScene_ == 21)
        {
            roomNameNr = 21;
        }
        else if (whichScene_ == 22)
        {
            roomNameNr = 22;
        }
        else if (whichScene_ == 23)
        {
            roomNameNr = 23;
        }
        else if (whichScene_ == 24)
        {
            roomNameNr = 24;
        }else if(whichScene_ == 27) 
        {
            roomNameNr = 1;
        }
       

        // Example: build index 5 gives roomNameNr 8, so buttons[7] gets its frame. The frame is
        // set before the visibility pass below, which may still hide that button.
        buttons[roomNameNr - 1].GetComponent<KartaButtonController>().activateMyFrame();

        // Rooms 1 to 4 each use their own flag name; rooms 5 to 24 share the "Visited_Room_" plus
        // number pattern in the loop below.
        if (PlayerPrefs.GetInt("Visited_Room_1") == 1)
        {
            buttons[0].SetActive(true);
        }
        else
        {
            buttons[0].SetActive(false);
        }

        if (PlayerPrefs.GetInt("Visited_Second_MiddleRoom_Scene") == 1)
        {
            buttons[1].SetActive(true);
        }
        else
        {
            buttons[1].SetActive(false);
        }

        if (PlayerPrefs.GetInt("Visited_ThirdRoom") == 1)
        {
            buttons[2].SetActive(true);
        }
        else
        {
            buttons[2].SetActive(false);
        }

        if (PlayerPrefs.GetInt("Visited_FourthScene") == 1)
        {
            buttons[3].SetActive(true);
        }
        else
        {
            buttons[3].SetActive(false);
        }

        // i runs from 5 to 24, writing buttons[4] through buttons[23]. A visited flag of 0,
        // including a missing key, hides the button.
        for (int i = 5; i < 25; i++)
        {
            int wasHere_ = PlayerPrefs.GetInt("Visited_Room_" + i.ToString());
            if (wasHere_ == 1)
            {
                buttons[i - 1].SetActive(true);
            }
            else
            {
                buttons[i - 1].SetActive(false);
            }
        }

        // Icons are refreshed only when hints are on; otherwise they are left as they are.
        if (hintsOn)
        {
            updateHintsMap();
        }
    }

    /// <summary>
    /// Each room is checked only if its visited flag is set, so unvisited rooms keep whatever icon
    /// they had. The done test differs by room. Most rooms read one collected-item, note or puzzle
    /// flag, some need two flags, and rooms 2 and 23 depend on other rooms being reached.
    /// </summary>
    public void updateHintsMap()
    {
        //1
        if (PlayerPrefs.GetInt("Visited_Room_1") == 1)
        {
            // Room 1 counts as done once room 2 has been visited.
            if (PlayerPrefs.GetInt("Visited_Second_MiddleRoom_Scene") == 1)
            {
                buttons[0].GetComponent<KartaButtonController>().activateDoneIcon();
            }
            else
            {
                buttons[0].GetComponent<KartaButtonController>().activateNotDoneIcon();
            }
        }

        //2
        if (PlayerPrefs.GetInt("Visited_Second_MiddleRoom_Scene") == 1)
        {
            // Room 2 counts as done when room 21's button is active. Start sets that from
            // "Visited_Room_21" before calling this method.
            if (buttons[20].activeSelf)//Rum 21
            {
                buttons[1].GetComponent<KartaButtonController>().activateDoneIcon();
            }
            else
            {
                buttons[1].GetComponent<KartaButtonController>().activateNotDoneIcon();
            }
        }

        //3
        if (PlayerPrefs.GetInt("Visited_ThirdRoom") == 1)
        {
            // Rooms 3 and 4 each depend on one saved puzzle flag.
            if (PlayerPrefs.GetInt("ThisGameIsDone_ID_314") == 1)
            {
                buttons[2].GetComponent<KartaButtonController>().activateDoneIcon();
            }
            else
            {
                buttons[2].GetComponent<KartaButtonController>().activateNotDoneIcon();
            }
        }

        //4
        if (PlayerPrefs.GetInt("Visited_FourthScene") == 1)
        {
            if (PlayerPrefs.GetInt("ThisGameIsDone_ID_421") == 1)
            {
                buttons[3].GetComponent<KartaButtonController>().activateDoneIcon();
            }
            else
            {
                buttons[3].GetComponent<KartaButtonController>().activateNotDoneIcon();
            }
        }

        //start på rummet
        for (int i = 5; i < 25; i++)
        {
            int wasHere_ = PlayerPrefs.GetInt("Visited_Room_" + i.ToString());

            if (wasHere_ == 1)
            {
                bool roomDone = false;
                // Each branch sets roomDone from its own flags. The else assignments to false only
                // repeat the starting value.
                if (i == 5)//5 Hammern och spelet med mjölken
                {

                    if (PlayerPrefs.GetInt("Collected_ID_43") == 1)
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 6)//6 Hjulet
                {
                    if (PlayerPrefs.GetInt("Collected_ID_25") == 1)
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 7)//Gåsa rummet
                {
                    // Room 7 needs both an item and a note flag, so collecting only one leaves the
                    // not-done icon.
                    if (PlayerPrefs.GetInt("Collected_ID_37") == 1 && PlayerPrefs.GetInt("NoteGotPicked_12") == 1)
                    {
                        roomDone = true;
                    }
                    else 
                    {
                        roomDone = false;
                    }
                }
                else if (i == 8) //Karga rummet
                {
                    if (PlayerPrefs.GetInt("Collected_ID_49") == 1)
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 9) //PuzzleBox
                {
                    if (PlayerPrefs.GetInt("ThisGameIsDone_ID_903") == 1)
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 10) //RestPuzzleRoomen
                {
                    if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1005") == 1)
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 11) //Bergsprängningen
                {
                    if (PlayerPrefs.GetInt("Collected_ID_32") == 1)
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 12) //Klammer-rummet
                {
                    if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1201") == 1)
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 13) //Klossrummet
                {
                    // Room 13 compares a saved string, not an int. It counts as done only when
                    // "KlossOrder" is exactly "4321".
                    if (PlayerPrefs.GetString("KlossOrder") == "4321")
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 14) //Ekorr-rummet
                {
                    // Room 14 likewise needs both a note and an item.
                    if (PlayerPrefs.GetInt("NoteGotPicked_5") == 1 && PlayerPrefs.GetInt("Collected_ID_34") == 1)//fick Lapp och karta
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 15) //Nyckel-rummet
                {
                    if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1502") == 1)
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 16)//Tvåan
                {
                    if (PlayerPrefs.GetInt("Collected_ID_47") == 1)
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 17)//Blicken
                {
                    if (PlayerPrefs.GetInt("Collected_ID_39") == 1)
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 18)//Getstenen
                {
                    if (PlayerPrefs.GetInt("Collected_ID_38") == 1)
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 19)//Mjölken
                {
                    if (PlayerPrefs.GetInt("NoteGotPicked_9") == 1)
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 20) //Räkenapacket
                {
                    if (PlayerPrefs.GetInt("NoteGotPicked_11") == 1) 
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 21) //Glasklockan
                {
                    if (PlayerPrefs.GetInt("ThisGameIsDone_ID_2101") == 1)
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 22) //Dörren med sirener
                {
                    // Room 22 needs two collected items.
                    if (PlayerPrefs.GetInt("Collected_ID_22") == 1 && PlayerPrefs.GetInt("Collected_ID_31") == 1)//Har det svåra glasögonen
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 23) //Scenen
                {
                    // Room 23 needs room 24 visited and item 48 collected.
                    if (PlayerPrefs.GetInt("Visited_Room_24") == 1 && PlayerPrefs.GetInt("Collected_ID_48") == 1)
                    {
                        roomDone = true;
                    }
                    else
                    {
                        roomDone = false;
                    }
                }
                else if (i == 24) //Glasögoneasken
                {
                    // Room 24 is never marked done, so when it is visited and hints are on it
                    // always shows the not-done icon.
                    roomDone = false;
                }

                // Every visited room ends on exactly one icon, because activateDoneIcon and
                // activateNotDoneIcon each switch both icons.
                if (roomDone)
                {
                    buttons[i - 1].GetComponent<KartaButtonController>().activateDoneIcon();
                }
                else
                {
                    buttons[i - 1].GetComponent<KartaButtonController>().activateNotDoneIcon();
                }

            }
            else 
            {
                
            }

        }
    }
    public void zoomIn()
    {
        // All three axes change together, so x stands for the whole scale.
        float zoomLvl = scrollrecten.transform.localScale.x;
        // Example: starting at 1, zoomIn gives 1.5 and then 2.0; at 2.0 the check fails, so 2.0 is
        // the largest scale. zoomOut from 1 gives 0.5 and stops there, since 0.5 is not above 0.6.
        if (zoomLvl < 1.9f) 
        {
            scrollrecten.transform.localScale += new Vector3(0.5f, 0.5f, 0.5f);
        }
    }

    public void zoomOut()
    {
        float zoomLvl = scrollrecten.transform.localScale.x;
        if (zoomLvl > 0.6f)
        {
            scrollrecten.transform.localScale -= new Vector3(0.5f, 0.5f, 0.5f);
        }
    }

    //This methods below are waiting for getting called from 
    //the KartaRoomButtons in their OnClick function.
    //They teleport the player to the selected room int the karta
    public void level3Pressed()
    {
        // When "ThisGameIsDone_ID_902" is set but "FoundWayBack" is still 0, the map closes and
        // monologue line (1, 1) plays instead of travelling. In every other case the player
        // travels. A missing "FoundWayBack" key reads as 0 and holds the player back.
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_902") == 1)
        {
            if (PlayerPrefs.GetInt("FoundWayBack") == 0)
            {
                // pressedSwitch closes the map because the map is open while its buttons are
                // clickable; this also re-enables CameraScript.
                kartaCanvas.pressedSwitch();
                monolog.incomingText(1, 1);
            }
            else
            {
                // WhatPosition is reset to 0, and play time is saved before LoadScene replaces
                // this scene. FindGameObjectWithTag returns null when nothing carries the
                // "HowMuchPlayed" tag, so that object must exist in the scene.
                PlayerPrefs.SetInt("WhatPosition", 0);
                GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
                SceneManager.LoadScene("ThirdRoom");
            }
        }
        else
        {
            PlayerPrefs.SetInt("WhatPosition", 0);
            GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
            SceneManager.LoadScene("ThirdRoom");
        }


    }
    /// <summary>
    /// Same gate and travel steps as level3Pressed, but loads "Room_7".
    /// </summary>
    public void level7Pressed()
    {
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_902") == 1)
        {
            if (PlayerPrefs.GetInt("FoundWayBack") == 0)
            {
                kartaCanvas.pressedSwitch();
                monolog.incomingText(1, 1);
            }
            else
            {
                PlayerPrefs.SetInt("WhatPosition", 0);
                GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
                SceneManager.LoadScene("Room_7");
            }
        }
        else
        {
            PlayerPrefs.SetInt("WhatPosition", 0);
            GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
            SceneManager.LoadScene("Room_7");
        }


    }
    /// <summary>
    /// Same gate and travel steps as level3Pressed, but loads "Room_8".
    /// </summary>
    public void level8Pressed()
    {
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_902") == 1)
        {
            if (PlayerPrefs.GetInt("FoundWayBack") == 0)
            {
                kartaCanvas.pressedSwitch();
                monolog.incomingText(1, 1);
            }
            else
            {
                PlayerPrefs.SetInt("WhatPosition", 0);
                GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
                SceneManager.LoadScene("Room_8");
            }
        }
        else
        {
            PlayerPrefs.SetInt("WhatPosition", 0);
            GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
            SceneManager.LoadScene("Room_8");
        }

    }
    /// <summary>
    /// Room 12 skips the "ThisGameIsDone_ID_902" gate and always travels.
    /// </summary>
    public void level12Pressed()
    {
        PlayerPrefs.SetInt("WhatPosition", 0);
        GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
        SceneManager.LoadScene("Room_12");
    }
    /// <summary>
    /// Same gate and travel steps as level3Pressed, but loads "Room_18".
    /// </summary>
    public void level18Pressed()
    {
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_902") == 1)
        {
            if (PlayerPrefs.GetInt("FoundWayBack") == 0)
            {
                kartaCanvas.pressedSwitch();
                monolog.incomingText(1, 1);
            }
            else
            {
                PlayerPrefs.SetInt("WhatPosition", 0);
                GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
                SceneManager.LoadScene("Room_18");
            }
        }
        else
        {
            PlayerPrefs.SetInt("WhatPosition", 0);
            GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
            SceneManager.LoadScene("Room_18");
        }


    }

    

    /// <summary>
    /// Same gate and travel steps as level3Pressed, but loads "Room_20".
    /// </summary>
    public void level20Pressed()
    {
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_902") == 1)
        {
            if (PlayerPrefs.GetInt("FoundWayBack") == 0)
            {
                kartaCanvas.pressedSwitch();
                monolog.incomingText(1, 1);
            }
            else
            {
                PlayerPrefs.SetInt("WhatPosition", 0);
                GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
                SceneManager.LoadScene("Room_20");
            }
        }
        else
        {
            PlayerPrefs.SetInt("WhatPosition", 0);
            GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
            SceneManager.LoadScene("Room_20");
        }


    }
    /// <summary>
    /// Same gate and travel steps as level3Pressed, but loads "Room_24".
    /// </summary>
    public void level24Pressed()
    {
       
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_902") == 1)
        {
            if (PlayerPrefs.GetInt("FoundWayBack") == 0)
            {
                kartaCanvas.pressedSwitch();
                monolog.incomingText(1, 1);
            }
            else
            {
                PlayerPrefs.SetInt("WhatPosition", 0);
                GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
                SceneManager.LoadScene("Room_24");
            }
        }
        else
        {
            PlayerPrefs.SetInt("WhatPosition", 0);
            GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
            SceneManager.LoadScene("Room_24");
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}

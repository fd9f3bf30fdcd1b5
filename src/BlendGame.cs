/*
 * Keeps ingredient counts for a bottle or a gas glass as a seven-character digit string in
 * PlayerPrefs: positions 1 to 6 each hold one count shown in the top ingredients UI, and position
 * 0 is never read here. Start picks the PlayerPrefs key and a proximity distance from the
 * gasifikation and fromInventory flags, and seeds "1000000" when the stored string is empty. After
 * a 0.1 second delay it finds the main camera and fills the UI through updateFirst. Update then
 * toggles monolog panels about once a second, pressedAButton (also reachable by SendMessage from
 * button objects) raises a count, and reset zeroes the counts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BlendGame : MonoBehaviour
{
    /// <summary>
    /// Prefab spawned at droppPosition for every press whose id is not 7, even when the count does
    /// not change.
    /// </summary>
    public GameObject droppe;
    public GameObject droppPosition;
    public GameObject cam;
    /// <summary>
    /// Cached copy of the IngredientsInBottle string, kept in step with PlayerPrefs by
    /// pressedAButton; updateFirst reads indexes 1 to 6 from it without reloading.
    /// </summary>
    string bottleIngredients;
    /// <summary>
    /// Reloaded from PlayerPrefs on every updateFirst call, so counts written by other objects show
    /// up on the next refresh.
    /// </summary>
    string gasIngredients;

    /// <summary>
    /// Time of the last Update pass; Update does its work only once more than one second has passed
    /// since this value, then resets it.
    /// </summary>
    float tid;
    /// <summary>
    /// Together with fromInventory this selects the mode: neither flag set means bottle, only
    /// gasifikation means gas glass, and fromInventory means bottle whatever gasifikation says.
    /// </summary>
    public bool gasifikation;
    /// <summary>
    /// When true, Update leaves monolog panel 3 open even while the inventory and question area are
    /// closed.
    /// </summary>
    public bool ignoreInventoryClose;
    public GameObject table;
    /// <summary>
    /// Distance to the table inside which panels open: 2 for both bottle modes, 0.5 for the gas
    /// glass.
    /// </summary>
    float dist;
    public bool fromInventory;
    public GameObject buttonExplosion;
    // Start is called before the first frame update
    void Start()
    {
        // fromInventory is tested last but excludes the first two branches, so it wins over
        // gasifikation.
        if(gasifikation == false && fromInventory == false)//bottle
        {
            dist = 2f;
            // PlayerPrefs.GetString returns an empty string for a missing key, so a first run
            // stores "1000000", which shows all six counts as zero.
            if(PlayerPrefs.GetString("IngredientsInBottle").Length == 0)
            {
                Debug.Log("Bottle Is Empty, creating Slots");
                PlayerPrefs.SetString("IngredientsInBottle", "1000000");

                bottleIngredients = PlayerPrefs.GetString("IngredientsInBottle");
            }
            else
            {
                bottleIngredients = PlayerPrefs.GetString("IngredientsInBottle");
            }
            // The camera lookup is delayed, and updateFirst needs cam, so the UI is filled only
            // once it runs.
            Invoke("findCameraSoon", 0.1f);

            tid = Time.time;
        }
        else if(gasifikation == true && fromInventory == false)
        {
            dist = 0.5f;
            if(PlayerPrefs.GetString("IngredientsInGasifikation").Length == 0)
            {
                Debug.Log("GasGlas Is Empty, creating Slots");
                PlayerPrefs.SetString("IngredientsInGasifikation", "1000000");

                gasIngredients = PlayerPrefs.GetString("IngredientsInGasifikation");
            }
            else
            {
                gasIngredients = PlayerPrefs.GetString("IngredientsInGasifikation");
            }
            Invoke("findCameraSoon", 0.1f);

            tid = Time.time;
        }
        else if(fromInventory == true)
        {
            Debug.Log("loading from inventory bottle");
            dist = 2f;
            if(PlayerPrefs.GetString("IngredientsInBottle").Length == 0)
            {
                Debug.Log("Bottle Is Empty, creating Slots");
                PlayerPrefs.SetString("IngredientsInBottle", "1000000");

                bottleIngredients = PlayerPrefs.GetString("IngredientsInBottle");
            }
            else
            {
                bottleIngredients = PlayerPrefs.GetString("IngredientsInBottle");
            }
            Invoke("findCameraSoon", 0.1f);

            tid = Time.time;
        }

        

        // Setting tid here holds off the first Update pass for a second, by which time
        // findCameraSoon has assigned cam; Update dereferences cam and would fail while it is
        // still null.
        tid = Time.time;
    }

    /// <summary>
    /// This method and the one after it change only whether the explosion button's collider is
    /// enabled.
    /// </summary>
    public void explosionInPlace()
    {
        buttonExplosion.GetComponent<Collider>().enabled = true;
    }
    public void explisionNotInPlace()
    {
        buttonExplosion.GetComponent<Collider>().enabled = false;
    }

    public void findCameraSoon()
    {
        // updateFirst is called right after the lookup so the panel shows the stored counts as
        // soon as the camera is known.
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        updateFirst();
    }

    // Update is called once per frame
    void Update()
    {
        // Throttles every check below to roughly once per second rather than every frame.
        if(Time.time > tid + 1)
        {
           // GetInt returns 0 for a missing key, so until the flag is set to 1 panel 1 stays
           // closed in Room_5; values other than 0 or 1 match neither branch.
           if(PlayerPrefs.GetInt("ThisGameIsDone_ID_503") == 1)
            {
                if(SceneManager.GetActiveScene().name == "Room_5")
                {
                    // Panel 1 opens while the camera is within dist of the table and closes once
                    // it leaves, rechecked each pass.
                    if(Vector3.Distance(cam.transform.position,table.transform.position) < dist)
                    {
                        cam.GetComponent<CameraScript>().GetComponent<MonologScript>().pleaseActivate(1);
                    }
                    else
                    {
                        cam.GetComponent<CameraScript>().GetComponent<MonologScript>().pleaseDeActivate(1);
                    }
                }
            }else if(PlayerPrefs.GetInt("ThisGameIsDone_ID_503") == 0)
            {
                if(SceneManager.GetActiveScene().name == "Room_5")
                {
                    cam.GetComponent<CameraScript>().GetComponent<MonologScript>().pleaseDeActivate(1);
                }
            }

            // In ThirdRoom only gas glass instances react, and only after Room_5 has been visited.
            if(SceneManager.GetActiveScene().name == "ThirdRoom")
            {
                if(PlayerPrefs.GetInt("Visited_Room_5") == 1)
                {
                    if(gasifikation == true)
                    {
                        // In ThirdRoom the gas glass panel is opened and refreshed whenever the
                        // player is near, so counts written elsewhere show up.
                        if(Vector3.Distance(cam.transform.position,table.transform.position) < dist)
                        {
                            cam.GetComponent<CameraScript>().GetComponent<MonologScript>().pleaseActivate(2);
                            updateFirst();
                        }
                        else
                        {
                            cam.GetComponent<CameraScript>().GetComponent<MonologScript>().pleaseDeActivate(2);
                        }
                    }
                }


            }

            // Panel 3 is closed whenever neither the inventory nor the question area is showing.
            if(cam.GetComponent<CameraScript>().inventoryIsActive == false && cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().questionArea.gameObject.activeSelf == false)
            {

                if(ignoreInventoryClose == false)
                {
                    cam.GetComponent<CameraScript>().GetComponent<MonologScript>().pleaseDeActivate(3);
                }

                
            }

            tid = Time.time;
        }
    }

    /// <summary>
    /// Writes "1000000" back under the mode's key and sets all six texts to "0" directly rather
    /// than reading the string again.
    /// </summary>
    public void reset()
    {
         if(gasifikation == false && fromInventory == false)
        {
            PlayerPrefs.SetString("IngredientsInBottle", "1000000");

            bottleIngredients = PlayerPrefs.GetString("IngredientsInBottle");

            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().flameText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().ballText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().cloverText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().triangleText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().linesText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().ballsText.text = "0";
        }
        else if(gasifikation == true && fromInventory == false)
        {
            PlayerPrefs.SetString("IngredientsInGasifikation", "1000000");

            bottleIngredients = PlayerPrefs.GetString("IngredientsInGasifikation");

            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().flameText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().ballText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().cloverText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().triangleText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().linesText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().ballsText.text = "0";
        }
        else if(fromInventory == true)
        {
            PlayerPrefs.SetString("IngredientsInBottle", "1000000");

            bottleIngredients = PlayerPrefs.GetString("IngredientsInBottle");

            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().flameText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().ballText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().cloverText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().triangleText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().linesText.text = "0";
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().ballsText.text = "0";
        }
    }

    /// <summary>
    /// Copies characters 1 to 6 into the flame, ball, clover, triangle, lines and balls texts in
    /// that order; for example "1302000" shows flame 3, ball 0, clover 2 and zeros for the rest.
    /// The string must hold at least seven characters or indexing throws.
    /// </summary>
    public void updateFirst()
    {
        if(gasifikation == false && fromInventory == false)
        {
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().flameText.text = bottleIngredients[1].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().ballText.text = bottleIngredients[2].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().cloverText.text = bottleIngredients[3].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().triangleText.text = bottleIngredients[4].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().linesText.text = bottleIngredients[5].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().ballsText.text = bottleIngredients[6].ToString();
        }
        else if(gasifikation == true && fromInventory == false)
        {
            // Unlike the bottle branches, this one reloads the string first, which is what lets
            // the ThirdRoom refresh in Update pick up outside changes.
            gasIngredients = PlayerPrefs.GetString("IngredientsInGasifikation");

             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().flameText.text = gasIngredients[1].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().ballText.text = gasIngredients[2].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().cloverText.text = gasIngredients[3].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().triangleText.text = gasIngredients[4].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().linesText.text = gasIngredients[5].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().ballsText.text = gasIngredients[6].ToString();
        }
        else if(fromInventory == true)
        {
            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().flameText.text = bottleIngredients[1].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().ballText.text = bottleIngredients[2].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().cloverText.text = bottleIngredients[3].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().triangleText.text = bottleIngredients[4].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().linesText.text = bottleIngredients[5].ToString();
             cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().ballsText.text = bottleIngredients[6].ToString();

        }
    }

    /// <summary>
    /// id_ 1 to 6 selects a slot, and 7 opens the question area instead of adding an ingredient.
    /// </summary>
    public void pressedAButton(int id_)
    {
        // Only a plain bottle instance changes counts; gas glass and inventory instances fall to
        // the final else.
        if(fromInventory == false && gasifikation == false)
        {
            if(id_ != 7)
            {
                Instantiate(droppe, droppPosition.transform.position, Quaternion.identity);
            }




            // Counts change only after ThisGameIsDone_ID_503 is 1; before that a press spawns a
            // drop and nothing else.
            if(PlayerPrefs.GetInt("ThisGameIsDone_ID_503") == 1)
            {


                if(id_ != 7)
                {
                    // Each slot is a single character, so Substring(id_, 1) reads exactly one
                    // digit.
                    int tal = int.Parse(bottleIngredients.Substring(id_,1));
                    // The cap of 9 keeps each count to one character so the fixed positions never
                    // shift; a slot already at 9 ignores further presses.
                    if(tal < 9)
                    {
                        tal += 1;


                        

                        // Remove then Insert swaps one digit in place; from "1000000", pressing id
                        // 3 gives "100000" and then "1001000".
                        bottleIngredients = bottleIngredients.Remove(id_,1);
                        bottleIngredients = bottleIngredients.Insert(id_,tal.ToString());
                        
                        // Saved at once so later reads of the key, such as the next Start, see the
                        // new count.
                        PlayerPrefs.SetString("IngredientsInBottle", bottleIngredients);

                        // Only the text for the changed slot is updated, with the value just
                        // computed.
                        if(id_ == 1)
                        {
                            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().flameText.text = tal.ToString();
                        }
                        else if(id_ == 2)
                        {
                            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().ballText.text = tal.ToString();
                        }
                        else if(id_ == 3)
                        {
                            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().cloverText.text = tal.ToString();
                        }
                        else if(id_ == 4)
                        {
                            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().triangleText.text = tal.ToString();
                        }
                        else if(id_ == 5)
                        {
                            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().linesText.text = tal.ToString();
                        }
                        else if(id_ == 6)
                        {
                            cam.GetComponent<CameraScript>().topIngredientsUI.GetComponent<TopIngredientsUIScript>().ballsText.text = tal.ToString();
                        }
                    }

                    
                }
                else
                {
                    // id 7 after the game is done opens the middle question area.
                    cam.GetComponent<CameraScript>().middleAreaQuestionEmpty.SetActive(true);
                }
                    
            }
            else if(gasifikation == true)
            {
                cam.GetComponent<CameraScript>().middleAreaQuestionEmpty.SetActive(true);

                updateFirst();

            }

        }
        else
        {
            // For gas glass and inventory instances every press, including id 7, only opens the
            // middle question area.
            cam.GetComponent<CameraScript>().middleAreaQuestionEmpty.SetActive(true);
        }

        
    }
}

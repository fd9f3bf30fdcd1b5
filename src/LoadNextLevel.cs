/*
 * Moves the player between scenes; each instance is a door whose ID picks the scene to load. Start
 * tags some doors as level loaders only once a stored completion flag is set. loadSoon saves the
 * entry position and calls loadLevel half a second later, and loadLevel saves play time before it
 * changes the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LoadNextLevel : MonoBehaviour
{
    /// <summary>
    /// Selects the scene in loadLevel and, for IDs 1, 2, 3 and 5, the ThisGameIsDone key read in
    /// Start.
    /// </summary>
    public int ID;
    /// <summary>
    /// Written to the WhatPosition key by loadSoon before the scene changes.
    /// </summary>
    public int startPosition;
    public bool doorFromRoom11;

    void Start()
    {
        // Doors with IDs 1, 2, 3 and 5 get the LevelLoader tag only when their matching
        // ThisGameIsDone key is 1; doors with any other ID keep the tag set on the object.
        if(ID == 1){
            if(PlayerPrefs.GetInt("ThisGameIsDone_ID_203") == 1){
                transform.tag = "LevelLoader";
            }
        }

        else if(ID == 2){
            if(PlayerPrefs.GetInt("ThisGameIsDone_ID_304") == 1){
                transform.tag = "LevelLoader";
            }
        }

        else if(ID == 3){
            if(PlayerPrefs.GetInt("ThisGameIsDone_ID_309") == 1){
                transform.tag = "LevelLoader";
            }
        }

        else if(ID == 5){
            if(PlayerPrefs.GetInt("ThisGameIsDone_ID_405") == 1){
                transform.tag = "LevelLoader";
            }
        }
    }

    public void loadLevel(){
        // Play time is saved before leaving, and this needs an object tagged HowMuchPlayed in the
        // scene.
        GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
        // IDs do not follow room numbers: for example, 14 loads Room_17 and 15 loads Room_16. An
        // ID outside 0 to 24 loads nothing.
        if(ID == 1){
            SceneManager.LoadScene("ThirdRoom");
        }

        else if(ID == 2){
            SceneManager.LoadScene("FourthScene");
        }

        else if(ID == 3){
            SceneManager.LoadScene("Room_5");
        }

        else if(ID == 4){
            SceneManager.LoadScene("Room_6");
        }

        else if(ID == 5){
            SceneManager.LoadScene("Room_7");
        }

        else if(ID == 6){
            SceneManager.LoadScene("Room_8");
            
        }

        else if(ID == 0){
            SceneManager.LoadScene("First_Scene");
        }
        else if(ID == 7){
            SceneManager.LoadScene("Room_9");
        }
        else if(ID == 8){
            // Only a door with doorFromRoom11 set records FoundWayBack before it loads Room_10.
            if(doorFromRoom11){
                PlayerPrefs.SetInt("FoundWayBack", 1);
            }
            SceneManager.LoadScene("Room_10");

        }
        else if(ID == 9){
            SceneManager.LoadScene("Room_11");

        }
        else if(ID == 10){
            SceneManager.LoadScene("Room_12");

        }
        else if(ID == 11){
            SceneManager.LoadScene("Room_13");

        }
        else if(ID == 12){
            SceneManager.LoadScene("Room_14");

        }
        else if(ID == 13){
            SceneManager.LoadScene("Room_15");

        }
        else if(ID == 14){
            SceneManager.LoadScene("Room_17");

        }
        else if(ID == 15){
            SceneManager.LoadScene("Room_16");

        }
        else if(ID == 16){
            SceneManager.LoadScene("Room_19");

        }
        else if(ID == 17){
            SceneManager.LoadScene("Room_18");

        }

        else if(ID == 18){
            SceneManager.LoadScene("Second_MiddleRoom_Scene");

        }

        else if(ID == 19){
            SceneManager.LoadScene("Room_20");

        }

        else if(ID == 20){
            SceneManager.LoadScene("Room_22");

        }

        else if(ID == 21){
            SceneManager.LoadScene("Room_24");

        }

        else if(ID == 22){
            SceneManager.LoadScene("Room_23");

        }

        else if(ID == 23){
            SceneManager.LoadScene("Room_21");

        }

        else if(ID == 24){
            SceneManager.LoadScene("Room_1");

        }
    }

    public void loadSoon(){
        PlayerPrefs.SetInt("WhatPosition", startPosition);

        // The scene loads after 0.5 s. Calling loadLevel directly skips storing the start
        // position.
        Invoke("loadLevel", 0.5f);

    }
}

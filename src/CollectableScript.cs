/*
 * Keeps a pickup's collected state in PlayerPrefs under a key built from its ID. On scene start it
 * hides or disables the object if it was already collected, unless the "Reset" flag is 1, in which
 * case it clears that key instead. SaveThatYouPickedMe writes the collected flag and runs side
 * effects that depend on the ID: it moves the camera, changes the tag, clears other games' done
 * flags, and calls triggerHarley depending on the scene. makeSureImActive only sets a flag, and
 * Update acts on it later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CollectableScript : MonoBehaviour
{

    public int ID = 0;

    private bool shouldIBeActive = false; 

    public bool specialEmptyBottle; 
    public bool specialFoldableObject;
    public GameObject keyForFoldable;
    // Use this for initialization
    void Start()
    {
        if(PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("Collected_ID_" + ID.ToString(), 0);
        }
        else if (PlayerPrefs.GetInt("Collected_ID_" + ID.ToString()) == 1)
        {
            // Collected objects with an ID other than 18, or any marked specialEmptyBottle, are
            // hidden. ID 17 only loses its renderer, so its collider and scripts keep working. All
            // others are deactivated entirely.
            if (ID != 18 || specialEmptyBottle)
            {
                if(ID == 17)
                {
                    gameObject.GetComponent<MeshRenderer>().enabled = false;
                }
                else {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                // A collected, non-special ID 18 stays visible with its collider off if game 315
                // is done. Otherwise only its mesh is hidden.
                if (ID == 18 && PlayerPrefs.GetInt("ThisGameIsDone_ID_315") == 1)
                {
                    gameObject.GetComponent<Collider>().enabled = false; 
                }
                else
                {
                    gameObject.GetComponent<MeshRenderer>().enabled = false;
                }
            }
        }
        else
        {
            // A foldable that is not yet collected starts invisible, and picking it up turns its
            // renderer back on.
            if(specialFoldableObject)
            {
                gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }

    public GameObject triggerHarley;

    // Update is called once per frame
    void Update()
    {
        // Update runs only on an active object, so this flag takes effect once something else has
        // activated it. It is then cleared so it acts once.
        if (shouldIBeActive)
        {
            gameObject.SetActive(true);
            shouldIBeActive = false; 
        }
    }

    public void makeSureImActive()
    {
        shouldIBeActive = true; 
    }

    public void SaveThatYouPickedMe()
    {
        PlayerPrefs.SetInt("Collected_ID_" + ID.ToString(), 1);

        if (ID == 2)
        {
            Vector3 missionStufftoGo = new Vector3(-1.2458f, 1.4470f, -2.8431f);
            Vector3 newRotation = new Vector3(56.564f, 180, 0);

            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().moveCameraToThisPositionMethod(missionStufftoGo, newRotation);
        }

        if(ID == 17)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_503", 0);
            transform.tag = "LiquidContainer";
        }

        // After their own key is saved, non-special IDs 19 to 21 become 18, so any later save from
        // this instance writes the key for 18.
        if (ID == 18 || ID == 19 || ID == 20 || ID == 21)
        {
            if(!specialEmptyBottle)
            {
                PlayerPrefs.SetInt("ThisGameIsDone_ID_315", 0);
                ID = 18;
            }
        }

        if(specialFoldableObject)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = true;
        }

        if(triggerHarley != null)
        {
            // Only "Room_17" and "Room_11" react, so in any other scene triggerHarley does
            // nothing.
            if (SceneManager.GetActiveScene().name == "Room_17")
            {
                triggerHarley.GetComponent<FloatingOrbScript>().moveInToPlace();
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().pickedUpNote(14, false);
                PlayerPrefs.SetInt("MetHarley", 1);
            }
            else if (SceneManager.GetActiveScene().name == "Room_11")
            {
                triggerHarley.GetComponent<FloatingOrbScript>().moveInToPlaceRoom_11();
                PlayerPrefs.SetInt("MetApophis", 1);
            }
        }

        if(ID == 36)
        {
            PlayerPrefs.SetInt("AskForReview", 1);
        }
    }
}

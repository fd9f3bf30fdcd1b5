/*
 * Handles the yes/no dialog for emptying a bottle. Yes resets the blend game of the current scene,
 * found by a different object name in each scene, or resets an inventory bottle through
 * TopIngredientsUIScript, then hides the dialog. No simply hides it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EmptyBottleScript : MonoBehaviour
{
    public bool fromInventory;
    public GameObject topIngredientsUI;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void yesPress()
    {
        // Scene-bound bottles apply only in ThirdRoom and Room_5. In any other scene with
        // fromInventory false, Yes does nothing and the dialog stays open.
        if(SceneManager.GetActiveScene().name == "ThirdRoom" && !fromInventory)//not from inventory
        {
            GameObject.Find("LiquidContainer").GetComponent<BlendGame>().reset();
            gameObject.SetActive(false);
        }
        else if(SceneManager.GetActiveScene().name == "Room_5" && !fromInventory)
        {
            GameObject.Find("BlendGame").GetComponent<BlendGame>().reset();
            gameObject.SetActive(false);
        }
        else if(fromInventory)
        {
            topIngredientsUI.GetComponent<TopIngredientsUIScript>().resetBottleFromInventory();
            gameObject.SetActive(false);
        }
    }

    public void noPress()
    {
        gameObject.SetActive(false);
    }

    public void resetBottleFromInventory()
    {

    }
}

/*
 * Handles the bottle buttons. emptyBottle either sends button code 7 to a blend game picked by
 * scene name or, when frominventory is set, opens questionArea and flags its EmptyBottleScript.
 * resetBottleFromInventory stores the bottle string, zeroes six counters and, one second later,
 * calls pleaseDeActivate(3) on the MonologScript on cam.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TopIngredientsUIScript : MonoBehaviour {
    public Text flameText, ballText, ballsText, linesText, cloverText, triangleText;
    public bool frominventory;
    public GameObject questionArea, cam;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void emptyBottle() {
        // In other scenes with frominventory false, nothing happens.
        if (SceneManager.GetActiveScene().name == "Room_5" && !frominventory) {
            GameObject bend = GameObject.Find("BlendGame");
            bend.SendMessage("pressedAButton", 7);
        }
        if (SceneManager.GetActiveScene().name == "ThirdRoom" && !frominventory)
        {
            GameObject bend = GameObject.Find("LiquidContainer");
            bend.GetComponent<BlendGame>().pressedAButton(7);
        }

        if (frominventory) {
            Debug.Log("resets container from inventory");
            questionArea.SetActive(true);
                questionArea.GetComponent<EmptyBottleScript>().fromInventory = true;
        }
    }

    public void resetTheBottle() {

    }

    public void resetBottleFromInventory() {
        // Concatenating with an empty string stores the text "1000000".
        PlayerPrefs.SetString("IngredientsInBottle", 1000000 + "");
        flameText.text = "0";
        ballText.text = "0";
        cloverText.text = "0";
        triangleText.text = "0";
        linesText.text = "0";
        ballsText.text = "0";
        // Invoke uses the method name, so renaming CloseTopInASec silently cancels the delayed
        // call.
        Invoke("CloseTopInASec", 1f);
    }

    public void CloseTopInASec() {
        cam.GetComponent<MonologScript>().pleaseDeActivate(3);
    }
}

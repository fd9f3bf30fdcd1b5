/*
 * Toggles an in-game settings overlay. One press shows the background with its menu and resume
 * buttons, stops the camera script and hides the karta object; the next press reverses all of
 * that, and the menu button loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingsInGameScript : MonoBehaviour {

    public GameObject settingsBackGround;
    public GameObject menuButton;
    public GameObject resumeButton;
    public GameObject cam;
    public GameObject karta;

	// Use this for initialization
	void Start () {
		
	}

    public void pressedSettings()
    {

        // The new state is the inverse of the background's current one, so the buttons, camera and
        // karta are set to follow the background.
        bool yep = !settingsBackGround.activeSelf;

        settingsBackGround.SetActive(yep);
        menuButton.SetActive(yep);
        resumeButton.SetActive(yep);

        cam.GetComponent<CameraScript>().enabled = !yep;

        karta.SetActive(!yep);
    }

    public void pressedMenu()
    {
        SceneManager.LoadScene("Menu");
    }

}

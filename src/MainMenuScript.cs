/*
 * Drives the title menu. On start it reads saved preferences to decide whether Resume is shown and
 * to label the music, ambient, sound effect, swoosh and hint toggles, writing defaults on first
 * launch. Button handlers flip those preferences and show the credits. Pressing options or back
 * swaps the main buttons and the option buttons through a frame-counted flip animation that Update
 * runs in four phases sharing one counter. Starting a new game over an existing save first asks
 * for confirmation, then wipes PlayerPrefs except the settings and seeds fresh progress keys.
 * Scene loads are delayed two seconds behind a fade using Invoke.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {
    public GameObject startNewButton, resumeButton, optionsButton, musicButton, sfxButton, ambientButton, backButton, swooshButton, creditsButton, hintbutton;
    public FadeInVignette fader;

    /// <summary>
    /// Build index of the scene to resume, filled by resumeGame from the saved room before
    /// LoadMyOldGame uses it.
    /// </summary>
    private int startStartScene;
    /// <summary>
    /// Steps of a touch gesture tracked in Update; each flag needs the previous one, so the order
    /// must be four fingers, then three, then two, then one lifting.
    /// </summary>
    private bool fingers4, fingers3, fingers2, fingers1;
    
    /// <summary>
    /// moving blocks option and back presses while an animation phase runs; the rotate flags select
    /// which phase Update advances. areyousure records that overwriting an existing save was
    /// confirmed.
    /// </summary>
    private bool startRotateButtons, rotateSoundButtons, rotateBack, rotateTheOthers, moving, areyousure;

    public GameObject jalrivo, introText, startbutton, tidningBack, noiamnotsure, yesiamsure, areyousureText;

    /// <summary>
    /// counter counts frames within the current animation phase and is shared by all four phases;
    /// gameStatus caches GameExists as read in Start.
    /// </summary>
    private int counter, gameStatus;

    public GameObject credits;
    
    void Start()
    {
        // GetInt returns 0 for a missing key, so on a fresh install no save exists and Resume
        // stays hidden.
        gameStatus = PlayerPrefs.GetInt("GameExists");
        if (gameStatus != 1) resumeButton.SetActive(false);

        // Defaults are written only while the first-launch marker is missing; later launches keep
        // the player's choices.
        if (PlayerPrefs.GetInt("FirstStarted") != 1)
        {
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.SetInt("Ambient", 1);
            PlayerPrefs.SetInt("SFX", 1);
            PlayerPrefs.SetInt("Swoosh", 1);
            PlayerPrefs.SetInt("Hints", 0);
        }
        PlayerPrefs.SetInt("FirstStarted", 1);

        int myInt = PlayerPrefs.GetInt("Music");
        if (myInt == 1) musicButton.GetComponent<Text>().text = "Music ON";
        else
        {
            musicButton.GetComponent<Text>().text = "Music OFF";
            // Music OFF also silences the player at once, so an object tagged Music with a
            // MusicScript must be present in this scene.
            GameObject.FindGameObjectWithTag("Music").GetComponent<MusicScript>().deactivate();
        }

        int myInt2 = PlayerPrefs.GetInt("Ambient");
        if (myInt2 == 1) ambientButton.GetComponent<Text>().text = "Ambient ON";
        else
        {
            ambientButton.GetComponent<Text>().text = "Ambient OFF";
            GameObject.FindGameObjectWithTag("Ambient").GetComponent<AmbientSoundsScript>().deactivate();
        }

        int myInt3 = PlayerPrefs.GetInt("SFX");
        if (myInt3 == 1) sfxButton.GetComponent<Text>().text = "SoundFX ON";
        else sfxButton.GetComponent<Text>().text = "SoundFX OFF";

        int myInt4 = PlayerPrefs.GetInt("Swoosh");
        if (myInt4 == 1) swooshButton.GetComponent<Text>().text = "CameraSwoosh ON";
        else swooshButton.GetComponent<Text>().text = "CameraSwoosh OFF";

        int myInt5 = PlayerPrefs.GetInt("Hints");
        if (myInt5 == 1) hintbutton.GetComponent<Text>().text = "Hints ON";
        else hintbutton.GetComponent<Text>().text = "Hints OFF";
    }

    public void tryleg1()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.calledor.legacythelostpyramid");
    }

    public void clickedLegacy3()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.calledor.legacyhidden");
    }

    /// <summary>
    /// Any stored value other than 1 counts as off, so the first press turns hints on.
    /// </summary>
    public void hintsPress()
    {
        int myInt = PlayerPrefs.GetInt("Hints");
        if (myInt != 1)
        {
            hintbutton.GetComponent<Text>().text = "Hints ON";
            PlayerPrefs.SetInt("Hints", 1);

        }
        else
        {
            hintbutton.GetComponent<Text>().text = "Hints OFF";
            PlayerPrefs.SetInt("Hints", 0);
        }
    }

    /// <summary>
    /// Restores the main buttons, with Resume shown only when a save existed at start.
    /// </summary>
    public void closePressedCredits()
    {
        startNewButton.SetActive(true);
        if (gameStatus == 1) resumeButton.SetActive(true);
        optionsButton.SetActive(true);
    }

    public void openPressedCredits()
    {
        credits.GetComponent<Credits>().startCredits();
        // Acts as a toggle: whether New Game is active decides if the main buttons are hidden for
        // the credits or brought back.
        if (startNewButton.activeSelf == true)
        {
            startNewButton.SetActive(false);
            resumeButton.SetActive(false);
            optionsButton.SetActive(false);
        }
        else
        {
            startNewButton.SetActive(true);
            if (gameStatus == 1) resumeButton.SetActive(true);
            optionsButton.SetActive(true);
        }
    }

    public void activateAfterCredits()
    {
        startNewButton.SetActive(true);
        if (gameStatus == 1) resumeButton.SetActive(true);
        optionsButton.SetActive(true);
    }

    /// <summary>
    /// Starts the main-to-options flip and is ignored while an animation runs. counter is not reset
    /// here; it relies on the last phase having left it at 0.
    /// </summary>
    public void pressedOptionButton()
    {
        if (!moving)
        {
            startRotateButtons = true;
            moving = true;
            creditsButton.SetActive(false);
            hintbutton.SetActive(true);
        }
    }

    void Update()
    {
        // Escape quits the app straight from the menu.
        if (Input.GetKeyDown(KeyCode.Escape)) Application.Quit();

        // Each step needs an exact touch count, the highest-index touch ending in this frame and
        // the previous step's flag; lifting one finger of four, then of three, then of two, then
        // the last shows jalrivo.
        if (Input.touchCount > 0)
        {
            if (Input.touchCount == 4 && Input.GetTouch(3).phase == TouchPhase.Ended) fingers4 = true;
            else if (Input.touchCount == 3 && Input.GetTouch(2).phase == TouchPhase.Ended && fingers4) fingers3 = true;
            else if (Input.touchCount == 2 && Input.GetTouch(1).phase == TouchPhase.Ended && fingers3) fingers2 = true;
            else if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended && fingers2)
            {
                fingers1 = true;
                Debug.Log("Play JALRIVO");
                jalrivo.SetActive(true);
            }
        }
        
        // Phase 1 of opening options: the main buttons turn 2 degrees per frame about X, so after
        // 45 frames they have turned 90 degrees and stand edge-on. Timing counts frames, not
        // seconds, so it runs faster at higher frame rates.
        if (startRotateButtons)
        {
            startNewButton.transform.Rotate(2, 0, 0);
            resumeButton.transform.Rotate(2, 0, 0);
            optionsButton.transform.Rotate(2, 0, 0);
            counter++;
            if (counter == 45)
            {
                counter = 0;
                // The option buttons are turned 90 degrees and shown so they start edge-on; then
                // the main buttons are hidden and phase 2 begins.
                swooshButton.transform.Rotate(90, 0, 0);
                swooshButton.SetActive(true);
                sfxButton.transform.Rotate(90, 0, 0);
                sfxButton.SetActive(true);
                musicButton.transform.Rotate(90, 0, 0);
                musicButton.SetActive(true);
                ambientButton.transform.Rotate(90, 0, 0);
                ambientButton.SetActive(true);
                backButton.transform.Rotate(90, 0, 0);
                backButton.SetActive(true);
                startNewButton.SetActive(false);
                resumeButton.SetActive(false);
                optionsButton.SetActive(false);
                rotateSoundButtons = true;
                startRotateButtons = false;
            }
        }

        if (rotateSoundButtons)
        {
            swooshButton.transform.Rotate(-2, 0, 0);
            musicButton.transform.Rotate(-2, 0, 0);
            sfxButton.transform.Rotate(-2, 0, 0);
            ambientButton.transform.Rotate(-2, 0, 0);
            backButton.transform.Rotate(-2, 0, 0);
            // The hidden main buttons turn -90 degrees each frame; over 45 frames that is -4050
            // degrees, which equals -90 modulo 360, so they end at the angle they had before phase
            // 1.
            startNewButton.transform.Rotate(-90, 0, 0);
            resumeButton.transform.Rotate(-90, 0, 0);
            optionsButton.transform.Rotate(-90, 0, 0);
            counter++;
            // Opening ends once the option buttons have turned back 90 degrees to face the camera;
            // clearing moving lets Back be pressed.
            if (counter == 45)
            {
                rotateSoundButtons = false;
                counter = 0;
                moving = false;
            }
        }

        // Phase 3, started by pressedBack: the option buttons turn 2 degrees per frame until they
        // are edge-on after 45 frames, mirroring phase 1.
        if (rotateBack)
        {
            swooshButton.transform.Rotate(2, 0, 0);
            backButton.transform.Rotate(2, 0, 0);
            musicButton.transform.Rotate(2, 0, 0);
            sfxButton.transform.Rotate(2, 0, 0);
            ambientButton.transform.Rotate(2, 0, 0);
            counter++;
            if (counter == 45)
            {
                counter = 0;
                // The main buttons are turned edge-on and shown; Resume is turned and shown only
                // when a save existed at start.
                startNewButton.transform.Rotate(90, 0, 0);
                startNewButton.SetActive(true);
                if (gameStatus == 1)
                {
                    resumeButton.transform.Rotate(90, 0, 0);
                    resumeButton.SetActive(true);
                }
                optionsButton.transform.Rotate(90, 0, 0);
                optionsButton.SetActive(true);

                swooshButton.SetActive(false);
                backButton.SetActive(false);
                musicButton.SetActive(false);
                sfxButton.SetActive(false);
                ambientButton.SetActive(false);
                // The hidden option buttons are turned back 90 degrees to their resting angle,
                // ready for the next time options open.
                backButton.transform.Rotate(-90, 0, 0);
                musicButton.transform.Rotate(-90, 0, 0);
                sfxButton.transform.Rotate(-90, 0, 0);
                ambientButton.transform.Rotate(-90, 0, 0);
                swooshButton.transform.Rotate(-90, 0, 0);
                rotateTheOthers = true;
                rotateBack = false;
            }
        }

        // Phase 4: the main buttons turn back 2 degrees per frame for 45 frames to face the
        // camera, then input is unlocked.
        if (rotateTheOthers)
        {
            startNewButton.transform.Rotate(-2, 0, 0);
            resumeButton.transform.Rotate(-2, 0, 0);
            optionsButton.transform.Rotate(-2, 0, 0);
            counter++;
            if (counter == 45)
            {
                rotateTheOthers = false;
                counter = 0;
                moving = false;
            }
        }
    }
    
    public void pressedBack()
    {
        if (!moving)
        {
            // counter is reset before the back animation starts, unlike in the options press.
            counter = 0;
            rotateBack = true;
            moving = true;
            creditsButton.SetActive(true);
            hintbutton.SetActive(false);
        }
    }

    /// <summary>
    /// Setting areyousure before calling startNewGame makes it skip the confirmation branch and
    /// start the game.
    /// </summary>
    public void pressedyes()
    {
        areyousure = true;
        areyousureText.SetActive(false);
        yesiamsure.SetActive(false);
        noiamnotsure.SetActive(false);
        startNewButton.SetActive(true);
        optionsButton.SetActive(true);
        startNewGame();
    }

    public void pressedno()
    {
        areyousureText.SetActive(false);
        yesiamsure.SetActive(false);
        noiamnotsure.SetActive(false);
        startNewButton.SetActive(true);
        optionsButton.SetActive(true);
    }

    /// <summary>
    /// With an existing save, the first call only shows the yes/no prompt; pressedyes then calls
    /// back in to do the reset.
    /// </summary>
    public void startNewGame()
    {
        if (PlayerPrefs.GetInt("GameExists") == 1 && !areyousure)
        {
            areyousureText.SetActive(true);
            yesiamsure.SetActive(true);
            noiamnotsure.SetActive(true);
            startNewButton.SetActive(false);
            optionsButton.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("GameExists") != 1 || areyousure)
        {

            // The settings are read first because DeleteAll below erases every key, including the
            // save and the options.
            int mySFXOption = PlayerPrefs.GetInt("SFX");
            int myAmbientOption = PlayerPrefs.GetInt("Ambient");
            int myMusicOption = PlayerPrefs.GetInt("Music");
            int mySwooshOption = PlayerPrefs.GetInt("Swoosh");
            int hints = PlayerPrefs.GetInt("Hints");

            PlayerPrefs.DeleteAll();

            PlayerPrefs.SetInt("SFX", mySFXOption);
            PlayerPrefs.SetInt("Ambient", myAmbientOption);
            PlayerPrefs.SetInt("Music", myMusicOption);
            PlayerPrefs.SetInt("Swoosh", mySwooshOption);
            PlayerPrefs.SetInt("FirstStarted", 1);
            PlayerPrefs.SetInt("Hints", hints);

            // After the wipe, the progress keys below are given fixed starting values.
            string myString = "X11000000000000000000000000000000000000000000000000";
            PlayerPrefs.SetString("CollectedItems", myString);

            string myString2 = "X10000000000000";
            PlayerPrefs.SetString("collectedNotes", myString2);

            string myString3 = "X1000000000";
            PlayerPrefs.SetString("collectedLetters", myString3);
            PlayerPrefs.SetString("IngredientsInGasifikation", "X000000");
            // Uses the same key pattern as MathBox, so a MathBox whose myPuzzleID is 503 starts
            // out already solved.
            PlayerPrefs.SetInt("ThisGameIsDone_ID_503", 1);

            PlayerPrefs.SetInt("GlasIsEmpty", 1);
            PlayerPrefs.SetInt("WhatPosition", 0);

            float myOtherFloat = PlayerPrefs.GetFloat("TimePlayed", 0);

            // The fade starts while GameExists and TutorialActive are being set; two seconds later
            // ShowIntroMessage lifts it and shows the intro panel.
            fader.fadeInImage();
            PlayerPrefs.SetInt("GameExists", 1);
            PlayerPrefs.SetInt("TutorialActive", 1);
            // Invoke finds the method by name, so renaming ShowIntroMessage breaks this call
            // without a compile error.
            Invoke("ShowIntroMessage", 2f);
        }
    }

    private void ShowIntroMessage()
    {
        fader.fadeOutImage();
        introText.SetActive(true);
        startbutton.SetActive(true);
        tidningBack.SetActive(true);
    }



    public void LoadNewGame()
    {
        fader.fadeInImage();
        // Loads Room_1 two seconds after the fade begins; the string must match loadIn2's name.
        Invoke("loadIn2", 2f);
    }

    public void loadIn2() {
        SceneManager.LoadScene("Room_1");
    }

    /// <summary>
    /// Loads by build index, so resumeGame must set startStartScene first; it is reached through
    /// Invoke.
    /// </summary>
    public void LoadMyOldGame()
    {
        SceneManager.LoadScene(startStartScene);
    }

    public void pressedMusic() {
        int myInt = PlayerPrefs.GetInt("Music");
        if (myInt != 1)
        {
            PlayerPrefs.SetInt("Music", 1);
            musicButton.GetComponent<Text>().text = "Music ON";
            GameObject.FindGameObjectWithTag("Music").GetComponent<MusicScript>().activate();

        }
        else
        {
            PlayerPrefs.SetInt("Music", 0);
            musicButton.GetComponent<Text>().text = "Music OFF";
            GameObject.FindGameObjectWithTag("Music").GetComponent<MusicScript>().deactivate();
        }
    }

    

    public void pressedAmbient()
    {
        int myInt = PlayerPrefs.GetInt("Ambient");
        if (myInt != 1)
        {
            PlayerPrefs.SetInt("Ambient", 1);
            ambientButton.GetComponent<Text>().text = "Ambient ON";
            // Turning ambient on calls startPlaying, not activate as the music toggle does.
            GameObject.FindGameObjectWithTag("Ambient").GetComponent<AmbientSoundsScript>().startPlaying();
            

        }
        else
        {
            ambientButton.GetComponent<Text>().text = "Ambient OFF";
            GameObject.FindGameObjectWithTag("Ambient").GetComponent<AmbientSoundsScript>().deactivate();
            PlayerPrefs.SetInt("Ambient", 0);
        }
    }

    public void pressedSFX()
    {
        int myInt = PlayerPrefs.GetInt("SFX");
        if (myInt != 1)
        {
            PlayerPrefs.SetInt("SFX", 1);
            sfxButton.GetComponent<Text>().text = "SoundFX ON";

        }
        else
        {
            PlayerPrefs.SetInt("SFX", 0);
            sfxButton.GetComponent<Text>().text = "SoundFX OFF";
            // Turning SFX off also forces the camera swoosh off; turning SFX on leaves the swoosh
            // off until it is toggled on its own.
            PlayerPrefs.SetInt("Swoosh", 0);
            swooshButton.GetComponent<Text>().text = "CameraSwoosh OFF";

        }
    }

    public void pressedSwoosh()
    {
        int myInt = PlayerPrefs.GetInt("Swoosh");
        if (myInt != 1)
        {
            PlayerPrefs.SetInt("Swoosh", 1);
            swooshButton.GetComponent<Text>().text = "CameraSwoosh ON";

        }
        else
        {
            PlayerPrefs.SetInt("Swoosh", 0);
            swooshButton.GetComponent<Text>().text = "CameraSwoosh OFF";

        }
    }

    public void resumeGame()
    {
        // The saved start position is copied into WhatPosition, and the saved room index is kept
        // for LoadMyOldGame, which runs after the two-second fade.
        int startPoint = PlayerPrefs.GetInt("SaveInstance_StartPosition");
        startStartScene = PlayerPrefs.GetInt("SaveInstance_StartRoom");
        PlayerPrefs.SetInt("WhatPosition", startPoint);
        fader.fadeInImage();
        Invoke("LoadMyOldGame", 2f);
    }
}

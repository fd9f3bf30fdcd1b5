/*
 * Drives the final double door and the ending sequence. ClickedOnMe either opens the door and
 * picks the bad or good ending from PlayerPrefs, or, when neither ApophisTrapped nor
 * ChooseBadEnding is set, turns the camera and forces a dialog with harley. While the doors swing,
 * one orb is sent to the door and camera control is switched off. Later, playApoSprite or
 * playHarleySprite shows an animation and, after a timed wait and a camera move, loads
 * Ending_Scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenFinalDoor : MonoBehaviour
{
    bool openDoor;
    bool goodEnding;
    bool badEnding;
    public GameObject door1, door2, movetothis, rotToThis;
    public GameObject apophis, harley;
    GameObject dialogController;
    GameObject cam;
    AudioSource mySource;
    /// <summary>
    /// speed is the door turn rate in degrees per second, set to 10 in Start. cum is the total
    /// turned so far.
    /// </summary>
    float speed, cum;
    public GameObject apophis_SpriteAnimation,harley_SpriteAnimation;
    /// <summary>
    /// An absolute Time.time deadline for the current sprite animation, set by playApoSprite or
    /// playHarleySprite.
    /// </summary>
    float spriteAnimationCounter;
    bool playApo_Sprite;
    bool playHarley_Sprite;
    bool moveCameraFinal;
    bool moveCameraFinalHarley;
    bool moveCamera;
    float speedFinalMoveMent;
    Vector3 corridorPosition;
    public GameObject camPositionInCorridor,camPositionHarleyFinal;
    public GameObject absolutBlack;
    
    void Start()
    {
        // Cleared on every load, so the bad ending only counts if it is set again during this
        // scene.
        PlayerPrefs.SetInt("ChooseBadEnding", 0);
        speed = 10;
        Invoke("findcam", 0.1f);
        mySource = GetComponent<AudioSource>();
        // Kept off until the doors pass 45 degrees.
        mySource.enabled = false;
        // An SFX setting of 0 mutes this source.
        if (PlayerPrefs.GetInt("SFX") == 0 && mySource != null)
        {
            mySource.volume = 0;
        }
        absolutBlack.SetActive(false);
    }

    public void findDialog()
    {
        dialogController = GameObject.FindGameObjectWithTag("DialogController");
    }

    public void findcam()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    private void Update()
    {
        if (openDoor)
        {
            door1.transform.Rotate(new Vector3(0, 0, 1)  * Time.deltaTime * speed);
            door2.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * speed);
            cum += Time.deltaTime * speed;
            // At 10 degrees per second, the doors stop after about 10.5 s.
            if (cum > 105f)
            {
                openDoor = false;
            }

            // Between 45 and 55 degrees, the chosen orb is dispatched. Clearing its ending flag
            // makes this happen only once, even though the window spans several frames.
            if (cum > 45f && cum < 55f)
            {
                mySource.enabled = true;
                if (!goodEnding && badEnding)
                {
                    apophis.GetComponent<FloatingOrbScript>().moveToDoorMethod();
                    badEnding = false;
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().myCanvas.SetActive(false);
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().enabled = false;
                }
                else if (goodEnding && !badEnding)
                {
                    harley.GetComponent<FloatingOrbScript>().moveToDoorMethod();
                    goodEnding = false;
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().myCanvas.SetActive(false);
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().enabled = false;
                }
            }
        }
        // On the apophis path, play time is saved and the screen blacks out at the 23 s deadline,
        // and the ending scene loads 5 s later.
        if(playApo_Sprite && Time.time > spriteAnimationCounter) 
        {
            GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
            absolutBlack.SetActive(true);
            Invoke("loadScene", 5f);
            playApo_Sprite = false;
        }
        // On the harley path, after 7 s the animation is hidden and the camera starts toward
        // camPositionHarleyFinal at 5 units per second.
        if (playHarley_Sprite && Time.time > spriteAnimationCounter)
        {
            harley_SpriteAnimation.SetActive(false);
            moveCameraFinal = true;
            moveCamera = false;
        }
        // Loads Ending_Scene as soon as the camera reaches corridorPosition. On the apophis path
        // the camera drifts at only 0.1 units per second, so either this arrival or the timed
        // loadScene can load the scene first.
        if (moveCameraFinal)
        {
            cam.transform.position = Vector3.MoveTowards(cam.transform.position, corridorPosition, speedFinalMoveMent*Time.deltaTime);
            if (cam.transform.position == corridorPosition)
            {
                Debug.Log("Du har klarat hela spelet. Ladda in finalScene");
                GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
                SceneManager.LoadScene("Ending_Scene");
            }
        }
        if (moveCamera)
        {
            cam.transform.position = Vector3.MoveTowards(cam.transform.position, movetothis.transform.position, 5 * Time.deltaTime);           
            cam.transform.eulerAngles = Vector3.RotateTowards(cam.transform.eulerAngles, movetothis.transform.eulerAngles, 0.1f * Time.deltaTime, 0);

            if (cam.transform.position == movetothis.transform.position && cam.transform.eulerAngles == movetothis.transform.eulerAngles)
            {
                moveCamera = false;
            }
        }
    }

    public void loadScene()
    {
        SceneManager.LoadScene("Ending_Scene");
    }

    public void playApoSprite()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().myCanvas.SetActive(false);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().enabled = false;
        apophis_SpriteAnimation.SetActive(true);
        // The blackout comes 23 s later, and the camera drift toward the corridor starts at once.
        spriteAnimationCounter = Time.time + 23f;
        playApo_Sprite = true;
        moveCameraFinal = true;
        speedFinalMoveMent = 0.1f;
        corridorPosition = camPositionInCorridor.transform.position;
    }
    public void playHarleySprite()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().myCanvas.SetActive(false);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().enabled = false;
        harley_SpriteAnimation.SetActive(true);
        // Unlike the apophis path, the camera stays still until this 7 s deadline passes.
        spriteAnimationCounter = Time.time + 7f;
        speedFinalMoveMent = 5f;
        playHarley_Sprite = true;
        corridorPosition = camPositionHarleyFinal.transform.position;
    }

    public void reset()
    {
    }

    public void ClickedOnMe()
    {
        // Nothing happens unless FinalDoorScript allows the door to open.
        if (GetComponent<FinalDoorScript>().canOpenDoor)
        {
            if (PlayerPrefs.GetInt("ApophisTrapped") == 1 || PlayerPrefs.GetInt("ChooseBadEnding") == 1)
            {
                openDoor = true;
                cam.GetComponent<CameraScript>().lastScene();
                GetComponent<FinalDoorScript>().resetTheTrailer();
                // ApophisTrapped decides the ending. A value of 0 here means the door opened only
                // through ChooseBadEnding, giving the bad ending and BadEnd 1; a value of 1 gives
                // the good ending and BadEnd 0.
                if(PlayerPrefs.GetInt("ApophisTrapped") == 0)
                {
                    badEnding = true;
                    goodEnding = false;
                    PlayerPrefs.SetInt("BadEnd",1);
                } else
                {
                    badEnding = false;
                    goodEnding = true;
                    PlayerPrefs.SetInt("BadEnd", 0);
                }
            }
            else
            {
                //kamera zoomad vy
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().rotateCameraToThis(rotToThis.transform.eulerAngles);
                // talkToHarleyForce runs 1.4 s after the camera turn starts, switching the canvas
                // and resetting the DialogController for the harley conversation.
                Invoke("talkToHarleyForce",1.4f);
            }
        }
    }
    public void talkToHarleyForce()
    {
        cam.GetComponent<CameraScript>().canvasControllerObject.GetComponent<CanvasController>().switchCanvas();
        GameObject.FindGameObjectWithTag("DialogController").GetComponent<DialogController>().resetForHarleySaving();
    }
}

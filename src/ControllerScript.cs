/*
 * Chooses a camera start point from a saved index, spawns the camera prefab there, and saves that
 * index with the scene's build index. There are three start modes. For the two final-level flags,
 * a tracked camera is spawned, and Update checks its height to call LoadNextLevel. On level 1
 * before the tutorial, the camera flies to firstLevelActualPosition with its UI and controls off,
 * then turns them back on and shows tutorial text. Otherwise it is a plain spawn. A pending
 * "AskForReview" flag sends the player to the "ReviewGame" scene after the location is saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControllerScript : MonoBehaviour
{

    public Camera mainCamera;

    public GameObject[] startObjectForCamera;

    private Vector3 startPositionThisLevel;
    private Quaternion startRotationThisLevel;

    public bool superSpecialLoadFinalLevel, superSpecialLoadFinalLevel2;

    Camera superCam;
    int startP = 0;

    // Use this for initialization
    void Start()
    {
        startP = PlayerPrefs.GetInt("WhatPosition");
        // A saved index past the end of the array falls back to 0, but a negative one is not
        // caught.
        if (startP >= startObjectForCamera.Length)
        {
            startP = 0;
        }

        if ((SceneManager.GetActiveScene()).name == "Room_9")
        {
            // In Room_9, start point 2 is forced in two cases: game 902 is done and 903 is not, or
            // both are done and Room_12 has not been visited. Index 2 must exist in
            // startObjectForCamera.
            if (PlayerPrefs.GetInt("ThisGameIsDone_ID_902") == 1 && PlayerPrefs.GetInt("ThisGameIsDone_ID_903") == 0)
            {
                startP = 2; 
            }
            else if (PlayerPrefs.GetInt("ThisGameIsDone_ID_902") == 1 && PlayerPrefs.GetInt("ThisGameIsDone_ID_903") == 1 && PlayerPrefs.GetInt("Visited_Room_12") == 0)
            {
                startP = 2;
            }
            
        }

        startPositionThisLevel = startObjectForCamera[startP].transform.position;
        startRotationThisLevel = startObjectForCamera[startP].transform.rotation;

        // superCam is only assigned here, so Update can read it only under these same flags.
        if (superSpecialLoadFinalLevel || superSpecialLoadFinalLevel2)
        {
            superCam = Instantiate(mainCamera, startPositionThisLevel, startRotationThisLevel);
        }
        else if(level_1 && PlayerPrefs.GetInt("TutorialDone") != 1)
        {
            cam = Instantiate(mainCamera, startPositionThisLevel, startRotationThisLevel).gameObject;
            particle.SetActive(true);
            GetComponent<PlayThisSound>().playThisOne(0);
            cam.GetComponent<CameraScript>().deactiveateEverything = true; 
        }
        else
        {
            Instantiate(mainCamera, startPositionThisLevel, startRotationThisLevel);
            if (particle != null)
            {
                particle.SetActive(false);
            }
            flycamera = false; 
        }

        saveLocation();

        // The flag is cleared before loading, so coming back to this scene does not loop into the
        // review again.
        if (PlayerPrefs.GetInt("AskForReview") == 1)
        {
            PlayerPrefs.SetInt("AskForReview", 0);
            SceneManager.LoadScene("ReviewGame");
        }

        PlayerPrefs.SetInt("AskForReview", 0); 
    }

    public void saveLocation()
    {
        PlayerPrefs.SetInt("SaveInstance_StartPosition", startP);
        PlayerPrefs.SetInt("SaveInstance_StartRoom", (SceneManager.GetActiveScene().buildIndex));
    }

    public void soon()
    {
       
    }


    public bool level_1, flycamera;
    public GameObject firstLevelActualPosition;
    public GameObject cam;
    public GameObject particle; 

    private void Update()
    {
        if (superSpecialLoadFinalLevel)
        {
            // This check passes on every frame the camera stays below -7.5, so loadSoon can be
            // called many times.
            if (superCam.transform.position.y < -7.5f)
            {
                GetComponent<LoadNextLevel>().loadSoon();
            }
        }

        if (superSpecialLoadFinalLevel2)
        {
            if (superCam.transform.position.y > 15)
            {
                GetComponent<LoadNextLevel>().loadSoon();
            }
        }

        if(level_1 && flycamera)
        {
            // MoveTowards moves 25 units per second and never overshoots, so the exact equality
            // check below is eventually true. For example, from 50 units away it arrives in about
            // 2 seconds.
            cam.transform.position = Vector3.MoveTowards(cam.transform.position, firstLevelActualPosition.transform.position, 25 * Time.deltaTime);
            cam.GetComponent<CameraScript>().myCanvas.SetActive(false);

            if (cam.transform.position == firstLevelActualPosition.transform.position)
            {
                flycamera = false;
                cam.GetComponent<CameraScript>().myCanvas.SetActive(true);
                cam.GetComponent<CameraScript>().updatePivot();
                // Invoke finds the method by its name string, so renaming showFirstTutorial stops
                // the tutorial without any error.
                Invoke("showFirstTutorial", 1f);
                particle.SetActive(false);
                GetComponent<PlayThisSound>().stopPlayingThisSound();
                GetComponent<PlayThisSound>().playThisOne(1);
                cam.GetComponent<CameraScript>().deactiveateEverything = false; 

            }
        }
    }

    public void showFirstTutorial()
    {
        cam.GetComponent<MonologScript>().incomingTextTop(52);
    }
}

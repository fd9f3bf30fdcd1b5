/*
 * Runs a pipe tutorial. Placing the pipe enables the spinner's collider and the rotate arrow, and
 * RotateTutorial later switches to the straight arrow. Pulling the handle below height 1.65 forces
 * the camera to moveToThis. After 0.4 s, planka turns 90 degrees about z and the tutorial-done
 * keys are saved. If TutorialDone is already 1, Start puts the scene straight into its finished
 * state.
 */
using UnityEngine;

public class PipeTutorialParent : MonoBehaviour {
    private bool pipeInPlace;
    private bool handleDown;
    private bool startThePlank;
    public GameObject handle;
    public GameObject moveToThis;
    public GameObject planka;
    public GameObject snurra;
    public GameObject tutRotArrow;
    public GameObject straigthArrow;
    private GameObject cam;
    private float cum;
  // Use this for initialization
  void Start () {        
        // cam is assigned only after this 0.1 s delay, so every method below that talks to the
        // camera depends on being called later than that.
        Invoke("findCam",0.1f);
        // The finished state has the plank already turned 90 degrees, its collider and the
        // spinner's collider off, and both arrows hidden. Disabling this component means Update
        // never runs.
        if (PlayerPrefs.GetInt("TutorialDone") == 1){
            planka.GetComponent<Collider>().enabled = false;
            planka.transform.Rotate(new Vector3(0,0,90));
            straigthArrow.SetActive(false);
            tutRotArrow.SetActive(false);
            snurra.GetComponent<Collider>().enabled = false;
            this.GetComponent<PipeTutorialParent>().enabled = false;
        }
    }
    public void findCam(){
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }
    public void startStraightArrow(){
        tutRotArrow.SetActive(false);
        straigthArrow.SetActive(true);
        cam.GetComponent<MonologScript>().incomingTextTop(57);
    }
    // Update is called once per frame
    void Update () {
        if (!handleDown){
            // handleDown latches, so the camera jump and the delayed plank start happen only on
            // the first frame the handle is below 1.65.
            if (handle.transform.position.y < 1.65f){
                handleIsDown();
                cam.GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(moveToThis.transform.position,moveToThis.transform.eulerAngles);
                cam.GetComponent<CameraScript>().resetDragable();
                Invoke("startPlanka",0.4f);
            }
        }
        if (startThePlank){
            planka.transform.Rotate(new Vector3(0,0,1) * Time.deltaTime * 10);
            // cum counts degrees turned at 10 per second, so the plank stops after about 9 s. It
            // can pass 90 by up to one frame's step before its collider is disabled.
            cum += Time.deltaTime * 10;
            if (cum > 90){
                startThePlank = false;
                planka.GetComponent<Collider>().enabled = false;
            }
        }
	}
    public void startPlanka(){
        startThePlank = true;
        straigthArrow.GetComponent<TutorialArrow>().stopArrow();
        cam.GetComponent<MonologScript>().incomingTextTop(58);
        straigthArrow.SetActive(false);
            // Saving these keys makes the next Start take the finished branch and skip the
            // tutorial.
            PlayerPrefs.SetInt("TutorialDone",1);
			PlayerPrefs.SetInt("SaveInstance_StartPosition", 1);
            PlayerPrefs.SetInt("WhatPosition", 1);
    }
    public void pipeIsPlaced(){
        pipeInPlace = true;
        snurra.GetComponent<Collider>().enabled = true;
        tutRotArrow.SetActive(true);
        Invoke("showText",0.15f);
        Debug.Log("Pipe is placed");
    }
    public void showText(){
        if (PlayerPrefs.GetInt("TutorialDone") == 0){
            cam.GetComponent<MonologScript>().incomingTextTop(56);
        }
    }
    public void handleIsDown(){
        handleDown = true;
    }
}

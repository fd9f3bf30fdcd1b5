/*
 * Moves a lift object (hiss) between its start position and hissEndPosition at 2 units per second,
 * playing its PlayThisSound while it moves. It can carry the main camera by parenting the camera
 * to the lift. raiseHiss and lowerHissWithCamera attach the camera and call
 * CameraScript.startedHissRoom12. When the lift arrives, the camera is released through
 * endedHissRoom12 if the goal was the start, or if the camera rode down. On load, findCam lowers
 * the lift without the camera when puzzle 1201 is saved as done and WhatPosition is not 2.
 */
using UnityEngine;

public class HissRoom12 : MonoBehaviour
{
    public GameObject hiss;
    public GameObject hissEndPosition;
    GameObject cam;

    Vector3 hissGoal;
    Vector3 startPosition;

    bool hissStarted;
    bool camIsOnHiss;
    // Start is called before the first frame update
    void Start()
    {
        // Recorded once, so raiseHiss always returns the lift to where it stood in the scene.
        startPosition = hiss.transform.position;
        Invoke("findCam", 0.1f);
    }

    public void findCam(){
        cam = GameObject.FindGameObjectWithTag("MainCamera");

        if(PlayerPrefs.GetInt("ThisGameIsDone_ID_1201") == 1 && PlayerPrefs.GetInt("WhatPosition") != 2){
            lowerHiss();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (hissStarted)
        {
            hiss.transform.position = Vector3.MoveTowards(hiss.transform.position, hissGoal, 2f * Time.deltaTime);
            if(hiss.transform.position == hissGoal)
            {
                hissStarted = false;
                hiss.GetComponent<PlayThisSound>().stopPlayingThisSound();

                if(hissGoal == startPosition)
                {
                    cam.GetComponent<CameraScript>().endedHissRoom12();
                    cam.transform.SetParent(null);
                }
                else if(camIsOnHiss == true)
                {
                    cam.GetComponent<CameraScript>().endedHissRoom12();
                    cam.transform.SetParent(null);
                }
            }
        }
    }

    public void startHiss()
    {
        hissStarted = true;
        hiss.GetComponent<PlayThisSound>().playThisSound();
    }

    public void lowerHiss()
    {
        hissGoal = hissEndPosition.transform.position;
        startHiss();
    }

    public void raiseHiss()
    {

        // The camera is parented before the move starts, so it rides along from the first frame.
        cam.transform.SetParent(hiss.transform);
        cam.GetComponent<CameraScript>().startedHissRoom12();

        hissGoal = startPosition;
        startHiss();
    }

    public void deactivateCanvas(){
        cam.GetComponent<CameraScript>().activateBlocker();
    }

    public void lowerHissWithCamera()
    {

        cam.transform.SetParent(hiss.transform);
        cam.GetComponent<CameraScript>().startedHissRoom12();

        hissGoal = hissEndPosition.transform.position;
        startHiss();
        camIsOnHiss = true;
    }
}

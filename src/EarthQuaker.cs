/*
 * Triggers an earthquake once, as soon as the main camera's z position drops below -11. The camera
 * is looked up 0.2 seconds after Start, and Update polls its position from then on. Starting the
 * quake hands this object to the camera's CameraScript, enables this collider, plays a sound and
 * saves completion and a position value to PlayerPrefs. If completion is already saved, the
 * collider is enabled and both pillars are hidden instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EarthQuaker : MonoBehaviour
{
    public GameObject cam;
    bool camReady;

    public Animation animp1;
    public Animation animp2;
    public AnimationClip animp1clip;
    public AnimationClip anim2clip2;
    public int myPuzzleID;
    public GameObject pillar1;
    public GameObject pillar2;

    // Start is called before the first frame update
    void Start()
    {
        animp1.clip = animp1clip;
        animp2.clip = anim2clip2;

        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
        }

        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            GetComponent<Collider>().enabled = true;
            pillar1.SetActive(false);
            pillar2.SetActive(false);
        }
        else
        {
            GetComponent<Collider>().enabled = false;
            // camReady stays false until the camera is found, so Update never reads cam before it
            // is set.
            Invoke("findcamsoon", 0.2f);
        }
    }

    public void findcamsoon()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        camReady = true;
    }

    public void startEarthQuake() 
    {
        cam.GetComponent<CameraScript>().startTheEarthQuake(gameObject);
        GetComponent<Collider>().enabled = true;
        GetComponent<PlayThisSound>().playThisSound();
        PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
        PlayerPrefs.SetInt("WhatPosition", 2);
    }

    public void destoyrPillars()
    {
        // The pillar animations start 2 seconds after this call.
        Invoke("destoyrPillarsSoon",2);
    }

    public void destoyrPillarsSoon()
    {
        animp2.Play();
        animp1.Play();
    }


    // Update is called once per frame
    void Update()
    {
        if (camReady)
        {
            if(cam.transform.position.z < -11)
            {
                startEarthQuake();
                // Cleared so the earthquake starts only once.
                camReady = false;
            }
        }
    }
}

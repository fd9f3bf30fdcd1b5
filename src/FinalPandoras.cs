/*
 * Controls a laser setup: three button IDs aim a reflector at the door or at the pandoras, or spin
 * a central piece. In Start, saved flags decide whether the laser is on and whether the pandoras
 * are in place. Only when both hold does the spin hand over to the pandoras' own spin and move,
 * play a sound, and schedule a camera move eight seconds later. resetFinalLaser ends the game, so
 * further spin requests are refused.
 */
using UnityEngine;

public class FinalPandoras : MonoBehaviour
{
    public GameObject doorLine, pandoraLine, blueTrailer;
    public GameObject reflectorLense;
    public GameObject reflectorBase;
    public GameObject roterarePandoras;
    public GameObject trailerGame;
    public GameObject pandoras, pandorasMidPosition;
    private LineRenderer trailerrend;
    private bool activeLaser, roteraMiddle, startPandoras, pandorasInPlace,gameDone, playedLaser;
    private float timer, speed, inc, pSpeed, timerSound, timedt;
    public GameObject moveToThis, finalLight;

    public AudioSource mySource;

    public AudioClip startLaserClip;

    // Start is called before the first frame update
    void Start()
    {
        
        if(activeLaser)
            {
                pressedAButton(1);    
            }
        else 
            {
                doorLine.SetActive(false);
                pandoraLine.SetActive(false);
            }
        trailerrend = trailerGame.GetComponent<LineRenderer>();
        // The saved laser state can show the pandora line again after it was hidden above.
        if(PlayerPrefs.GetInt("FinalLaserActive")==1)
            {
                pandoraLine.SetActive(true);
                activeLaser = true;
            }
        else     
            {
                activeLaser = false;
            }

            // Read with the same key format that FillerGame writes on a win.
            if(PlayerPrefs.GetInt("ThisGameIsDone_ID_2401")==1)
                {
                    pandorasInPlace = true;
                }
        speed = 1;
        pSpeed = 5;
        inc = 1.02f;
    }


    public void pandoraInPlace()
        {
            pandorasInPlace = true;
        }

        
    // Update is called once per frame
    void Update()
    {
        if(roteraMiddle)
            {
                // For 12 s the centre piece spins about z while speed is multiplied by inc every
                // frame, so the growth depends on frame rate. At 60 fps, 450 frames at 1.02 give
                // about 7400 degrees per second by 7.5 s, and 270 frames at the reduced rate bring
                // it back to about 35 by 12 s.
                if(Time.time < timer+12)
                    {
                        roterarePandoras.transform.Rotate(new Vector3(0,0,1)*Time.deltaTime*speed);
                        
                        if(Time.time > timer+7.5)
                            {
                                inc = 0.98039216f; //Det är 1/1.02
                                // With the laser on and the pandoras in place, the speed is held
                                // instead, the pandoras start, line point 3 is raised to y 1.5,
                                // and the sound plays once per scene load.
                                if (activeLaser && pandorasInPlace)
                                    {
                                        startPandoras = true;
                                        trailerrend.SetPosition(3, new Vector3(7.02f, 1.5f, 5));
                                        inc = 1f;
                                        if(!playedLaser)
                                            {
                                                GetComponent<PlayThisSound>().playThisSound();
                                                playedLaser = true;
                                            }
                                    }
                            }
                        speed = speed*inc;
                    }
                else 
                    {
                        // The pandoras collider, turned off when the spin started, comes back
                        // here, and speed and inc are reset for the next spin.
                        pandoras.GetComponent<Collider>().enabled = true;
                      inc = 1.02f;
                      speed = 1;
                                
                      
                      roteraMiddle = false;
                    }
            }

        if(startPandoras)
            {
                // The pandoras drift toward the middle at 0.01 units per second while their spin
                // speeds up by 1% a frame, capped at 400. Starting from 5, the cap is reached
                // after about 440 frames.
                pandoras.transform.position = Vector3.MoveTowards(pandoras.transform.position, pandorasMidPosition.transform.position, 0.01f*Time.deltaTime); 
                pandoras.transform.Rotate(new Vector3(0,0,1)*pSpeed*Time.deltaTime);
                pSpeed = pSpeed*1.01f;

                if(pSpeed>400)
                    {
                        pSpeed = 400;
                    }
            }
    }

    public void pressedAButton(int id_)
        {
            if(id_ == 1)
                {
                    if(activeLaser)
                        {
                        doorLine.SetActive(false);
                        pandoraLine.SetActive(true);
                        blueTrailer.GetComponent<FinalDoorScript>().resetTheTrailer();
                        }
                    // The lens yaw is always 180 degrees below the base's yaw, in both positions.
                    reflectorBase.transform.eulerAngles = new Vector3(reflectorBase.transform.eulerAngles.x, -95, reflectorBase.transform.eulerAngles.z);
                    reflectorLense.transform.eulerAngles = new Vector3(reflectorLense.transform.eulerAngles.x, -275, reflectorLense.transform.eulerAngles.z);
                }
            else if(id_ == 2)
                {
                    if(activeLaser)
                        {
                        doorLine.SetActive(true);
                        pandoraLine.SetActive(false);
                        blueTrailer.GetComponent<FinalDoorScript>().resetTheTrailer();
                        // Reset comes before start so the trail leaves from its start point with
                        // no old trail showing.
                        blueTrailer.GetComponent<FinalDoorScript>().startTheTrailer();
                        }
                    reflectorBase.transform.eulerAngles = new Vector3(reflectorBase.transform.eulerAngles.x, -60, reflectorBase.transform.eulerAngles.z);
                    reflectorLense.transform.eulerAngles = new Vector3(reflectorLense.transform.eulerAngles.x, -240, reflectorLense.transform.eulerAngles.z);
                }
            else if(id_ == 3)
                {
                    if(!gameDone)
                        {
                            // A second press during a spin is ignored, so timer is not restarted.
                            if(!roteraMiddle)
                                {
                                    roteraMiddle = true;
                                    timer = Time.time;
                                    pandoras.GetComponent<Collider>().enabled = false;

                                    if(activeLaser && pandorasInPlace)
                                        {
                                            Debug.Log("Do this if allt är på plats");
                                            // Eight seconds lands just after the 7.5 s mark where
                                            // the pandoras start.
                                            Invoke("moveAndMoveApophisSoon", 8f);
                                        }
                                }
                        }
                }
        }

    public void resetFinalLaser()
        {
            // Puts line point 3 back to y 1 and blocks further spins.
            trailerrend.SetPosition(3, new Vector3(7.02f, 1, 5));
            gameDone = true;
        }

    
    public void moveAndMoveApophisSoon()
    {

        finalLight.GetComponent<StartFinalLightning>().startSmall();
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(moveToThis.transform.position, moveToThis.transform.eulerAngles);
    }
}

/*
 * Moves a floating orb between set places and keeps it bobbing when idle, with its behaviour
 * chosen by scene name and saved flags. Each public method sets one movement flag and usually
 * clears floating. Update moves the orb toward that flag's target with MoveTowards. On arrival it
 * clears the flag, re-centres the bob on the new height, and fires the follow-up: a canvas switch
 * and dialog reset, a door sprite, or a light effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FloatingOrbScript : MonoBehaviour
{
    private bool floating, moveToPosition, moveBack, moveApophisAsk, moveToPlayerOk, moveToDoor, moveToExit;
    private float orignalY;
    public GameObject moveToThis, moverToDeactivate, doorToDeactivateCollider, doorToDeactivateCollider2, ask, finalLightParent, playerPosition, finalDoorPosition, finalExitPosition, door;
    private Vector3 startPosition;
    public bool gotMusic, harley, apophis;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Collider>().enabled = false;
        startPosition = transform.position;
        // In Room_19 the orb is shown, bobbing at its current height, only if the MetHarley flag
        // is set; moveToThis is pointed at the orb itself.
        if(SceneManager.GetActiveScene().name == "Room_19")
            {
                if(PlayerPrefs.GetInt("MetHarley")==1)
                    {
                        moveToThis = gameObject;
                        moveInToPlaceRoom17();
                    }
                else 
                    {
                        gameObject.SetActive(false);
                    }
            }
        else if(SceneManager.GetActiveScene().name == "Room_24")
            {
                // In Room_24 the orb is shown only once the saved done flag with ID 2101 is set.
                // Bobbing starts after a random delay of 0 to 1.5 s, and the collider is turned on
                // right away.
                if(PlayerPrefs.GetInt("ThisGameIsDone_ID_2101")==1)
                    {
                        orignalY = transform.position.y;
                        float RANDO = Random.Range(0f, 1.5f);
                        Invoke("startfloatin", RANDO);
                        GetComponent<Collider>().enabled = true;
                    }
                else 
                    {
                        gameObject.SetActive(false);
                    }
                
            }
    }

    public void playJingle()
        {
            GetComponent<PlayThisSound>().playThisSound();
        }

    public void moveToPlayer()
        {
            moveToPlayerOk = true;
            floating = false;
            GetComponent<Collider>().enabled = false;
        }

    public void startfloatin()
        {
            floating = true;
        }

    public void moveToDoorMethod()
        {
            GetComponent<Collider>().enabled = false;
            moveToDoor = true;
            floating = false;
        }

    public void moveToExitApophis()
        {
            moveToExit = true;
            floating = false;
            GetComponent<Collider>().enabled = false;
        }
    // Update is called once per frame
    void Update()
    {
        if(moveToPlayerOk)
            {
                transform.position = Vector3.MoveTowards(transform.position, playerPosition.transform.position, 1*Time.deltaTime);
                // Arrival tests use Vector3 ==, which is met because MoveTowards lands exactly on
                // the target.
                if(transform.position == playerPosition.transform.position)
                    {
                        moveToPlayerOk = false;
                        // Re-centres the bob on the arrival height so floating does not pull the
                        // orb back to an older height.
                        orignalY = transform.position.y;
                        floating = true;
                        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().canvasControllerObject.GetComponent<CanvasController>().switchCanvas();
                        GameObject.FindGameObjectWithTag("DialogController").GetComponent<DialogController>().resetForFinalApophisCommet();

                                
                    }
            }

        if(moveToDoor)
            {
                transform.position = Vector3.MoveTowards(transform.position, finalDoorPosition.transform.position, 1*Time.deltaTime);
                if(transform.position == finalDoorPosition.transform.position)
                    {
                        moveToDoor = false;
                        orignalY = transform.position.y;
                        floating = true;
                        // apophis is checked before harley, so an orb with both flags set gets
                        // only the Apophis dialog.
                        if(apophis)
                            {
                                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().canvasControllerObject.GetComponent<CanvasController>().switchCanvas();
                                GameObject.FindGameObjectWithTag("DialogController").GetComponent<DialogController>().resetForApophisDoorComment();
                            }
                        else if(harley)
                            {
                                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().canvasControllerObject.GetComponent<CanvasController>().switchCanvas();
                                GameObject.FindGameObjectWithTag("DialogController").GetComponent<DialogController>().resetForFinalHarleyComment();
                            }
                        
                    }
            }

        if(moveToExit)
            {
                // The exit move runs at six units per second, faster than every other move here.
                transform.position = Vector3.MoveTowards(transform.position, finalExitPosition.transform.position, 6*Time.deltaTime);
                if(transform.position == finalExitPosition.transform.position)
                    {
                        moveToExit = false;
                        // The Apophis orb stays active and plays its jingle 15 s later; the Harley
                        // orb hides itself after showing its sprite.
                        if(apophis)
                            {
                                Debug.Log("SPAWN APOPHIS SPRITE!");
                                Invoke("playJingle", 15);
                                door.GetComponent<OpenFinalDoor>().playApoSprite();
                            }
                        else if(harley)
                            {
                                Debug.Log("SPAWN HARLEY SPRITE!");
                                door.GetComponent<OpenFinalDoor>().playHarleySprite();
                                gameObject.SetActive(false);
                            }
                        
                    }
            }

        if(floating)
            {
                // Bobs ±0.1 units around orignalY with a period of about 6.3 s. It runs on global
                // time, so orbs floating at once move in step, and starting to float can jump the
                // orb straight to the current phase.
                transform.position = new Vector3(transform.position.x, orignalY + Mathf.Sin(Time.time)*0.1f, transform.position.z);
            }
        if(moveToPosition)
            {
                // Of all the arrivals, only this one turns the collider back on.
                transform.position = Vector3.MoveTowards(transform.position, moveToThis.transform.position, 0.5f*Time.deltaTime);
                if(transform.position == moveToThis.transform.position)
                    {
                        floating = true;
                        orignalY = transform.position.y;
                        moveToPosition = false;
                        GetComponent<Collider>().enabled = true;
                    }
            }
        if(moveBack)
            {
                // moveBack does not restart floating, so the orb rests at its start position.
                transform.position = Vector3.MoveTowards(transform.position, startPosition, 0.5f*Time.deltaTime);
                if(transform.position == startPosition)
                    {
                        moveBack = false;
                    }
            }

        if(moveApophisAsk)
            {
                transform.position = Vector3.MoveTowards(transform.position, ask.transform.position, 1*Time.deltaTime);
                if(transform.position == ask.transform.position)
                    {
                        moveApophisAsk = false;
                        // apophisInBox on the light parent is the hand-off once the orb reaches
                        // ask.
                        finalLightParent.GetComponent<StartFinalLightning>().apophisInBox();
                    }
            }
    }

    public void moveInToPlaceRoom_11()
        {
            moveToPosition = true;
            // Hides the mover and turns off both door colliders while the orb moves in; gotMusic
            // adds a sound.
            moverToDeactivate.SetActive(false);
            doorToDeactivateCollider.GetComponent<Collider>().enabled = false;
            doorToDeactivateCollider2.GetComponent<Collider>().enabled = false;

            if(gotMusic) {GetComponent<PlayThisSound>().playThisSound();}

        }
    public void moveInToPlaceRoom17()
        {
            floating = true;
            orignalY = transform.position.y;
            GetComponent<Collider>().enabled = true;
            doorToDeactivateCollider.GetComponent<Collider>().enabled = false;
            
        }

    public void moveInToPlace()
        {
            moveToPosition = true;
            moverToDeactivate.SetActive(false);
            // This orignalY is replaced on arrival, where the bob is centred on the final height.
            orignalY = transform.position.y;
            doorToDeactivateCollider.GetComponent<Collider>().enabled = false;
        }

    /// <summary>
    /// Reverses moveInToPlace: collider off, first door collider and mover back, and the orb
    /// returns to its start without bobbing. In Room_11 the second door collider stays off.
    /// </summary>
    public void activateEverythingAgain()
        {
            GetComponent<Collider>().enabled = false;
            doorToDeactivateCollider.GetComponent<Collider>().enabled = true;
            moverToDeactivate.SetActive(true);
            moveBack = true;
            floating = false;
            if(SceneManager.GetActiveScene().name == "Room_11")
                {
                    doorToDeactivateCollider2.GetComponent<Collider>().enabled = false;
                }
        }

    public void moveApophisIntoAsk()
        {

            // Clearing floating keeps the bob from rewriting y while the orb travels.
            moveApophisAsk = true;
            floating = false;
        }
}

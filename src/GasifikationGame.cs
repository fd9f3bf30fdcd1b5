/*
 * Runs a station where a laser on a filled glass either drips the glass's contents into a small
 * container or sets off an explosion. All glass and ingredient state lives in PlayerPrefs. Filling
 * the glass with the laser already on works the same as turning the laser on a filled glass. Both
 * routes clear every ingredient flag and mark the glass empty. An explosion is a chain of timed
 * Invokes that ends with the walls swapped for the blown-out version, this station deactivated and
 * the puzzle saved as done. Start rebuilds that end state directly when the done flag is set.
 */
using UnityEngine;

public class GasifikationGame : MonoBehaviour
{
    private bool startDripping;
    public GameObject drop;
    public GameObject dropPosition;
    public Vector3 drippingPositionCamera;
    public Vector3 drippingRotationCamera;
    public Vector3 explosionCameraPosition;
    public Vector3 explosionCameraRotation;
    public Vector3 afterExplosionPositionCamera;
    public Vector3 afterExplosionRotationCamera;

    private float tid;
    private int counterDrops;

    /// <summary>
    /// Stays null until findCameraSoon runs, 0.1 s after Start.
    /// </summary>
    private GameObject cam;

    private bool laserIsOn;

    public GameObject walls;
    public GameObject wallsWithExplosion;

    public ParticleSystem particles;

    public GameObject table;
    public GameObject bottle;

    public bool explosionActive;

    public int myPuzzleID;


    public GameObject lenseGame;

    public GameObject smallGlasContainer;

    // Use this for initialization
    void Start()
    {

        // Reset clears only this puzzle's done flag.
        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 0);
        }

        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID) == 1)
        {
            // The same swap that changeFloor performs at the end of the explosion.
            walls.SetActive(false);
            wallsWithExplosion.transform.position = walls.transform.position;
            wallsWithExplosion.SetActive(true);

            table.SetActive(false);
            bottle.SetActive(false);
            gameObject.SetActive(false);
        }

        counterDrops = 0;
        Invoke("findCameraSoon", 0.1f);
        Invoke("Startparticles", 4);
    }


    void Startparticles()
    {
        particles.gameObject.SetActive(true);
    }

    void findCameraSoon()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera"); 
    }

    // Update is called once per frame
    void Update()
    {
        if (startDripping)
        {
            // The container's collider stays off for the whole drip and comes back only after the
            // last drop.
            smallGlasContainer.GetComponent<Collider>().enabled = false;
            // One drop every 0.3 s. The count is checked after incrementing, so 26 drops fall
            // before the drip stops, about 7.8 s in total.
            if (Time.time > tid + 0.3f)
            {
                Instantiate(drop, dropPosition.transform.position, Quaternion.identity);
                tid = Time.time;
                counterDrops++;
                if (counterDrops > 25)
                {
                    startDripping = false;
                    smallGlasContainer.GetComponent<Collider>().enabled = true;
                }
            }
        }

    }

    public void laserOffMe()
    {
        laserIsOn = false;
    }

    public void laserOnMe()
    {
        laserIsOn = true;

        // A non-empty glass without the explosive drips, and one with it explodes. An empty glass
        // does nothing.
        if(PlayerPrefs.GetInt("GlasIsEmpty") == 0 && PlayerPrefs.GetInt("explosionInGlas") == 0)
        {
            startDripping = true;
            tid = Time.time;
            counterDrops = 0;
            cam.GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(drippingPositionCamera, drippingRotationCamera);

            GameObject.FindGameObjectWithTag("MoverController").GetComponent<moverController>().justClickedThis(3, 4);

            // Kolla vilken ingredient som va i och gör en collectable av den!
            if (PlayerPrefs.GetInt("parfymInGlas") == 1)
            {
                PlayerPrefs.SetInt("LitenGlasContainsParfym", 1);
                PlayerPrefs.SetInt("LitenGlasContainslim", 0);
                PlayerPrefs.SetInt("LitenGlasContainsNonsens", 0);

                smallGlasContainer.GetComponent<CollectableScript>().ID = 20;

            }
            else if (PlayerPrefs.GetInt("limInGlas") == 1)
            {
                PlayerPrefs.SetInt("LitenGlasContainslim", 1);
                PlayerPrefs.SetInt("LitenGlasContainsParfym", 0);
                PlayerPrefs.SetInt("LitenGlasContainsNonsens", 0);


                smallGlasContainer.GetComponent<CollectableScript>().ID = 19;

            }
            else if (PlayerPrefs.GetInt("NonsensInGlas") == 1)
            {
                PlayerPrefs.SetInt("LitenGlasContainsNonsens", 1);
                PlayerPrefs.SetInt("LitenGlasContainslim", 0);
                PlayerPrefs.SetInt("LitenGlasContainsParfym", 0);
                smallGlasContainer.GetComponent<CollectableScript>().ID = 21;

            }

            // Clearing every flag and marking the glass empty means a repeated call finds
            // GlasIsEmpty at 1 and takes neither branch.
            PlayerPrefs.SetString("IngredientsInGasifikation", "1000000");
            PlayerPrefs.SetInt("parfymInGlas", 0);
            PlayerPrefs.SetInt("explosionInGlas", 0);
            PlayerPrefs.SetInt("limInGlas", 0);
            PlayerPrefs.SetInt("NonsensInGlas", 0);
            PlayerPrefs.SetInt("GlasIsEmpty", 1);



        }
        else if (PlayerPrefs.GetInt("GlasIsEmpty") == 0 && PlayerPrefs.GetInt("explosionInGlas") == 1)
        {
            Debug.Log("ska start explosion");
            cam.GetComponent<CameraScript>().GetComponent<MonologScript>().incomingText(3, 8);
            cam.GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(explosionCameraPosition, explosionCameraRotation);

            PlayerPrefs.SetString("IngredientsInGasifikation", "1000000");
            PlayerPrefs.SetInt("parfymInGlas", 0);
            PlayerPrefs.SetInt("explosionInGlas", 0);
            PlayerPrefs.SetInt("limInGlas", 0);
            PlayerPrefs.SetInt("NonsensInGlas", 0);
            PlayerPrefs.SetInt("GlasIsEmpty", 1);

            // startExplosion runs after 5 s and schedules the sound at 0.8 s, the camera at 1.2 s
            // and the floor change at 5 s. The walls therefore change about 10 s after this point.
            Invoke("startExplosion", 5f);
        }

    }

    public void startExplosion()
    {
        Debug.Log("Starting the explosion");
        Invoke("moveCameraSoon", 1.2f);
        Invoke("playSound", 0.8f);
        particles.Play();
        Invoke("changeFloor", 5f);
        explosionActive = true;
    }

    public void playSound()
    {
        GetComponent<PlayThisSound>().playThisSound();
    }
    public void moveCameraSoon()
    {
        cam.GetComponent<CameraScript>().forceMoveOnExplosion(afterExplosionPositionCamera, afterExplosionRotationCamera);
    }

    /// <summary>
    /// Turns off the lens game's laser, swaps the walls, hides the table, bottle and this station,
    /// and saves the done flag that Start checks.
    /// </summary>
    public void changeFloor()
    {
        lenseGame.GetComponent<IcanRoll>().turnOfLaser();
        walls.SetActive(false);
        wallsWithExplosion.transform.position = walls.transform.position;
        wallsWithExplosion.SetActive(true);

        table.SetActive(false);
        bottle.SetActive(false);
        gameObject.SetActive(false);


        PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 1);







    }

    public void justFilledItUp()
    {
        // Filling while the laser is off does nothing here. laserOnMe handles that order when the
        // laser arrives.
        if (laserIsOn)
        {
            if (PlayerPrefs.GetInt("GlasIsEmpty") == 0 && PlayerPrefs.GetInt("explosionInGlas") == 0)
            {
                startDripping = true;
                tid = Time.time;
                cam.GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(drippingPositionCamera, drippingRotationCamera);

                // Kolla vilken ingredient som va i och gör en collectable av den!
                if (PlayerPrefs.GetInt("parfymInGlas") == 1)
                {
                    PlayerPrefs.SetInt("LitenGlasContainsParfym", 1);
                    PlayerPrefs.SetInt("LitenGlasContainslim", 0);
                    PlayerPrefs.SetInt("LitenGlasContainsNonsens", 0);

                    smallGlasContainer.GetComponent<CollectableScript>().ID = 20;

                }
                else if (PlayerPrefs.GetInt("limInGlas") == 1)
                {
                    PlayerPrefs.SetInt("LitenGlasContainslim", 1);
                    PlayerPrefs.SetInt("LitenGlasContainsParfym", 0);
                    PlayerPrefs.SetInt("LitenGlasContainsNonsens", 0);


                    smallGlasContainer.GetComponent<CollectableScript>().ID = 19;

                }
                else if (PlayerPrefs.GetInt("NonsensInGlas") == 1)
                {
                    PlayerPrefs.SetInt("LitenGlasContainsNonsens", 1);
                    PlayerPrefs.SetInt("LitenGlasContainslim", 0);
                    PlayerPrefs.SetInt("LitenGlasContainsParfym", 0);
                    smallGlasContainer.GetComponent<CollectableScript>().ID = 21;

                }

                PlayerPrefs.SetString("IngredientsInGasifikation", "1000000");
                PlayerPrefs.SetInt("parfymInGlas", 0);
                PlayerPrefs.SetInt("explosionInGlas", 0);
                PlayerPrefs.SetInt("limInGlas", 0);
                PlayerPrefs.SetInt("NonsensInGlas", 0);
                PlayerPrefs.SetInt("GlasIsEmpty", 1);



            }
            else if (PlayerPrefs.GetInt("GlasIsEmpty") == 0 && PlayerPrefs.GetInt("explosionInGlas") == 1)
            {
                Debug.Log("ska start explosion");
                cam.GetComponent<CameraScript>().GetComponent<MonologScript>().incomingText(3, 8);
                cam.GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(explosionCameraPosition, explosionCameraRotation);

                PlayerPrefs.SetString("IngredientsInGasifikation", "1000000");
                PlayerPrefs.SetInt("parfymInGlas", 0);
                PlayerPrefs.SetInt("explosionInGlas", 0);
                PlayerPrefs.SetInt("limInGlas", 0);
                PlayerPrefs.SetInt("NonsensInGlas", 0);
                PlayerPrefs.SetInt("GlasIsEmpty", 1);

                Invoke("startExplosion", 5f);
            }
        }

    }

}

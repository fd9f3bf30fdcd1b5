/*
 * Runs a six-press drum code. pressedAButton stores each pressed id in slagArray and lights one
 * green per press. On the sixth press the code is compared with correctSequence: a mismatch shows
 * red after a second and restarts, and a match starts playback. In Update, entry i of slagArray is
 * struck that many times, by mallet 1 for even i and mallet 2 for odd i. What playback unlocks
 * depends on what has been placed. With the mallet, the cabinet opens and this puzzle is saved.
 * With the lead ball, walls swap after a camera move and key 806 is saved.
 */
using UnityEngine;

public class FibonacciParent : MonoBehaviour
{
    public GameObject green1;
    public GameObject green2;
    public GameObject green3;
    public GameObject green4;
    public GameObject green5;
    public GameObject green6;
    public GameObject red1;
    public GameObject red2;
    public GameObject red3;
    public GameObject red4;
    public GameObject red5;
    public GameObject red6;

    int pressCounter;
    public bool playMallets;
    public bool okToPress;
    public GameObject mallet1;
    public GameObject mallet2;

    public float speed;
    float angleCounter;//we need to remember how far it has moved
    float direction;//we need to remember what direction it should rotate in
    AnimatorStateInfo animStat;

    /// <summary>
    /// During playback, slagCounter is the strike count required for the current entry,
    /// timeForThisSlag is that entry's index and actuallySlag counts strikes already made for it.
    /// </summary>
    public int slagCounter;
    public int timeForThisSlag;
    public int actuallySlag;
    private int Mallet1PlayAnimation = Animator.StringToHash("Mallet1PlayAnimation");
    private int Mallet2PlayAnimation = Animator.StringToHash("Mallet2PlayAnimation");
    public Animation mallet1Animation;
    public Animation mallet2Animation;
    public AnimationClip mallet1Clip;
    public AnimationClip mallet2Clip;

    AudioSource source;
    public AudioClip trumljud;
    public AudioClip swoosh;
    public AudioClip explosionSound;
    public AudioClip hardTrumLjud;
    public int[] correctSequence;
    /// <summary>
    /// Holds the six pressed ids; the same values become the strike counts during playback.
    /// </summary>
    public int[] slagArray = new int[6];
    public GameObject skapDoor;
    public GameObject dummyAudioForExplosion;
    bool openSkap;
    private float angelCounter;

    public bool malletInPlace;
    private bool gameDone;
    private bool moveMalletToGround;
    public GameObject malletOnGround; 
    public GameObject malletRight;
    Vector3 ongroundposition;
    Vector3 ongroundrotation;
    public int myPuzzleID;

    public GameObject bentAxel;
    public GameObject leadball;
    public GameObject straightAxel;
    public GameObject moveToThisObject;
    private bool leadBallInplace;
    public GameObject wallsWithoutHole;
    public GameObject wallsWithHole;
    public GameObject trumma;

    // Start is called before the first frame update
    void Start()
    {
        bentAxel.SetActive(false);
        leadball.SetActive(false);
        okToPress = true;
        direction = -1;
        wallsWithHole.SetActive(false);
        mallet1Animation.clip = mallet1Clip;
        mallet2Animation.clip = mallet2Clip;

        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 0);
            // Reset clears both this puzzle's key and the lead-ball key 806.
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + 806, 0);//806 is the leadball version
        }
        else
        {

            // Reads the fixed key 804 rather than myPuzzleID. If it is set, the cabinet is shown
            // open, the mallet on the ground and the bent axle present but invisible.
            if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + 804) == 1)//the first puzzle was completed
            {
                skapDoor.transform.Rotate(new Vector3(0, 0, -90));
                malletOnGround.SetActive(true);
                malletRight.GetComponent<BoxCollider>().enabled = false;
                bentAxel.SetActive(true);
                bentAxel.GetComponent<MeshRenderer>().enabled = false;
            }

            if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + 806) == 1)//the second puzzle was completed
            {
                wallsWithHole.SetActive(true);
                wallsWithHole.transform.position = wallsWithoutHole.transform.position;
                wallsWithoutHole.SetActive(false);
                // Once the lead-ball stage is done, the holed walls replace the solid ones and
                // this object disables itself, which stops Update and all presses.
                gameObject.SetActive(false);
            }
        }
    }

    public void placedBigLeadBall()
    {
        leadball.SetActive(true);
        leadball.GetComponent<MeshRenderer>().enabled = true;
        bentAxel.SetActive(true);
        straightAxel.SetActive(false);
        leadBallInplace = true;
    }

    public void placedMallet() 
    {
        malletInPlace = true;
    }

    public void playSoundSoon()
    {
        trumma.GetComponent<PlayThisSound>().playThisSoundOverRide();
        GetComponent<PlayThisSound>().playThisOne(0);
    }

    public void playSwooshSoon()
    {
        GetComponent<PlayThisSound>().playThisOne(1);
    }

    public void playSoundSoonHard()
    {
        trumma.GetComponent<PlayThisSound>().playThisSoundOverRideTrumma();
    }

    // Update is called once per frame
    void Update()
    {
        if (playMallets)
        {
            // Strikes alternate by entry: an even index uses mallet 1, and each strike waits until
            // neither animation is playing so they never overlap. For example, slagArray
            // {1,1,2,3,5,8} gives one strike with mallet 1, one with mallet 2, then two with
            // mallet 1, and so on.
            if(timeForThisSlag%2 == 0 && !mallet1Animation.isPlaying && !mallet2Animation.isPlaying)
            {
                mallet1Animation.Play();
                Invoke("playSwooshSoon", 0.05f);
                // A mallet 1 strike always sounds the drum. A mallet 2 strike sounds it only when
                // the mallet or lead ball is placed, with a hard drum sound for the lead ball.
                Invoke("playSoundSoon", 0.2f);
                actuallySlag += 1;
                if(actuallySlag == slagCounter)
                {
                    timeForThisSlag += 1;
                    // After an even entry the index becomes odd and at most 5, so this read stays
                    // inside the six entries; only the odd branch can reach 6.
                    slagCounter = slagArray[timeForThisSlag];
                    actuallySlag = 0;
                }
            }
            else if(timeForThisSlag%2 == 1 && !mallet2Animation.isPlaying && !mallet1Animation.isPlaying)
            {
                mallet2Animation.Play();
                Invoke("playSwooshSoon", 0.05f);
                actuallySlag += 1;
                if (malletInPlace)
                {
                    Invoke("playSoundSoon", 0.2f);
                }
                if (leadBallInplace)
                {
                    Invoke("playSoundSoonHard", 0.2f);
                }

                if (actuallySlag == slagCounter)
                {
                    timeForThisSlag += 1;
                    // Playback ends after entry 5.
                    if (timeForThisSlag == 6)
                    {
                        playMallets = false;
                        // Only a placed mallet opens the cabinet. Otherwise the lights are cleared
                        // and input reopens, which is also the lead-ball path before switchFloors
                        // disables this object.
                        if (malletInPlace)
                        {
                            openSkap = true;
                            skapDoor.GetComponent<PlayThisSound>().playThisSound();
                            gameDone = true;
                            malletInPlace = false;
                            okToPress = true;
                            pressCounter = 0;
                            green1.SetActive(false);
                            green2.SetActive(false);
                            green3.SetActive(false);
                            green4.SetActive(false);
                            green5.SetActive(false);
                            green6.SetActive(false);
                            // The right-hand mallet can no longer be clicked, and the bent axle is
                            // enabled but kept invisible.
                            malletRight.GetComponent<BoxCollider>().enabled = false;
                            bentAxel.SetActive(true);
                            bentAxel.GetComponent<MeshRenderer>().enabled = false;
                        }
                        else
                        {
                            green1.SetActive(false);
                            green2.SetActive(false);
                            green3.SetActive(false);
                            green4.SetActive(false);
                            green5.SetActive(false);
                            green6.SetActive(false);
                            pressCounter = 0;
                            okToPress = true;
                        }
                    }
                    else
                    {
                        slagCounter = slagArray[timeForThisSlag];
                        actuallySlag = 0;
                    }
                }
            }
        }

        if(openSkap)
        {
            // The cabinet opens at 10 degrees per second for about 9 seconds. Past 20 degrees,
            // about 2 seconds in, the mallet is swapped to its ground copy.
            skapDoor.transform.Rotate(new Vector3(0,0,-1) * Time.deltaTime * 10);
            angleCounter += Time.deltaTime * 10;
            if(angleCounter > 90)
            {
                openSkap = false;
            }

            if(angleCounter > 20 && !moveMalletToGround)
            {
                moveMalletToGround = true;
            }
        }

        if(moveMalletToGround)
        {
            // Runs every frame while the flag stays set; repeating the same SetActive calls leaves
            // the same result.
            malletRight.SetActive(false);
            malletOnGround.SetActive(true);
        }
    }

    public void pressedAButton(int ID_)
    {
        if (okToPress)
        {
            // pressCounter is 0 to 5 here and is reset to 0 after the sixth press on both the
            // match and mismatch paths.
            slagArray[pressCounter] = ID_;
            pressCounter++;
            // The first press of an attempt clears the reds left by showRedSoon.
            if (pressCounter == 1)//activate green 1 and inactivate all red
            {
                red1.SetActive(false);
                red2.SetActive(false);
                red3.SetActive(false);
                red4.SetActive(false);
                red5.SetActive(false);
                red6.SetActive(false);
                green1.SetActive(true);
            }
            else if(pressCounter == 2)
            {
                green2.SetActive(true);
            }
            else if(pressCounter == 3)
            {
                green3.SetActive(true);
            }
            else if(pressCounter == 4)
            {
                green4.SetActive(true);
            }
            else if(pressCounter == 5)
            {
                green5.SetActive(true);
            }
            else if(pressCounter == 6)
            {
                green6.SetActive(true);
                if(correctSequence[0] == slagArray[0] && correctSequence[1] == slagArray[1] && correctSequence[2] == slagArray[2] && correctSequence[3] == slagArray[3] && correctSequence[4] == slagArray[4] && correctSequence[5] == slagArray[5])
                {
                    // Input stays locked until playback reaches entry 6 and reopens it.
                    okToPress = false;
                    playMallets = true;
                    timeForThisSlag = 0;
                    slagCounter = slagArray[timeForThisSlag];
                    actuallySlag = 0;
                    
                    // With the mallet in place this puzzle is saved as done; with the lead ball,
                    // puzzle 806 is, and the camera moves on.
                    if (malletInPlace)
                    {
                        PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 1);
                        Debug.Log("klarade av spel med mid" + myPuzzleID);
                    }

                    if (leadBallInplace)
                    {
                        // With the lead ball, the message appears at 1.5 seconds, the camera moves
                        // at 3 seconds and switchFloors runs 3 seconds after that.
                        Invoke("TellUser", 1.5f);
                        Invoke("moveCameraSoon", 3);
                        PlayerPrefs.SetInt("ThisGameIsDone_ID_" + 806, 1);
                    }
                }
                else                
                {
                    // On a mismatch the six greens stay on for one second, then showRedSoon turns
                    // them red and reopens input.
                    Invoke("showRedSoon", 1);
                    okToPress = false;
                    pressCounter = 0;
                }
            }
        }
    }

    public void showRedSoon()
    {
        green1.SetActive(false);
        green2.SetActive(false);
        green3.SetActive(false);
        green4.SetActive(false);
        green5.SetActive(false);
        green6.SetActive(false);
        red1.SetActive(true);
        red2.SetActive(true);
        red3.SetActive(true);
        red4.SetActive(true);
        red5.SetActive(true);
        red6.SetActive(true);
        okToPress = true;
    }

    public void TellUser()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MonologScript>().incomingText(8, 7);
    }

    public void moveCameraSoon()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().forceMoveAndRotationAndNothingElseAndFade(moveToThisObject.transform.position, moveToThisObject.transform.eulerAngles);
        Invoke("switchFloors", 3);
    }

    /// <summary>
    /// Places the holed walls where the solid walls were, plays the explosion sound and disables
    /// this object, so the puzzle stops responding.
    /// </summary>
    public void switchFloors()
    {
        wallsWithHole.SetActive(true);
        wallsWithHole.transform.position = wallsWithoutHole.transform.position;
        wallsWithoutHole.SetActive(false);
        dummyAudioForExplosion.GetComponent<PlayThisSound>().playThisSound();
        gameObject.SetActive(false);
        GameObject.FindGameObjectWithTag("MoverController").GetComponent<moverController>().justClickedThis(8, 3);
    }
}

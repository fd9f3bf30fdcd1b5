/*
 * Runs a puzzle in which a ball travels through the spelare objects in array order and has to pass
 * every goal on the way. pressedAButton numbers the goals by raycasting each leg of the path,
 * spawns the ball and turns the spelare colliders off. Update then moves the ball leg by leg and
 * turns goals green as it reaches them in number order. After the last leg it either records the
 * win and swings the door open, or turns the goals red and gives the pieces their colliders back
 * for another try. Completion is stored in PlayerPrefs under a key built from myPuzzleID, so Start
 * can restore a solved puzzle.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillerGame : MonoBehaviour
    {
        /// <summary>
        /// Path points in travel order. The ball starts at index 0, and the array needs at least
        /// two entries because the first target is spelare[1].
        /// </summary>
        public GameObject[] spelare;
        /// <summary>
        /// Each goal must carry a FillerGoal. A run counts as solved only when the ball passes as
        /// many goals as this array holds.
        /// </summary>
        public GameObject[] goal;
        public GameObject ball, door;
        /// <summary>
        /// currentGoalBallIsGoingToPass is the next goal expected: the one whose orderID is one
        /// more than the goals passed so far. Null means no goal is left to check.
        /// </summary>
        private GameObject ballObject, currentGoalBallIsGoingToPass;
        
        private bool moveBall, allGoalsHit, openDoor;
        public float ballSpeed;
        /// <summary>
        /// Degrees the door has turned so far while opening; the door stops once this passes 140.
        /// </summary>
        private float cum;
        private Vector3 currentGoalBall;
        private Vector3 currentRayStart;
        private Vector3 currentRayGoal;
        public int myPuzzleID;

        private bool gameActive, gameOver;

        public AudioSource mySource;
        public AudioClip mySoundClip;
        
        /// <summary>
        /// counter indexes the spelare entry the ball is heading to, and goalhitCounter counts the
        /// goals passed in this run.
        /// </summary>
        private int counter, rayCounter, goalhitCounter;
        void Start()
        {
            counter = 0;
            // A saved Reset flag clears this puzzle's completion before it is read below.
            if(PlayerPrefs.GetInt("Reset") == 1)
                {
                    PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID.ToString(), 0);
                }
            // A solved puzzle is restored without replay: the goals turn green and the door is
            // turned straight to 140 degrees.
            if(PlayerPrefs.GetInt("ThisGameIsDone_ID_"+myPuzzleID.ToString()) == 1)
                {
                    gameOver = true;
                    activateAllGreens();
                    door.transform.Rotate(new Vector3(0,140,0));
                }
            else
                {
                    activateAllReds();
                }
        }

        public void activateAllGreens()
            {
                foreach(GameObject goale in goal)
                    {
                        goale.GetComponent<FillerGoal>().activateGreen();
                    }
            }

        public void activateAllReds()
            {
                foreach(GameObject goale in goal)
                    {
                        goale.GetComponent<FillerGoal>().activateRed();
                    }
            }
        // Update is called once per frame
        void Update()
        {
        // The check follows the turn, so the door stops at the first total above 140. For example,
        // 139.5 degrees plus a 0.8-degree step leaves it at 140.3.
        if(openDoor)
            {
                door.transform.Rotate(new Vector3(0,1,0)*Time.deltaTime*40f);
                cum+=Time.deltaTime*40f;
                if(cum>140f)
                    {
                        openDoor = false;
                        door.GetComponent<PlayThisSound>().stopPlayingThisSound();
                    }
            }

            if(moveBall)
                {
                    

                    // MoveTowards never overshoots and lands exactly on currentGoalBall once the
                    // target is within one step, which the arrival test below relies on.
                    ballObject.transform.position = Vector3.MoveTowards(ballObject.transform.position, currentGoalBall, ballSpeed*Time.deltaTime);
                    
                    if(!allGoalsHit)
                    {
                        float dist = (Vector3.Distance(ballObject.transform.position, currentGoalBallIsGoingToPass.transform.position));

                      // Goals are checked by distance and not by collider, because
                      // checkGoalCollisions turns goal colliders off before the ball starts.
                      // The allowance grows by the ball's step this frame, so a goal lying between
                      // two frames' positions of a fast ball is still reached.
                      if(dist < 0.03f + ballSpeed*Time.deltaTime)
                      {                                
                        // ballPassedMethod sets the goal's orderID to zero, and the search below
                        // looks for 2 or more, so a passed goal is not picked again.
                        currentGoalBallIsGoingToPass.GetComponent<FillerGoal>().ballPassedMethod();
                        goalhitCounter++;
                        GetComponent<PlayThisSound>().playThisSoundOverRide();
                        currentGoalBallIsGoingToPass = null;
                          
                        // Looks for the goal numbered one past the count; after the second hit it
                        // wants orderID 3. If several goals share that number, the last one in the
                        // array wins.
                        foreach(GameObject goale in goal)
                            {
                                if(goale.GetComponent<FillerGoal>().orderID == goalhitCounter+1)
                                    {
                                        currentGoalBallIsGoingToPass = goale;
                                    }
                            }
                            

                            // No goal carries the next number, so distance checks stop for this
                            // run. The puzzle is solved and saved only if every goal in the array
                            // was passed.
                            if(currentGoalBallIsGoingToPass == null)
                                {
                                    allGoalsHit = true;
                                    if(goalhitCounter == goal.Length)
                                        {
                                            openDoor = true;
                                            gameOver = true;
                                            door.GetComponent<PlayThisSound>().playThisSound();
                                            PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID, 1);
                                        }
                                }
                           }
                    }
                 

                    // The ball has arrived at the current path point: aim it at the next point, or
                    // end the run after the last one.
                    if(ballObject.transform.position == currentGoalBall)
                        {
                            counter ++;
                            if(counter < spelare.Length)
                                {
                                    currentGoalBall = spelare[counter].transform.position;
                                }
                            else 
                                {
                                    // On a failed run the goals go red, the ball is removed and
                                    // the pieces get their colliders back. On a win the ball stays
                                    // where it stopped and the piece colliders stay off.
                                    if(!gameOver)
                                        {
                                            activateAllReds();
                                            Destroy(ballObject);  
                                            activateSpelare();
                                        }
                                        gameActive = false;
                                        // Runs in both cases, so the goal tags and colliders
                                        // changed by checkGoalCollisions are restored before the
                                        // next numbering.
                                        resetSpelare();
                                        moveBall = false;
                                        allGoalsHit = false;
                                }
                        }
                }
        }


    /// <summary>
    /// Undoes the marks checkGoalCollisions leaves on goals: it restores the FillerGoal tag and
    /// turns the colliders on, which the raycasts need in order to find the goals again.
    /// </summary>
    public void resetSpelare()
        {
            foreach(GameObject goale in goal)
                {
                    goale.transform.tag = "FillerGoal";
                    goale.transform.gameObject.GetComponent<Collider>().enabled = true;
                }
        }

    public void checkGoalCollisions()
        {
            // Numbers goals in the order the ball will meet them. IDs carry on across legs, so two
            // goals on the first leg and one on the second get 1, 2 and 3.
            int ID = 1;
            for(int i = 0; i < spelare.Length-1; i++)
                {
                    currentRayStart = spelare[i].transform.position;
                    currentRayGoal = spelare[i+1].transform.position;
                    Vector3 dir = (-currentRayStart + currentRayGoal);    
                    float dist = Vector3.Distance(currentRayStart, currentRayGoal);
                    
                    RaycastHit hit;

                    bool ready = false;

                    // Each goal found is retagged and has its collider turned off, so recasting
                    // the same ray from the same start passes through it and finds the next goal
                    // further along. The loop ends on a miss or on a hit that is not a FillerGoal,
                    // which leaves any goals behind that hit unnumbered.
                    while(!ready)
                        {
                            if(Physics.Raycast(currentRayStart, dir.normalized, out hit, dist))
                            {
                              if(hit.transform.tag == "FillerGoal")
                                {
                                    hit.transform.tag = "Dummy";
                                    hit.transform.gameObject.GetComponent<Collider>().enabled = false;
                                    hit.transform.gameObject.GetComponent<FillerGoal>().orderID = ID;
                                    ID++;
                                }
                                else 
                                    {
                                        ready = true;    
                                    }
                            }
                            else
                                {
                                    ready = true;
                                }  
                        }
                    
                }  
        }
        
        public void deactivateSpelare()
            {
                foreach(GameObject spel in spelare)
                    {
                        spel.GetComponent<Collider>().enabled = false;
                    }
            }
        public void activateSpelare()
            {
                foreach(GameObject spel in spelare)
                    {
                        spel.GetComponent<Collider>().enabled = true;
                    }
            }
        public void pressedAButton(int id_)
            {
                // Ignored while a run is in progress or after the puzzle is solved.
                if(!gameActive && !gameOver)
                    {
                        counter = 0;
                        ballObject = Instantiate(ball, spelare[0].transform.position, Quaternion.identity);
                        rayCounter = 0;
                        // Numbering happens before deactivateSpelare, while piece colliders may
                        // still be on; a ray that hits one ends the search on that leg.
                        checkGoalCollisions();
                        currentGoalBall = spelare[1].transform.position;
                        currentGoalBallIsGoingToPass = null;
                        foreach(GameObject goale in goal)
                            {
                                if(goale.GetComponent<FillerGoal>().orderID == 1)
                                    {
                                        currentGoalBallIsGoingToPass = goale;
                                    }
                            }
                        // With no goal numbered 1 there is nothing to check, so the distance test
                        // is skipped and the win branch, which only runs after a hit, cannot be
                        // reached in this run.
                        if(currentGoalBallIsGoingToPass == null)
                            {
                                allGoalsHit = true;
                            }
                        goalhitCounter = 0;
                        moveBall = true;
                        gameActive = true;
                        deactivateSpelare();

                    }

            }
    }

/*
 * Drives a ball-launching sequence: a click lifts a raiser, spawns a coloured ball and pushes it
 * away, then cycles a blocker and a launcher. ClickedOnMe sets raiseBall. When the raiser arrives,
 * Update spawns the ball and schedules launchSoon. launchSoon sets flags for a one-off push in
 * FixedUpdate, the raiser's return and the launcher's out-and-back move, and 0.3 s later it starts
 * the blocker move. Clicks are ignored until activateBallAgain shows the display ball again and
 * moves the blocker back. Ball colours follow red, then blue, then yellow as redDone and blueDone
 * advance the flags.
 */
using UnityEngine;

public class LitenPelare_BossScript : MonoBehaviour
{
    private bool launchBall;
    private bool raiseBall;
    private bool retractBall;
    /// <summary>
    /// Cleared by each accepted click and set again only by activateBallAgain, so clicks cannot
    /// start another launch before then.
    /// </summary>
    private bool okToMove;

    public GameObject ball, ballPositionObject;

    public GameObject ballRaiser, ballRaiserStartObject, ballRaiserEndObject;

    public GameObject fakeBall;

    public GameObject finalBlockerObject;

    public GameObject blocker;

    /// <summary>
    /// Rigidbody of the most recently spawned ball; FixedUpdate pushes it.
    /// </summary>
    private Rigidbody rg;

    private bool red, yellow, blue, gameComplete;

    private bool raiseBlocker;

    /// <summary>
    /// goalPositionBlocker is where the blocker goes next. It alternates between the final object's
    /// position and the blocker's start position.
    /// </summary>
    private Vector3 goalPositionBlocker, startBlockerPosition;
    public float movingSpeed;

    private Vector3 ballLauncherStartPosition, goalPositionBallLauncher;
    public GameObject ballLauncer, ballLauncherEndPosition;
    private bool startLauncerAnim;

    // Start is called before the first frame update
    void Start()
    {
        okToMove = true;
        red = true;

        goalPositionBlocker = finalBlockerObject.transform.position;

        startBlockerPosition = blocker.transform.position;

        ballLauncherStartPosition = ballLauncer.transform.position;
        goalPositionBallLauncher = ballLauncherEndPosition.transform.position;
    }

    void FixedUpdate()
    {
        // The push runs in the physics step and only once per launch, because the flag is cleared
        // right after it.
        if(launchBall){
            rg.AddForce(Vector3.forward*-10);
            launchBall = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(raiseBall){
            ballRaiser.transform.position = Vector3.MoveTowards(ballRaiser.transform.position, ballRaiserEndObject.transform.position, movingSpeed*Time.deltaTime);

            // On arrival the raiser snaps to the exact end point, the launch is scheduled for 0.5
            // s later, and the new ball spawns at ballPositionObject.
            if(Vector3.Distance(ballRaiser.transform.position, ballRaiserEndObject.transform.position) < 0.001f ){
                ballRaiser.transform.position = ballRaiserEndObject.transform.position;
                raiseBall = false;
                Invoke("launchSoon", 0.5f);
                GameObject newBall = Instantiate(ball, ballPositionObject.transform.position, Quaternion.identity);
                // The ball takes the colour of the first flag that is set. After yellowDone no
                // flag is set, so the ball keeps its prefab colour and no colour field on it is
                // marked.
                if(red){
                    newBall.GetComponent<correctBallMovement>().redball = true;
                    newBall.GetComponent<Renderer>().material.color = Color.red;
                }
                else if(yellow){
                    newBall.GetComponent<correctBallMovement>().yellowball = true;
                    newBall.GetComponent<Renderer>().material.color = Color.yellow;
                }
                else if(blue){
                    newBall.GetComponent<correctBallMovement>().blueball = true;
                    newBall.GetComponent<Renderer>().material.color = Color.blue;
                }
                rg = newBall.GetComponent<Rigidbody>();

                // The display ball stays hidden while the spawned one is in play, until
                // activateBallAgain shows it again.
                fakeBall.SetActive(false);
            }

        }

        if(retractBall){
            ballRaiser.transform.position = Vector3.MoveTowards(ballRaiser.transform.position, ballRaiserStartObject.transform.position, movingSpeed*Time.deltaTime);

            if(Vector3.Distance(ballRaiser.transform.position, ballRaiserStartObject.transform.position) < 0.001f){
                ballRaiser.transform.position = ballRaiserStartObject.transform.position;
                retractBall = false;
            }

        }

        if(raiseBlocker){
            blocker.transform.position = Vector3.MoveTowards(blocker.transform.position, goalPositionBlocker, movingSpeed*Time.deltaTime);
            // Each finished move flips the target, so launchSoon sends the blocker to the final
            // position and activateBallAgain sends it back to the start.
            if(Vector3.Distance(blocker.transform.position, goalPositionBlocker) < 0.001f){
                if(goalPositionBlocker == finalBlockerObject.transform.position){
                    goalPositionBlocker = startBlockerPosition;
                }
                else{
                    goalPositionBlocker = finalBlockerObject.transform.position;
                }
                raiseBlocker = false;
            }
        }

        if(startLauncerAnim){
            // The launcher moves three times faster than the raiser and the blocker. When it
            // reaches the end point its goal becomes the start, and reaching the start ends the
            // animation and resets the goal to the end for the next launch.
            ballLauncer.transform.position = Vector3.MoveTowards(ballLauncer.transform.position, goalPositionBallLauncher, movingSpeed*3*Time.deltaTime);

            if(Vector3.Distance(ballLauncer.transform.position, goalPositionBallLauncher) < 0.001f && goalPositionBallLauncher == ballLauncherEndPosition.transform.position){
                goalPositionBallLauncher = ballLauncherStartPosition;
            }
            else if(Vector3.Distance(ballLauncer.transform.position, goalPositionBallLauncher) < 0.001f && goalPositionBallLauncher == ballLauncherStartPosition){
                startLauncerAnim = false;
                goalPositionBallLauncher = ballLauncherEndPosition.transform.position;
            }
        }
    }


    public void launchSoon(){
        launchBall = true;
        retractBall = true;
        startLauncerAnim = true;
        Invoke("RaiseBlockerMethod", 0.3f);
    }

    public void RaiseBlockerMethod(){
        raiseBlocker = true;
    }

    public void ClickedOnMe(){
        if(okToMove){
            raiseBall = true;
            okToMove = false;
        }
        
    }

    public void raiseBallMethod(){
        // Unlike ClickedOnMe, this starts the raise without checking or clearing okToMove.
        raiseBall = true;
    }

    public void activateBallAgain(){
        fakeBall.SetActive(true);
        okToMove = true;

        raiseBlocker = true;
    }

    /// <summary>
    /// The colour methods advance the order; red is set in Start, so the first launch is red.
    /// </summary>
    public void redDone(){
        // The display ball is recoloured to the colour the next spawned ball will have.
        fakeBall.GetComponent<Renderer>().material.color = Color.blue;
        red = false;
        blue = true;
    }

    public void blueDone(){
        fakeBall.GetComponent<Renderer>().material.color = Color.yellow;
        blue = false;
        yellow = true;
    }

    public void yellowDone(){
        // With every colour flag now false, later launches spawn an uncoloured ball.
        yellow = false;
        gameComplete = true;

        Debug.Log("Klarat spelet");
    }
}

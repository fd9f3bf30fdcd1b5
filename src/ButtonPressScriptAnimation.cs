using UnityEngine;

/// <summary>
/// Moves a button in along moveDirection by pressDistance, reports its ID to Boss at the bottom,
/// then returns to the start.
/// </summary>
public class ButtonPressScriptAnimation : MonoBehaviour
{
    public bool x_axis;
    public bool y_axis;
    public bool z_axis;
    public bool specialDirection;
    public Vector3 specialDirectionVector3;

    public float pressDistance;
    public float movingSpeed;
    

    public bool startAnimation;

    Vector3 moveDirection;
    Vector3 startPosition;
    Vector3 goalPosition;

    public GameObject Boss;
    public int ID;
    /// <summary>
    /// When set, the ID is sent at once on click and no travel animation runs.
    /// </summary>
    public bool specialCase;//ifall vi bara ska göra en saak, ej gå runt 1-5 ordning

    public bool tonGame;
    public bool snurrStatorGame;
    public bool bro3;

    public AudioSource myAudioSource;
    public AudioClip myAudioClip;

    public bool delayMyStart;
    // Start is called before the first frame update
    void Start()
    {
        // Checked in order, so the last set flag wins; with none set moveDirection stays zero and
        // the button does not move.
        if(x_axis == true)
        {
            moveDirection = new Vector3(1.0f,0.0f,0.0f);
        }
        if(y_axis == true)
        {
            moveDirection = new Vector3(0.0f,1.0f,0.0f);
        }
        if(z_axis == true)
        {
            moveDirection = new Vector3(0.0f,0.0f,1.0f);
        }
        if(specialDirection == true)
        {
            moveDirection = specialDirectionVector3;
        }

        if(delayMyStart == false)
        {
            //start position
            startPosition = gameObject.transform.position;

            goalPosition = startPosition - (moveDirection * pressDistance);
        }
        else
        {
            // Waits for the object to settle before recording its start position, so a later
            // placement is used as rest position.
            Invoke("delayIt", 0.5f);
        }

        // SFX set to 0 mutes this button by zeroing its source volume.
        if(PlayerPrefs.GetInt("SFX") == 0 && myAudioSource != null)
        {
            myAudioSource.volume = 0;
        }

    }


    public void delayIt()
    {
        //start position
        startPosition = gameObject.transform.position;

        goalPosition = startPosition - (moveDirection * pressDistance);
    }
    // Update is called once per frame
    void Update()
    {
        if(startAnimation == true)
        {
            //move toward goal position
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, goalPosition, Time.deltaTime * movingSpeed);

            //if we are at the goal position, then we need to start going back
            if (gameObject.transform.position == goalPosition && goalPosition == startPosition - (moveDirection * pressDistance))
            {
                goalPosition = startPosition;

                //Send message that we have pressed
                //Now if different games are active
                if(tonGame == false && snurrStatorGame == false && bro3 == false)
                {
                    // SendMessage reaches any component on Boss with a pressedAButton method, such
                    // as BlendGame.
                    Boss.SendMessage("pressedAButton",ID);
                }
                else
                {
                    if(tonGame == true)
                    {
                        Boss.GetComponent<NotScript>().pressedAButton(ID);
                    }
                    if(snurrStatorGame == true)
                    {
                        Boss.GetComponent<TrailerParent>().pressedAButton(ID);
                    }
                    if(bro3 == true)
                    {
                        Boss.GetComponent<BroScript>().lowerBridge();
                    }
                }
            }
            //if we are at the start position we are done (at once when the button does not move)
            if (gameObject.transform.position == goalPosition && goalPosition == startPosition)
            {
                // Resetting the goal here re-arms the next press to move inward first.
                startAnimation = false;

                goalPosition = startPosition - (moveDirection * pressDistance);
            }

        }
    }

    public void ClickedOnMe()
    {
        // Skips the click sound while one is still playing, so rapid clicks do not stack sounds.
        if(myAudioSource != null && myAudioSource.isPlaying == false)
        {
            myAudioSource.PlayOneShot(myAudioClip);
        }
        if(startAnimation == false)
        {
            startAnimation = true;
        }
        if(specialCase == true)//send number away directly without animation
        {
            startAnimation = false;
            Boss.SendMessage("pressedAButton",ID);
        }
    }
}

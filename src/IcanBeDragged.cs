/*
 * Holds the settings for an object dragged along one world axis, chosen by direction, and reacts
 * to the drag. It plays a clip each time the summed movement passes a threshold. On release,
 * IJustLetGo forwards to Fifth_Controller or OpenDoorRoom_10, or starts a slide back. In the damm
 * game the slide ends at maxPosition and then calls FiskeDammScript.startLine on myParent. When
 * IGotClamped is set, minPos and maxPos are read from the two marker objects along the chosen
 * axis.
 */
using UnityEngine;

public class IcanBeDragged : MonoBehaviour
{
    //0 = X, 1 = Y, 2 = Z
    public int direction;
    public bool IGotClamped;
    public bool IneedToKnowIfYouLetGo;
    public GameObject maxPosition; //top
    public GameObject minPosition; //bottom
    public float minPos;
    public float maxPos;

    public bool tellparentImMoving;
    public bool door10;
    public bool kloss5thGame;
    public bool dammGame;
    public GameObject myParent;

    public int id_;

    Vector3 oldPosition;

    bool returnToStart;

    //for the sound of cogwheels and the bluecircles
    public AudioSource myAudioSource;
    public AudioClip myAudioClip;
    public bool doIHaveSound;
    public float speedToTriggerSound;

    float myMovingSpeed;

    float myOldPosition;

    float totalDistance;
    // Start is called before the first frame update
    void Start()
    {
        // With SFX turned off the source is muted rather than removed, so the rest of the sound
        // logic still runs.
        if(PlayerPrefs.GetInt("SFX") == 0 && myAudioSource != null){
            myAudioSource.volume = 0f;
        }

        if (doIHaveSound){
            if(direction == 0){
                myOldPosition = transform.position.x;
            } else if(direction == 1){
                myOldPosition = transform.position.y;
            } else if(direction == 2){
                myOldPosition = transform.position.z;
            }
        }
        

        if (IGotClamped)
        {
            if (direction == 0)
            {
                minPos = minPosition.transform.position.x;
                maxPos = maxPosition.transform.position.x;
            }else if(direction == 1){
                minPos = minPosition.transform.position.y;
                maxPos = maxPosition.transform.position.y;
            }else if(direction == 2){
                minPos = minPosition.transform.position.z;
                maxPos = maxPosition.transform.position.z;
            }

            // Length of the allowed range, used below to express movement as a fraction of the
            // whole track.
            totalDistance = Mathf.Abs(maxPos - minPos);


        }

        if (tellparentImMoving)
        {
            oldPosition = transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (doIHaveSound)
        {
            if(direction == 0){
                // Adds this frame's travel as a fraction of the track. For example, 0.1 units on a
                // 2-unit track adds 0.05, so a threshold of 0.2 plays the clip after 0.4 units of
                // travel.
                myMovingSpeed += Mathf.Abs(transform.position.x - myOldPosition) / totalDistance;
                myOldPosition = transform.position.x;

            }
            else if(direction == 1){
                myMovingSpeed += Mathf.Abs(transform.position.y - myOldPosition) / totalDistance;
                myOldPosition = transform.position.y;
            }
            else if (direction == 2)
            {
                myMovingSpeed += Mathf.Abs(transform.position.z - myOldPosition) / totalDistance;
                myOldPosition = transform.position.z;
            }

            if(myMovingSpeed > speedToTriggerSound){
                if(!myAudioSource.isPlaying){
                    myAudioSource.PlayOneShot(myAudioClip);
                }

                // The sum resets even when the clip was still playing, so travel during playback
                // does not queue another clip.
                myMovingSpeed = 0;
            }
        }

        if (returnToStart)
        {
            // Slides back at 1 unit per second; startLine runs once, on the frame the object
            // reaches maxPosition.
            transform.position = Vector3.MoveTowards(transform.position, maxPosition.transform.position, 1f * Time.deltaTime);
            if(transform.position == maxPosition.transform.position)
            {
                returnToStart = false;
                myParent.GetComponent<FiskeDammScript>().startLine();
            }
        }
    }

    public void IJustLetGo()
    {
        if (kloss5thGame)
        {
            GetComponent<Fifth_Controller>().resetPosition();
        }

        if (door10)
        {
            myParent.GetComponent<OpenDoorRoom_10>().hingePosition(transform.position);
        }

        if (dammGame)
        {
            returnToStart = true;
        }
    }
}

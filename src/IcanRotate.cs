/*
 * Follows an object the player rotates and reports on it to puzzle parents chosen by flags. It can
 * play a clip for each amount of rotation on axisToRotate. For the spinning jenny it counts the
 * signed total turn around the world vertical, and for the crane it maps changes of the z angle to
 * the length of myChild. On release it tells SpinningJennyParent, TurningWheelGame or
 * TurningEyeParent. resetAngleCounter restarts the total turn from the current orientation.
 */
using UnityEngine;

public class IcanRotate : MonoBehaviour
{
    //0 is x, 1 is y, 2 is z
    public int axisToRotate;
    public bool updownRotation;
    public int axisToDragToRotateForUpDown;
    public GameObject myPivotObject;
    public Vector3 myPivot;
    public bool externalPivot;

    public bool yz;
    public bool yx;

    public bool countCumAngle;

    public bool rotateOtherWay;

    public bool IneedToKnowIfYouLetGo;

    public GameObject myParent;
    public GameObject myChild;

    float angleCounter;
    float oldAngle;

    float totalRotation;

    Vector3 lastPoint;

    public bool onlyClockWise;
    public bool spinningJenny;
    public bool spinningHjul;
    public bool TurningEye;

    public bool shouldOffsetBeMinus;

    public bool kranRoom16;

    //for the sound of cogwheels and the bluecircles
    public AudioSource myAudioSource;
    public AudioClip myAudioClip;
    float audioSpeed;
    float oldangleForSpeed;
    public float speedAngleAudio;
    public bool iGotSound;

    public GameObject kugge1;

    void Start()
    {
        if (externalPivot)
        {
            myPivot = myPivotObject.transform.position;
        }
        else
        {
            myPivot = transform.position;
        }

        if (countCumAngle)
        {
            // Local up projected onto the horizontal plane; comparing it from frame to frame gives
            // the turn around the world y axis.
            lastPoint = transform.TransformDirection(Vector3.up);
            lastPoint.y = 0f;
        }

        if (kranRoom16)
        {
            oldAngle = transform.eulerAngles.z;
        }

        if (PlayerPrefs.GetInt("SFX") == 0 && myAudioSource != null)
        {
            myAudioSource.volume = 0f;
        }

        if(axisToRotate == 0){
            oldangleForSpeed = transform.eulerAngles.x;
        }
        if(axisToRotate == 1){
            oldangleForSpeed = transform.eulerAngles.y;
        }
        if (axisToRotate == 2)
        {
            oldangleForSpeed = transform.eulerAngles.z;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (iGotSound)
        {
            if(axisToRotate == 0){
                // Raw per-frame change summed, with the sum reset only when the clip starts, so
                // rotation during playback carries over.
                audioSpeed += Mathf.Abs(transform.eulerAngles.x - oldangleForSpeed);
                oldangleForSpeed = transform.eulerAngles.x;

                if (audioSpeed > speedAngleAudio && !myAudioSource.isPlaying)
                {
                    myAudioSource.PlayOneShot(myAudioClip);
                    audioSpeed = 0;
                }
            }

            if(axisToRotate == 1){
                audioSpeed += Mathf.Abs(transform.eulerAngles.y - oldangleForSpeed);
                oldangleForSpeed = transform.eulerAngles.y;

                if (audioSpeed > speedAngleAudio && !myAudioSource.isPlaying)
                {
                    myAudioSource.PlayOneShot(myAudioClip);
                    audioSpeed = 0;
                }
            }

            if(axisToRotate == 2){
                audioSpeed += Mathf.Abs(transform.eulerAngles.z - oldangleForSpeed);
                oldangleForSpeed = transform.eulerAngles.z;

                if (audioSpeed > speedAngleAudio && !myAudioSource.isPlaying)
                {
                    myAudioSource.PlayOneShot(myAudioClip);
                    audioSpeed = 0;
                    // The spinning jenny also asks kugge1 to play its sound soon, each time its
                    // own clip fires.
                    if (spinningJenny)
                    {
                        kugge1.GetComponent<PlayThisSound>().playThisSoundSoon();

                    }
                }
            }
        }

        if (countCumAngle)
        {
            Vector3 newPoint = transform.TransformDirection(Vector3.up);
            newPoint.y = 0f;

            // Unsigned angle between the two projections; the sign comes from the cross product
            // below.
            float angle = Vector3.Angle(lastPoint, newPoint);

            if (Vector3.Cross(lastPoint, newPoint).y < 0f)
            {
                //CW
                angle *= -1;
            }

            // For example, turning 30 degrees one way and 10 degrees back leaves 20 here.
            totalRotation += angle;

            lastPoint = newPoint;

            if (spinningJenny)
            {
                // openLock is told every frame whether the z angle changed since the last frame,
                // that is, whether the wheel is moving right now.
                if (this.transform.eulerAngles.z != oldAngle)
                {
                    myParent.GetComponent<SpinningJennyParent>().openLock(true);
                }
                else
                {
                    myParent.GetComponent<SpinningJennyParent>().openLock(false);
                }
                oldAngle = this.transform.eulerAngles.z;
            }


        }

        if (kranRoom16)
        {
            // Frame changes of 50 degrees or more are skipped, which drops the jump when z wraps:
            // 359 to 1 reads as -358.
            if(Mathf.Abs(transform.eulerAngles.z - oldAngle) < 50f){
                float offset = transform.eulerAngles.z - oldAngle;

                // Turning 10 degrees changes the child's z scale by 0.01.
                offset /= 1000f;

                myChild.transform.localScale += new Vector3(0f, 0f, offset);

                // Keeps the length between 0.6 and 3; the clamp also sets the x and y scale to 1.
                if(myChild.transform.localScale.z < 0.6f){
                    myChild.transform.localScale = new Vector3(1f, 1f, 0.6f);
                } else if(myChild.transform.localScale.z > 3f){
                    myChild.transform.localScale = new Vector3(1f, 1f, 3f);
                }
            }
            
            // Updated even on a skipped frame, so the next frame compares against the current
            // angle.
            oldAngle = transform.eulerAngles.z;
        }
    }

    //function to let the parent know if the user let go, so it could check if the kugge is placed correctly.
    public void IJustLetGo()
    {
        if (spinningJenny)
        {
            myParent.GetComponent<SpinningJennyParent>().checkKuggePositionForLock();
            // The sent total is the net turn with its sign dropped, so a full turn either way
            // reports 360.
            totalRotation = Mathf.Abs(totalRotation);
            myParent.GetComponent<SpinningJennyParent>().howMuchDidItRotate(totalRotation);
        }
        if (spinningHjul)
        {
            // The wheel reports its z angle as it was left.
            myParent.GetComponent<TurningWheelGame>().angleOfTheWheel(transform.eulerAngles.z);
        }

        if (TurningEye)
        {
            myParent.GetComponent<TurningEyeParent>().justLetGoOfAWheel();
        }

    }

    public void resetAngleCounter()
    {
        totalRotation = 0f;
        lastPoint = transform.TransformDirection(Vector3.up);
        lastPoint.y = 0f;
    }
}

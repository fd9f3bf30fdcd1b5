using UnityEngine;

/// <summary>
/// This spins the object about local z at speed degrees per second, optionally ramping up from 0.
/// </summary>
public class KuggScript : MonoBehaviour
{

    public float speed;
    public float speedATM;
    float speedGoal, stepSize;
    public bool increasingSpeed;
    public bool gotSound;
    public AudioSource mySouce;
    public AudioClip myClip;

    // Start is called before the first frame update
    void Start()
    {
        speedATM = 0;
        speedGoal = Mathf.Abs(speed);
        // The ramp takes about 400 frames, so its length depends on frame rate. speedGoal is the
        // absolute value; the ramp ends on it with the sign of speed.
        stepSize = speed / 400;
        if (increasingSpeed)
        {
            speed = speedATM;
        }
        // With SFX saved as 0, this source is muted at start only.
        if(PlayerPrefs.GetInt("SFX") == 0)
        {
            if(mySouce != null)
            {
                mySouce.volume = 0;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, 1 * speed * Time.deltaTime));
        // When gotSound is set, mySouce must be assigned. The clip restarts each time it finishes.
        if (gotSound && !mySouce.isPlaying)
        {
            mySouce.PlayOneShot(myClip);
        }
        if (increasingSpeed)
        {
            speedATM += stepSize;
            speed = speedATM;
            if (Mathf.Abs(speed) > speedGoal)
            {
                speed = speedGoal * Mathf.Sign(stepSize);
                increasingSpeed = false;
            }
        }

    }

    
}

using UnityEngine;

/// <summary>
/// This scrolls the material's texture offset to animate a belt, along u, or along v when yDiff is
/// set.
/// </summary>
public class KuggRemScript : MonoBehaviour
{
    Renderer rend;
    public float speed;
    public float speedATM;
    float speedGoal, stepSize;
    public bool increasingSpeed, yDiff;
    Vector2 dir;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
        speedATM = 0;
        speedGoal = Mathf.Abs(speed);
        // A ramp reaches its goal in about 400 frames. For example, speed 0.08 gives steps of
        // 0.0002.
        stepSize = speed / 400;
        if (increasingSpeed)
        {
            speed = speedATM;
        }
        // dir is set here and again each frame from speed, so later speed changes, including the
        // ramp, change the scroll rate.
        dir = new Vector2(speed, 0);
        if (yDiff)
        {
            dir = new Vector2(0, speed);
        }
    }

    // Update is called once per frame
    void Update()
    {
        dir = yDiff ? new Vector2(0, speed) : new Vector2(speed, 0);
        rend.material.mainTextureOffset += dir * Time.deltaTime;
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

/*
 * Makes the kugge object follow this object's Z angle every frame. With xAxis it drives kugge's X
 * angle one to one. With yAxis it drives kugge's Z angle, scaled by speed and reversed when
 * otherWay is set. An offset taken in Start keeps kugge's starting pose, and kugge's other two
 * angles stay at their Start values.
 */
using UnityEngine;

public class rotateWithMe : MonoBehaviour
{

    public GameObject kugge;
    public bool xAxis;
    public bool yAxis;
    private float start;
    private float offset;
    private float y, z, x;

    public bool otherWay;
    private float direction;
    private float oldZ;
    public float speed;

    public bool superSpecialSparr;
    public bool snurraFlakt;
    public bool finalGame;

    // Use this for initialization
    void Start()
    {
        // An unset speed of 0 is treated as 1.
        if(speed == 0)
        { speed = 1; };
        if (xAxis)
        {
            start = transform.eulerAngles.z;
            // The X-following case always follows one to one; speed is not used.
            offset = kugge.transform.eulerAngles.x - start;
        }
        else if (yAxis)
        {
           start = transform.eulerAngles.z;
            // The offset keeps kugge where it is at start: with start 30, speed 2 and kugge at
            // 100, the offset is 40, and 30*2+40 = 100.
            offset = kugge.transform.eulerAngles.z - start*speed;
        }

        x = kugge.transform.eulerAngles.x;
        y = kugge.transform.eulerAngles.y;
        z = kugge.transform.eulerAngles.z;
        // For the reversed direction the start term is added, because in Update this object's
        // angle is negated before offset is applied; the X-following case keeps its offset.
        if (otherWay) { direction = -1;  if (!xAxis) { offset = kugge.transform.eulerAngles.z + start*speed; } } else { direction = 1;  }

    }

    // Update is called once per frame
    void Update()
    {
        // xAxis takes precedence over yAxis when both are set.
        if(xAxis)
        {
            kugge.transform.eulerAngles = new Vector3(transform.eulerAngles.z + offset, y, z);
        } else if (yAxis)
        {
            // Each yAxis branch recomputes kugge's absolute Z from this object's current angle, so
            // no error builds up across frames.
            if (otherWay)
            {
                if (speed != 1)
                {
                    kugge.transform.eulerAngles = new Vector3(x, y, (-transform.eulerAngles.z)*speed + offset);
                } else
                {
                    kugge.transform.eulerAngles = new Vector3(x, y, -transform.eulerAngles.z + offset);
                }
                
            } else if (superSpecialSparr)
            {
                kugge.transform.eulerAngles = new Vector3(x, y, transform.eulerAngles.z*speed + offset);
            } else if (!finalGame)
            {
                kugge.transform.eulerAngles = new Vector3(x, y, transform.eulerAngles.z*speed + offset);
            } else
            {
                kugge.transform.eulerAngles = new Vector3(x, y, transform.eulerAngles.z * speed + offset);
                print(offset);
            }

       
        }
    }
}

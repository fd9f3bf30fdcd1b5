using UnityEngine;

public class GravityArrow : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Sways back and forth: the angular speed follows cos(time), peaking at about 10 degrees
        // per second.
        transform.Rotate(new Vector3(10.1f * Mathf.Cos(Time.time), 0, 0) * Time.deltaTime);
    }
}

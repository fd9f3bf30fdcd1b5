using UnityEngine;

public class ChangePlaneSize : MonoBehaviour
{

    private float changer = 0;

    private float start;

    // Use this for initialization
    void Start()
    {
        start = transform.localScale.x;
    }

    // Update is called once per frame
    void Update()
    {
        // Each axis swings between 0.75 and 1.25 of the starting width, e.g. start 4 gives 3 to 5;
        // Y stays fixed at 1.
        transform.localScale = new Vector3(start + start * .25f * Mathf.Sin(Time.time), 1, start + start * .25f * Mathf.Sin(Time.time));

    }
}

/*
 * Spins this object about its local z axis at rotSpeed degrees per second. It also bobs around the
 * y captured at start, by up to floatStrength either way. With delayme, that baseline y is taken
 * 0.2 s after Start, and the object stays still until then.
 */
using UnityEngine;

public class GemMachinePyramidFloater : MonoBehaviour
{
    public float rotSpeed;
    public float floatStrength;

    private float orignalY;

    public bool delayme;

    private bool start;

	// Use this for initialization
	void Start()
    {
        if (!delayme)
        {
            orignalY = transform.position.y;
            start = true;
        }
        else
        {
            Invoke("startSoon", 0.2f);
        }

	}

    public void startSoon()
    {
        orignalY = transform.position.y;
        start = true;
    }
	
	// Update is called once per frame
	void Update()
    {
        if (start)
        {
            transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * rotSpeed);
            // Uses the sine of global time, so every floater bobs in step with a period of about
            // 6.28 s. Only y is set; x and z are kept.
            transform.position = new Vector3(transform.position.x, orignalY + Mathf.Sin(Time.time) * floatStrength, transform.position.z);
        }

	}
}

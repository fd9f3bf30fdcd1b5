using UnityEngine;

/// <summary>
/// Makes a torch light flicker by varying intensity and range around their starting values.
/// </summary>
public class LightController : MonoBehaviour
{
    private Light myLight;

    private float intensity;
    private float range;

    // Start is called before the first frame update
    void Start()
    {
        myLight = GetComponent<Light>();
        intensity = myLight.intensity;
        range = myLight.range;
    }

    // Update is called once per frame
    void Update()
    {
        // With the stored base values, intensity swings by up to 0.5 and range by up to 0.02 on a
        // sine wave of about 6.3 seconds.
        myLight.intensity = intensity - 0.5f * Mathf.Sin(Time.time*1);
        myLight.range = range - 0.02f * Mathf.Sin(Time.time*1);
    }
}

using UnityEngine;

/// <summary>
/// Removes its object four seconds after it starts.
/// </summary>
public class DestroyMeAuto : MonoBehaviour
{
    float timer;
    // Start is called before the first frame update
    void Start()
    {
        timer = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > timer + 4)
        {
            Destroy(this.gameObject);
        }

    }
}

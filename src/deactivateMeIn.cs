using UnityEngine;

public class deactivateMeIn : MonoBehaviour
{
    float time;
    public float deactivteIN;
    bool deactivated;
    // Start is called before the first frame update
    void Start()
    {
        time = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // The flag keeps SetActive(false) from running again; the delay counts from Start, not
        // from enabling.
        if(Time.time > time+deactivteIN && !deactivated)
        {
            gameObject.SetActive(false);
            deactivated = true;
        }
    }
}

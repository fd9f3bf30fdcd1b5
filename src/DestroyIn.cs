using UnityEngine;

/// <summary>
/// Removes its object two seconds after destroyThis is called.
/// </summary>
public class DestroyIn : MonoBehaviour
{
    float time;
    bool destroy;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(destroy == true)
        {
            if(Time.time > time + 2)
            {
                Destroy(this.gameObject);
            }
        }
    }

    public void destroyThis()
    {
        time = Time.time;
        destroy = true;
    }
}

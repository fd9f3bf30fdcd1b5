using UnityEngine;

/// <summary>
/// Destroys its object three seconds after spawning.
/// </summary>
public class KilleMeSoon : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Invoke("destroy", 3);
        // Pulls anything spawned behind -7.9 forward to -7.8 on z.
        if (transform.position.z < -7.9f)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, -7.8f);
        }



    }

    public void destroy() {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

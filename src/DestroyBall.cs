using UnityEngine;

public class DestroyBall : MonoBehaviour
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
        // Removes the ball 5 seconds after its Start.
        if (Time.time > timer + 5)
        {
            Destroy(gameObject);
        }
    }
}

using UnityEngine;

public class DroppeScript : MonoBehaviour
{
    public float speed;
    public float death;


    // Start is called before the first frame update
    void Start()
    {
        // Self-destructs death seconds after spawning.
        Invoke("destroyMe", death);
    }

    public void destroyMe()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // Called every frame while the drop falls.
        GetComponent<PlayThisSound>().playThisSound();
        transform.Translate(new Vector3(0, -1, 0) * 0.1f* speed*Time.deltaTime);
    }
}

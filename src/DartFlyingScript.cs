/*
 * Handles a dart's trigger hits. Colliders tagged CameraMover are ignored. A BrasDetector is
 * ignited, while anything else gets a fire object at the hit point. Every other hit also spawns a
 * sound object and destroys the dart.
 */
using UnityEngine;

public class DartFlyingScript : MonoBehaviour
{
    public Vector3 myDirection;
    public bool moving;
    public float mySpeed;
    public float gravitySpeed;

    public float startingAngleZ;
    public float startingAngleX;

    public GameObject fire;
    public GameObject dummyObjectForSound;
    // Start is called before the first frame update
    void Start()
    {
        myDirection = myDirection.normalized;
        moving = true;
    }



    private void OnTriggerEnter(Collider other)
    {

        // CameraMover colliders are passed through with no effect.
        if (other.transform.tag == "CameraMover"){ }
        else
        {
            if (other.transform.tag == "BrasDetector")
            {
                other.GetComponent<BrasDetector>().ignite();
            }

            else
            {
                Instantiate(fire, this.transform.position, Quaternion.identity);
            }
            // The sound is spawned as a separate object, so it is not removed when the dart is
            // destroyed.
            Instantiate(dummyObjectForSound, this.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
           
        }

        
    }
}

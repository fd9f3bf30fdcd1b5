/*
 * When it hits an object tagged CannonVase, the ball reports to KanonGame3rd on the object tagged
 * KannonGame, which Start looks up once, and then destroys itself.
 */
using UnityEngine;

public class cannonballScript : MonoBehaviour
{
    GameObject kannon;
    // Start is called before the first frame update
    void Start()
    {
        kannon = GameObject.FindGameObjectWithTag("KannonGame");
    }

    public void OnCollisionEnter(Collision collision)
    {
        
        if(collision.transform.tag == "CannonVase")
        {
            kannon.GetComponent<KanonGame3rd>().finished();
            Destroy(gameObject);
        }
        
    }
}

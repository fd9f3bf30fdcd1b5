/*
 * Handles a crane stone touching another stone or the crane flap. The first such hit for each
 * stone is reported once to the object tagged CraneParent through StoneJustHitSomething. The
 * trigger and collision handlers follow the same rules, so either kind of contact counts only
 * once. destroyObject removes the stone after a delay.
 */
using UnityEngine;

public class KlossCollisionScript : MonoBehaviour
{
    public GameObject CraneParent;

    public int klossTypeID;

    private bool stopped;
    private bool stoppedFlap;
    private bool checkForVibrations;

    private bool turnOnGravity;
    private Rigidbody rg;

    // Start is called before the first frame update
    void Start()
    {
        CraneParent = GameObject.FindGameObjectWithTag("CraneParent");
        rg = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "CraneStoneBorder" && !stopped)
        {
            CraneParent.GetComponent<CraneParentScript>().StoneJustHitSomething();
            stopped = true;
            // The other object must carry this script; otherwise GetComponent returns null and the
            // call throws.
            other.gameObject.GetComponent<KlossCollisionScript>().checkForVibrations = true;
        }
        else if (other.transform.tag == "CraneFlap" && !stoppedFlap)
        {
            // A flap hit after a stone hit reports nothing new. It still sets stoppedFlap, so
            // later flap contacts are ignored.
            if (!stopped)
            {
                CraneParent.GetComponent<CraneParentScript>().StoneJustHitSomething();
            }
            stoppedFlap = true;
            stopped = true;
        }
        
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "CraneStoneBorder" && !stopped)
        {
            
            Debug.Log("TouchingOtherStone");
            CraneParent.GetComponent<CraneParentScript>().StoneJustHitSomething();
            stopped = true;
            checkForVibrations = true;
            collision.gameObject.GetComponent<KlossCollisionScript>().checkForVibrations = true;
            Debug.Log("Checking vibration on other object COLLISION");
        }
        else if (collision.transform.tag == "CraneFlap" && !stoppedFlap)
        {
            if (!stopped)
            {
                CraneParent.GetComponent<CraneParentScript>().StoneJustHitSomething();
            }
            stoppedFlap = true;
            stopped = true;
        }
    }

    public void destroyObject()
    {

            GetComponent<Collider>().enabled = false;
            // Invoke finds the method by name, so renaming destroyIn2 breaks the delayed destroy.
            // The collider stays off for the two seconds, so the stone makes no new hits.
            Invoke("destroyIn2", 2.0f);
        
    }

    public void destroyIn2()
    {
        GetComponent<Collider>().enabled = false;
        Destroy(this.gameObject);
    }
}

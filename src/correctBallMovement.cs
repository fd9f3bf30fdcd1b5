/*
 * Keeps a ball moving along one axis at a fixed speed. When the ball enters or leaves a Cover
 * trigger, it drops for 0.3 seconds and then freezes. Leaving a cover whose colour matches the
 * ball reports that colour to LitenPelare_BossScript. Each drop ends by telling that boss to
 * activate a ball again and destroying this one.
 */
using UnityEngine;

public class correctBallMovement : MonoBehaviour
{

    /// <summary>
    /// Cached in Start, so Update and the trigger handlers depend on a Rigidbody being present.
    /// </summary>
    Rigidbody rg;

    public bool redball;
    public bool yellowball;
    public bool blueball;

    GameObject ballboss;
    float speed = 0.2f;
    // Start is called before the first frame update
    void Start()
    {
        rg = GetComponent<Rigidbody>();
        ballboss = GameObject.FindGameObjectWithTag("BallBoss");

        

    }

    // Update is called once per frame
    void Update()
    {
        // The checks run in order and each reads the velocity left by the one before. Example:
        // (0.5, 0.2, 0) has an x of 0.5, which is above 0.15, so velocity becomes about (0.186, 0,
        // 0). The y and z checks then see 0 and pass. Components at or below 0.15 are left
        // untouched.
        if(Mathf.Abs(rg.velocity.x) > 0.15f)
        {
            rg.velocity = new Vector3(speed*rg.velocity.normalized.x,0,0);
        }
        if (Mathf.Abs(rg.velocity.y) > 0.15f)
        {
            rg.velocity = new Vector3(0, speed*rg.velocity.normalized.y, 0);
        }
        if (Mathf.Abs(rg.velocity.z) > 0.15f)
        {
            rg.velocity = new Vector3(0, 0, speed*rg.velocity.normalized.z);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Cover")
        {
            deleteMovement();

        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Cover")
        {
            deleteMovement();

            // deleteMovement runs before the colour check, so a ball drops even when it has no
            // colour match.
            if (other.GetComponent<CoverScript>())
            {
                if (redball && other.GetComponent<CoverScript>().red)
                {

                    ballboss.GetComponent<LitenPelare_BossScript>().redDone();
                }else if(yellowball && other.GetComponent<CoverScript>().yellow)
                {
                    ballboss.GetComponent<LitenPelare_BossScript>().yellowDone();
                }else if(blueball && other.GetComponent<CoverScript>().blue)
                {
                    ballboss.GetComponent<LitenPelare_BossScript>().blueDone();
                }
            }
            

        }
    }
    void deleteMovement()
    {
        rg.constraints = RigidbodyConstraints.None;

        rg.velocity = new Vector3(0,-speed,0);
        // Entering and then leaving a cover each schedule this, and the first call to run destroys
        // the ball.
        Invoke("freezeSoon", 0.3f);
    }
    void freezeSoon()
    {
        rg.constraints = RigidbodyConstraints.FreezeAll;
        ballboss.GetComponent<LitenPelare_BossScript>().activateBallAgain();
        Destroy(gameObject);
    }
}

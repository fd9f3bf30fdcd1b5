/*
 * Plays a short animation on an item once DoYourAnimation is called. The item slides backwards
 * along one of its own local axes, may then spin about its up axis, and can destroy itself at the
 * end. Start copies the pose of finalPositionObject, which must be assigned. When noAnimation is
 * set, the call ends at once instead.
 */
using UnityEngine;

public class InventoryItemPositionScript : MonoBehaviour
{
    public GameObject finalPositionObject;
    public Vector3 finalPosition;
    public Quaternion finalRotation;
    private bool animate;
    /// <summary>
    /// Counts frames since DoYourAnimation. Update adds one per frame, so the timing depends on
    /// frame rate, not on seconds.
    /// </summary>
    private int counter;

    public bool shouldIBeDeletedWhenDone;

    public bool shouldIRotate;

    public bool xmove;
    public bool ymove;
    public bool zmove;

    public bool instantiateBakedObjectInScene;
    public bool lookForNameInstead;

    public bool noAnimation;

    public string tagToLookFor;

    // Start is called before the first frame update
    void Start()
    {
        finalRotation = finalPositionObject.transform.rotation;
        finalPosition = finalPositionObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (animate)
        {
            counter = counter + 1;
            // The item moves while the counter is 1 to 89. Only the first true axis flag is used,
            // in the order x, then y, then z. At exactly 90 neither the move nor any branch below
            // acts.
            if (counter < 90)
            {
                if (xmove == true)
                {
                    transform.position -= transform.right * 0.04f * Time.deltaTime;
                }
                else if (ymove == true)
                {
                    transform.position -= transform.up * 0.04f * Time.deltaTime;
                }
                else if (zmove == true)
                {
                    transform.position -= transform.forward * 0.04f * Time.deltaTime;
                }
            }

            // From frame 91 the item spins until frame 180 if shouldIRotate is set. Otherwise the
            // animation stops at once.
            if (counter > 90 && shouldIRotate == true)
            {
                transform.RotateAround(transform.up, 2.0f * Time.deltaTime);
            }
            else if (counter > 90 && shouldIRotate == false)
            {
                animate = false;
                if (shouldIBeDeletedWhenDone == true)
                {
                    Destroy(this.gameObject);
                }
            }
            if (counter > 180)
            {
                animate = false;
                if (shouldIBeDeletedWhenDone == true)
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }

    public void DoYourAnimation()
    {
        animate = true;
        counter = 0;
        if (noAnimation == true)
        {
            animate = false;
            if (shouldIBeDeletedWhenDone == true)
            {
                // Objects that match these names return here and are kept, even when marked for
                // deletion.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "ThirdRoom" && transform.name == "BehallareLiquid" || transform.name == "Mallet")
                    return;
                Destroy(this.gameObject);
            }
        }
    }
}

/*
 * Plays a crane collapse and hands out the collectable it drops. startAnimationDelayed schedules,
 * by method name, the animator start and three sound clips, and Update then watches the crane
 * base's height each frame. Once the base falls below a threshold, Update shows the fallen pieces
 * and reports the collectable on snurra to the camera's CameraScript, once. A saved completion
 * flag, cleared when the Reset preference is 1, makes Start show the fallen state at once and skip
 * the height watch.
 */
using UnityEngine;

public class KranScript : MonoBehaviour
{
    public Animator kranAnimator;
    public GameObject bottomRope;
    public GameObject basKran;
    public GameObject brada;
    public GameObject snurra;
    /// <summary>
    /// Gates the height check in Update; it is cleared once the fall is handled, so the pickup is
    /// reported only once.
    /// </summary>
    bool checkKranPosition;
    public GameObject kranBottom;

    public GameObject dummy;

    public AudioSource mySource;
    public AudioClip mySound;
    public AudioClip flyingSound;
    public AudioClip hitWood;

    // Start is called before the first frame update
    void Start()
    {
        // The animator stays off so the crane holds still until startAnim enables it.
        kranAnimator.enabled = false;
        checkKranPosition = true;

        kranBottom.SetActive(false);

        // Clearing the flag first lets a reset override a saved completion in the check just
        // below.
        if(PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_1601", 0);
        }

        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1601")==1)
        {
            basKran.SetActive(false);
            brada.SetActive(false);
            bottomRope.SetActive(false);

            checkKranPosition = false;

            kranBottom.SetActive(true);
        }
    }

    public void startAnimationDelayed()
    {
        // Invoke finds these methods by name, so renaming one silently drops its call. The wood
        // hit (clip 2) plays at 1.6 s, before the flying sound (clip 1) at 2.1 s.
        Invoke("startAnim", 1f);
        Invoke("hitWoody", 1.6f);
        Invoke("soundFlying", 2.1f);


    }

    public void startAnim()
    {
        kranAnimator.enabled = true;
        bottomRope.SetActive(false);
        GetComponent<PlayThisSound>().playThisOne(0);
    }

    public void soundFlying()
    {
        GetComponent<PlayThisSound>().playThisOne(1);
    }
    public void hitWoody()
    {
        GetComponent<PlayThisSound>().playThisOne(2);

        
    }
    private void Update()
    {
        if (checkKranPosition)
        {
            // Compares world-space height with a fixed threshold; the branch runs once because
            // checkKranPosition is cleared inside it.
            if(basKran.transform.position.y < -4.7f)
            {
                basKran.SetActive(false);
                brada.SetActive(false);
                kranBottom.SetActive(true);
                checkKranPosition = false;

                // snurra needs a CollectableScript and the MainCamera-tagged object needs a
                // CameraScript, or these lookups end in a NullReferenceException.
                int thisID = snurra.GetComponent<CollectableScript>().ID;

                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().justPickedUpSomething(thisID, snurra.transform);
            }
        }
    }
}

/*
 * Animates a chest lock opening. openMe starts a 20-degree-per-second turn about x with a sound,
 * and once 65 degrees have accumulated the turn stops and mover, which Start hides, is shown.
 */
using UnityEngine;

public class OpenChestRoom2 : MonoBehaviour
{
    bool open;
    public GameObject chestLock, mover;
    float cum;
    public AudioSource myAudioSource;
    public AudioClip myClip;

    private void Start()
    {
        mover.SetActive(false);
    }

    private void Update()
    {
        if (open)
        {
            chestLock.transform.Rotate(new Vector3(1, 0, 0) * Time.deltaTime * 20);
            cum += Time.deltaTime * 20;
            if (cum > 65)
            {
                open = false;
                mover.SetActive(true);
            }
        }
    }

    public void openMe()
    {
        open = true;
        myAudioSource.PlayOneShot(myClip);
    }

    /// <summary>
    /// Applies a fixed 35-degree turn at once, separate from the animated opening and its counter.
    /// </summary>
    public void startOpen()
    {
        chestLock.transform.Rotate(new Vector3(35, 0, 0));
    }
}

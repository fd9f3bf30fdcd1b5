/*
 * Plays the clip at pitch 0.6 + 0.1 × (4 − myPos); myPos 4 gives 0.6 and myPos 0 gives 1.0.
 */
using UnityEngine;

public class NotPositionScript : MonoBehaviour
{
    public int myPos;
    public bool up;

    public AudioSource source;
    public AudioClip clip;

    // Use this for initialization
    void Start()
    {
        
    }

    public void playMyClip()
    {
        source.pitch = 0.6f + 0.1f * (4-myPos);
        GetComponent<PlayThisSound>().playThisSound();
    }
}

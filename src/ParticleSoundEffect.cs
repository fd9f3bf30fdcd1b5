/*
 * Repeats a clip with a gap between plays. Once pause seconds have passed since the last play and
 * the source is idle, it plays myAudioClip again, at a random pitch between 0.9 and 1.4 when
 * pitchVary is set.
 */
using UnityEngine;

public class ParticleSoundEffect : MonoBehaviour
{
    public AudioSource myAudioSource;
    public AudioClip myAudioClip;
    public float pause;
    float timer;
    public bool pitchVary;

    private void Start()
    {
        // The first play waits a full pause after Start.
        timer = Time.time;
    }

    private void Update()
    {
        if(Time.time > timer + pause && !myAudioSource.isPlaying)
        {
            if (pitchVary)
            {
                float pitch = Random.Range(0.9f, 1.4f);
                myAudioSource.pitch = pitch;
            }
            myAudioSource.PlayOneShot(myAudioClip);
            // The timer restarts at each play, so pause is measured from the start of the previous
            // clip.
            timer = Time.time;
        }
    }
}

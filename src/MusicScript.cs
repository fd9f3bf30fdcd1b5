/*
 * Plays one music clip over and over with a fade-in and fade-out, pausing a random 40 to 80
 * seconds between plays, and keeps one player alive across scene loads. activate arms the cycle
 * and Update drives it. After a one-second wait, fadeIn starts the clip at zero volume, and the
 * volume climbs back to the level captured at startup. Near the clip's end, fadeOut lowers the
 * volume and schedules the next play. deactivate stops the source and freezes the cycle until
 * activate is called again.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour {

    private bool musicOn;

    public AudioSource mySource;
    public AudioClip myMusic;

    private float waitHowLong;
    private float myVolumeStart;
    private float musicLength;
    private float beenPlaying;
    private float factor;
    private bool playing;

    private bool fadeInTheMusic, fadeOutTheMusic;

    private bool playedOnce;

    public bool activated;

    private void Start()
    {
        musicOn = true;
        // Music stays on unless the setting is 0 after the first-launch marker exists; the
        // source's volume is stored either way as the fade-in target.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            myVolumeStart = mySource.volume;
            musicOn = false;
            if (PlayerPrefs.GetInt("FirstStarted") != 1) musicOn = true;
        }
        else musicOn = true;

        if (musicOn)
        {
            myVolumeStart = mySource.volume;
            activate();
        }

        // Removes this copy when another Music-tagged object already exists, so only one player
        // keeps running after scene changes.
        if (GameObject.FindGameObjectsWithTag("Music").Length > 1) Destroy(gameObject);
    }

    private void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    public void fadeIn()
    {
        playing = true;
        playedOnce = true;
        fadeInTheMusic = true;
        mySource.volume = 0;
        Debug.Log("Startde playing");
        musicLength = myMusic.length;
        // PlayOneShot is skipped while the source is still playing, so the volume ramp then
        // applies to the sound already running.
        if (!mySource.isPlaying) mySource.PlayOneShot(myMusic);
        beenPlaying = 0;
    }

    public void fadeOut()
    {
        fadeInTheMusic = false;
        fadeOutTheMusic = true;
    }

    public void activate()
    {
        musicOn = true;
        fadeInTheMusic = false;
        fadeOutTheMusic = false;
        playing = false;
        playedOnce = false;
        activated = true;
        waitHowLong = Time.time + 1f;
        beenPlaying = 0;
    }

    public void deactivate()
    {
        mySource.Stop();
        activated = false;
    }

    void Update()
    {
        if (activated == true)
        {
            if (musicOn)
            {
                if (Time.time > waitHowLong && !playing && !playedOnce)
                {
                    fadeIn();
                }

                if (playing)
                {
                    if (fadeInTheMusic)
                    {
                        // Volume steps are per frame, not per second: reaching a target of 0.5
                        // takes 5000 frames, about 83 seconds at 60 fps.
                        mySource.volume += 0.0001f;
                        if (mySource.volume > myVolumeStart)
                        {
                            mySource.volume = myVolumeStart;
                            fadeInTheMusic = false;
                        }
                    }
                    if (fadeOutTheMusic)
                    {
                        mySource.volume -= 0.0001f;
                        if (mySource.volume < 0.001f)
                        {
                            mySource.volume = 0;
                            fadeOutTheMusic = false;
                            playing = false;
                            // The next fadeIn is scheduled 40 to 80 seconds ahead, and playedOnce
                            // is cleared so the wait check above can fire again.
                            waitHowLong = UnityEngine.Random.Range(40f, 80f) + Time.time;
                            playedOnce = false;
                        }
                    }
                    beenPlaying += Time.deltaTime;
                    factor = beenPlaying / musicLength;
                    // Fade-out starts at 95% of the clip length, for example 114 seconds into a
                    // 120-second clip.
                    if (factor > 0.95f && !fadeOutTheMusic) fadeOut();
                }
            }
        }
    }
}

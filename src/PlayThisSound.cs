/*
 * Wraps one AudioSource with inspector switches. It mutes the source when the SFX setting is 0,
 * and can loop, play on start, or (with sparksRoom2) replay at a random pitch after each silent
 * pause. Other scripts call its methods to play the main clip, one of three clips at random, or an
 * entry of myClips by index.
 */
using UnityEngine;

public class PlayThisSound : MonoBehaviour {
    public AudioSource mySource;
    public AudioClip mySoundToPlay;
    public AudioClip mySoundToPlay2nd;
    public AudioClip mySoundToPlay3nd;
    public AudioClip[] myClips;
    public bool loopMe;
    public bool playMeOnstart;
    public bool loopMeFromBeginning;
    public bool sparksRoom2;
    private float timer;
    public float pause;
    // Use this for initialization
    void Start () {
        if(PlayerPrefs.GetInt("SFX") == 0){
            mySource.volume = 0;
        }
        if (loopMe){
            mySource.loop = true;
        }
        if (loopMeFromBeginning){
            playThisSound();
        }
        // A play-on-start object destroys itself after 1 second, which cuts off any clip longer
        // than that.
        if (playMeOnstart){
            playThisSound();
            Invoke("destroyMeSoon",1f);
        }
        if (sparksRoom2){
            timer = Time.time;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (sparksRoom2){	
            // Replays only when at least pause seconds have passed since the last start and the
            // source is silent. Pitch varies between 0.9 and 1.4 each time.
            if (Time.time > (timer+pause) && !mySource.isPlaying){ //sec has past without sound, play it again.
                float r = UnityEngine.Random.Range(0.9f, 1.4f);
                mySource.pitch = r;
                mySource.PlayOneShot(mySoundToPlay);
                timer = Time.time;
            }
        }
	}
    public void playThisOne(int id){
        mySource.PlayOneShot(myClips[id]);
    }
    public void playThisOneCheckIfPlaying(int id){
        if (!mySource.isPlaying){
            mySource.PlayOneShot(myClips[id]);
        }
    }
    /// <summary>
    /// Random.Range with int arguments excludes 3, so r is 0, 1 or 2 and each of the three clips
    /// has the same chance.
    /// </summary>
    public void playOneOfMySounds(){
        int r = UnityEngine.Random.Range(0, 3);
        if (r == 0){
            mySource.PlayOneShot(mySoundToPlay);
        }else if(r == 1){
            mySource.PlayOneShot(mySoundToPlay2nd);
        }else if(r == 2){
            mySource.PlayOneShot(mySoundToPlay3nd);
        }
    }
    public void destroyMeSoon(){
        UnityEngine.Object.Destroy(gameObject);
    }
    public void playThisSound(){
        // While the source plays anything, the request is dropped rather than queued. The OverRide
        // variants below play regardless.
        if (!mySource.isPlaying){
            mySource.PlayOneShot(mySoundToPlay);
        }
    }
    public void playThisSoundSoon(){
        Invoke("playThisSound",0.05f);
    }
    public void stopPlayingThisSound(){
        mySource.Stop();
    }
    public void playThisSoundOverRide()
    {
        mySource.PlayOneShot(mySoundToPlay);
    }
    public void playThisSoundOverRideTrumma()
    {
        mySource.PlayOneShot(mySoundToPlay2nd);
    }
}

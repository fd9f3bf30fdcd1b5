/*
 * Loops three pillar animations and plays a pendulum sound every dt seconds while animate is true.
 * stopThePillars ends both loops, swaps the open objects for the locked ones and disables this
 * collider; PendlingControlParent calls it when its puzzle is solved.
 */
using UnityEngine;

public class PillarGameParent : MonoBehaviour {
    public GameObject pendel1;
    public AnimationClip pillar1AnimationClip;
    public AnimationClip pillar2AnimationClip;
    public AnimationClip pillar3AnimationClip;
    public Animation pillar1Animation;
    public Animation pillar2Animation;
    public Animation pillar3Animation;

    bool animate;

    public GameObject leftlocked, right1locked, right2locked;
    public GameObject leftopen, right1open, right2open;
    public GameObject pendelAudio;
    float timer;
    public float dt;
    // Use this for initialization
    void Start () {
        this.pillar1Animation.clip = pillar1AnimationClip;
        this.pillar2Animation.clip = pillar2AnimationClip;
        this.pillar3Animation.clip = pillar3AnimationClip;
        this.animate = true;
        leftlocked.SetActive(false);
        right1locked.SetActive(false);
        right2locked.SetActive(false);
        // The timer is set 1.3 s in the past, so the first sound comes dt - 1.3 s after start, or
        // on the first frame if dt is at most 1.3.
        timer = Time.time - 1.3f;
    }
	
	// Update is called once per frame
	void Update () {
        // Only pillar 1 is checked, so all three restart together whenever pillar 1 finishes.
        if (!this.pillar1Animation.isPlaying && animate) {
            this.pillar1Animation.Play();
            this.pillar2Animation.Play();
            this.pillar3Animation.Play();
        }

        //playsound
        if (animate && Time.time > timer + dt) {
            pendelAudio.GetComponent<PlayThisSound>().playThisSoundOverRide();
            timer = Time.time;
        }
	}

    public void stopThePillars() {
        this.animate = false;
        this.leftlocked.SetActive(true);
        this.right1locked.SetActive(true);
        this.right2locked.SetActive(true);
        this.leftopen.SetActive(false);
        this.right1open.SetActive(false);
        this.right2open.SetActive(false);
        GetComponent<Collider>().enabled = false;
    }
}

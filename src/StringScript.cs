/*
 * Animates one plucked string. timeToVibrate shows vibrate1, plays the clip and reports id to the
 * HarpScript on Puzzleparent. Update then jitters and shrinks vibrate1 until its x scale drops
 * below zero, and hides it. A half-second cooldown kept in tim and okToStart ignores repeated
 * calls. Start fetches source and harp, so it must run before timeToVibrate.
 */
using UnityEngine;

public class StringScript : MonoBehaviour {

    public GameObject vibrate1;
    float speed, scale;
    Vector3 startP;
    bool vibrate;
    AudioSource source;
    public AudioClip clip;
    float tim;
    bool okToStart;
    public GameObject Puzzleparent;
    HarpScript harp;
    public int id;

    // Use this for initialization
    void Start() {
        speed = 0.2f;
        startP = this.transform.position;
        scale = 1f;
        vibrate1.SetActive(false);
        source = this.GetComponent<AudioSource>();
        okToStart = true;
        harp = Puzzleparent.GetComponent<HarpScript>();

        // PlayerPrefs.GetInt returns 0 for a missing key, so an unset SFX preference also mutes
        // the string.
        if (PlayerPrefs.GetInt("SFX") == 0 && source != null) source.volume = 0f;
    }

    // Update is called once per frame
    void Update () {

        if (vibrate) {
            // speed is negated every frame, so the offset alternates sign along z around startP
            // and gives the shake.
            vibrate1.transform.position = startP + new Vector3(0f, 0f, -1f) * speed * Time.deltaTime;
            speed = speed * -1f;
            scale = scale - 0.02f;
            vibrate1.transform.localScale = new Vector3(scale, 1f, 0.2f);
            // From a scale of 1 in steps of 0.02, this is reached after about 51 frames.
            if (scale < 0f) {
                vibrate = false;
                vibrate1.transform.localScale = new Vector3(1f, 1f, 0.2f);
                scale = 1f;
                vibrate1.SetActive(false);
            }
        }

        if (!okToStart && Time.time > tim + 0.5f) {
            okToStart = true;
        }

    }

    public void timeToVibrate() {
      if (okToStart) {  
        vibrate1.SetActive(true);
        vibrate = true;
            if (this.gameObject.activeSelf) source.PlayOneShot(clip);
        tim = Time.time;
        okToStart = false;
        vibrate1.transform.localScale = new Vector3(1f, 1f, 0.2f);
        scale = 1f;
        // The harp is told only about accepted plucks, not about calls made during the cooldown.
        harp.playedString(id);
      }
      
    }
}

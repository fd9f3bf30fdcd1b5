/*
 * A clickable stone: clicking it unjams leaderKugg's JammedKuggScript and hides the stone, and the
 * same happens at start if the puzzle saved under ID 1201 is done. With playSound set, it plays
 * its sound at random intervals.
 */
using UnityEngine;

public class stoneScript : MonoBehaviour {

    public GameObject leaderKugg;

    public bool playSound;
    PlayThisSound ps;

    float timer;
    public float dt;
    // Use this for initialization
    void Start () {
        if(PlayerPrefs.GetInt("ThisGameIsDone_ID_1201") == 1)
        {
            ClickedOnMe();
        }

        if (playSound)
        {
            ps = GetComponent<PlayThisSound>();
            timer = Time.time;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (playSound && Time.time > timer + dt)
        {
            ps.playThisSound();
            // The first interval is the dt set on the component; each later one is random, between
            // 2 and 10 seconds.
            dt = Random.Range(2.0f, 10.0f);
            timer = Time.time;
        }
    }

    public void ClickedOnMe()
    {
        leaderKugg.GetComponent<JammedKuggScript>().unjamIt();
        // Deactivating the stone also stops its Update, so no sound plays after it is clicked.
        gameObject.SetActive(false);
    }
}

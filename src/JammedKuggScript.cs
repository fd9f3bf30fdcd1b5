/*
 * Animates a gear turning about its local z axis. While jammed it twitches back and forth every
 * 0.3 s; once freed it turns steadily at speed degrees per second. A leader passes the unjam on to
 * kugg2, so kugg2 must not be a leader pointing back, or the calls never end.
 */
using UnityEngine;

public class JammedKuggScript : MonoBehaviour
{
    public float speed;
    public bool jammed;
    public bool leader;

    public GameObject kugg2;

    private float timer;
    private float jammedDirection;

    public GameObject hissparent;

    // Start is called before the first frame update
    void Start()
    {
        jammed = true;
        timer = Time.time;
        jammedDirection = 1;
        if(PlayerPrefs.GetInt("ThisGameIsDone_ID_1201") == 1)
        {
            jammed = false;
            unjamItAtStart();
        }
    }


    /// <summary>
    /// Same as unjamIt but skips lowering the hiss, for restoring a solved state on load.
    /// </summary>
    public void unjamItAtStart()
    {
        jammed = false;
        if (leader)
        {
            transform.Rotate(0, 0, -13);
            kugg2.GetComponent<JammedKuggScript>().unjamIt();
        }
    }

    public void unjamIt()
    {
        jammed = false;
        if (leader)
        {
            transform.Rotate(0, 0, -13);
            kugg2.GetComponent<JammedKuggScript>().unjamIt();
            hissparent.GetComponent<HissRoom12>().lowerHiss();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!jammed)
        {
            transform.Rotate(new Vector3(0, 0, 1) * speed * Time.deltaTime);
        }
        else if (jammed && Time.time > timer + 0.3f)
        {
            // A fixed step of a tenth of speed, not scaled by frame time. It reverses on each
            // twitch, so the gear rocks in place.
            transform.Rotate(new Vector3(0, 0, 1) * speed * 0.1f * jammedDirection);
            jammedDirection = jammedDirection * -1.0f;
            timer = Time.time;
        }
    }
}

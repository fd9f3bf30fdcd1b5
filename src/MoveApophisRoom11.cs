/*
 * On the first visit, marked by Visited_Room_10, this plays a sound half a second after start and
 * slides apophis toward move1Object at 0.8 units per second.
 */
using UnityEngine;

public class MoveApophisRoom11 : MonoBehaviour
{
    public AudioSource mySource;
    public AudioClip apophisJingle;

    private bool moveApophisFirst;
    
    private bool moveSecond;

    public GameObject move1Object, apophis;

    // Use this for initialization
    void Start()
    {
        if(PlayerPrefs.GetInt("Visited_Room_10") == 0) Invoke("startApophis", 0.5f);
        PlayerPrefs.SetInt("Visited_Room_10", 1);
    }

    public void startApophis()
    {
        GetComponent<PlayThisSound>().playThisSound();
        moveApophisFirst = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (moveApophisFirst)
        {
            apophis.transform.position = Vector3.MoveTowards(apophis.transform.position, move1Object.transform.position, 0.8f * Time.deltaTime);
            // MoveTowards lands exactly on the target, so this equality check ends the move.
            if (apophis.transform.position == move1Object.transform.position) moveApophisFirst = false;
        }
    }
}

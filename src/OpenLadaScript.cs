/*
 * Opens a lock by turning lockLada 50 degrees about negative x, either animated through
 * openLadaMethod at 10 degrees per second or all at once through startOpen. Both disable lada's
 * collider.
 */
using UnityEngine;

public class OpenLadaScript : MonoBehaviour
{
    public GameObject lockLada, lada;
    bool openLada;
    float cum;
    public int myPuzzleID;

    public AudioSource mySource;
    public AudioClip myClip;

    void Start()
    {

    }

    public void openLadaMethod()
    {
        openLada = true;
        lada.GetComponent<Collider>().enabled = false;
    }

    private void Update()
    {
        if (openLada)
        {
            lockLada.transform.Rotate(new Vector3(-1, 0, 0) * 10 * Time.deltaTime);
            cum += 10 * Time.deltaTime;
            // Takes about 5 s at 10 degrees per second, and mySource is stopped when the turn
            // ends.
            if (cum > 50)
            {
                openLada = false;
                mySource.Stop();
            }
        }
    }

    public void startOpen()
    {
        // Same 50-degree total as the animation, applied in one step.
        lockLada.transform.Rotate(new Vector3(-1, 0, 0) * 50);
        lada.GetComponent<Collider>().enabled = false;
        GetComponent<PlayThisSound>().playThisSound();
    }
}

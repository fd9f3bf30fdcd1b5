/*
 * Casts a fishing line by growing its z scale up to lineLimit and back. When a magnet is carried,
 * the turning point swaps the shining object for omega. In Start, a saved puzzle flag restores the
 * magnet state and shows omega only if it has not been collected.
 */
using UnityEngine;

public class FiskeDammScript : MonoBehaviour
{
    private bool linemoving, withMagnet;
    public GameObject line, shining, omega;
    public float lineSpeed, lineLimit;
    private float direction;
    private float startZ;
    // Start is called before the first frame update
    void Start()
    {
        startZ = line.transform.localScale.z;
        omega.SetActive(false);
        if(PlayerPrefs.GetInt("ThisGameIsDone_ID_701")==1)
            {
                withMagnet = true;
                if(PlayerPrefs.GetInt("Collected_ID_37")==0)
                    {
                        omega.SetActive(true);
                    }
                
                shining.SetActive(false);
            }
    }

    // Update is called once per frame
    void Update()
    {
        if(linemoving)
            {
                line.transform.localScale += new Vector3(0,0,lineSpeed)*direction*Time.deltaTime;
                // Going past lineLimit turns the line back; with a magnet, this is where omega
                // appears.
                if(line.transform.localScale.z>lineLimit)
                    {
                        direction = -1;
                        if(withMagnet)
                            {
                                shining.SetActive(false);
                                omega.SetActive(true);
                            }
                    }
                // Once back under the recorded starting z, the scale snaps to one on every axis
                // and the line stops.
                if(line.transform.localScale.z<startZ)
                    {
                        line.transform.localScale = new Vector3(1,1,1);
                        linemoving = false;
                    }
            }
    }

    public void startLine()
        {
            // Calling this again while the line is retracting sends it out again.
            linemoving = true;
            direction = 1f;
        }

    public void CarryingMagnet()
        {
            withMagnet = true;
        }
}

/*
 * Drives a gear machine gated by two saved puzzle flags, 401 and 402. Placing the pyramid always
 * starts the top gear, and starts the whole machine if 402 is already done. connectedCear starts
 * it if 401 is done. A full start enables the gears and belts, makes the key collectable, spins
 * the wall axle, slides the shelf and key to their targets and saves HissMachineStarted. Start
 * restores the same state from PlayerPrefs, but jumps the shelf and key into place instead of
 * sliding them.
 */
using UnityEngine;

public class FourthRedPyramidGame : MonoBehaviour
{
    public GameObject halo;

    public GameObject kuggtop;
    public GameObject kuggright;
    public GameObject kuggdown;
    public GameObject kuggfarleft;

    public GameObject rem;
    public GameObject rem2;

    public GameObject hylla;
    public GameObject nyckel;

    public GameObject wallAxel;
    public GameObject hyllapos;
    public GameObject nyckelpos;

    private bool moveHylla;
    private bool rotAxel;
    // Use this for initialization
    void Start()
    {

        // Reset is applied first, so the restore below reads the cleared flags.
        if(PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_401", 0);
            PlayerPrefs.SetInt("ThisGameIsDone_ID_402", 0);
            PlayerPrefs.SetInt("HissMachineStarted", 0);
        }

        halo.SetActive(false);

        // The top gear is restored once 401 is done. The rest of the machine needs 402 as well.
        if(PlayerPrefs.GetInt("ThisGameIsDone_ID_401") == 1)
        {
            kuggtop.GetComponent<KuggScript>().enabled = true;

            if (PlayerPrefs.GetInt("ThisGameIsDone_ID_402") == 1)
            {
                kuggright.GetComponent<KuggScript>().enabled = true;
                kuggdown.GetComponent<KuggScript>().enabled = true;
                kuggfarleft.GetComponent<KuggScript>().enabled = true;

                rem.GetComponent<KuggRemScript>().enabled = true;
                rem2.GetComponent<KuggRemScript>().enabled = true;

                hylla.transform.position = hyllapos.transform.position;
                nyckel.transform.position = nyckelpos.transform.position;
                nyckel.transform.tag = "Collectable";
                rotAxel = true;

                halo.SetActive(true);

            }

        }

    }

    // Update is called once per frame
    void Update()
    {
        if (moveHylla)
        {
            hylla.transform.position = Vector3.MoveTowards(hylla.transform.position, hyllapos.transform.position, 0.5f * Time.deltaTime);
            // Unity's object-to-bool test is false for a destroyed key, so the shelf keeps sliding
            // once the key is gone.
            if (nyckel)
            {
                nyckel.transform.position = Vector3.MoveTowards(nyckel.transform.position, nyckelpos.transform.position, 0.5f * Time.deltaTime);

            }

            // MoveTowards lands exactly on the target, so this ends the slide. The key stops at
            // the same moment, even if it had farther to go.
            if(hylla.transform.position == hyllapos.transform.position)
            {
                moveHylla = false;
            }

        }


        if (rotAxel)
        {
            // Spins the axle 80 degrees per second about z for as long as rotAxel is set; nothing
            // here clears it.
            wallAxel.transform.Rotate(new Vector3(0, 0, 80 * Time.deltaTime));
        }


    }

    public void placedPyramid()
    {
        halo.SetActive(true);
        kuggtop.GetComponent<KuggScript>().enabled = true;

        if(PlayerPrefs.GetInt("ThisGameIsDone_ID_402") == 1)
        {
            kuggright.GetComponent<KuggScript>().enabled = true;
            kuggdown.GetComponent<KuggScript>().enabled = true;
            kuggfarleft.GetComponent<KuggScript>().enabled = true;
            rem.GetComponent<KuggRemScript>().enabled = true;
            rem2.GetComponent<KuggRemScript>().enabled = true;
            nyckel.transform.tag = "Collectable";
            rotAxel = true;
            moveHylla = true;

            PlayerPrefs.SetInt("HissMachineStarted", 1);
        }


    }

    /// <summary>
    /// Unlike placedPyramid, this leaves the halo alone.
    /// </summary>
    public void connectedCear()
    {
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_401") == 1)
        {
            kuggtop.GetComponent<KuggScript>().enabled = true;
            kuggright.GetComponent<KuggScript>().enabled = true;
            kuggdown.GetComponent<KuggScript>().enabled = true;
            kuggfarleft.GetComponent<KuggScript>().enabled = true;

            rem.GetComponent<KuggRemScript>().enabled = true;
            rem2.GetComponent<KuggRemScript>().enabled = true;
            nyckel.transform.tag = "Collectable";
            rotAxel = true;
            moveHylla = true;

            PlayerPrefs.SetInt("HissMachineStarted", 1);

        }


    }
}

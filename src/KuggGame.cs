/*
 * Sets up the elevator gear train from the saved HissMachineStarted flag and, once that flag is 1,
 * starts the gear that drives the elevator.
 */
using UnityEngine;

public class KuggGame : MonoBehaviour
{
    public GameObject kuggToElevator, kuggmissing, kuggrem, hiss;
    public GameObject kugg1, kugg2, rem1, axel,kuggsmall;
    /// <summary>
    /// Accumulated angle at -80 degrees per second since start; startSmallKugg turns kuggToElevator
    /// by it, the angle a gear at speed -80 would have reached.
    /// </summary>
    float angleDiff;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("HissMachineStarted") == 1)
        {
        }
        else
        {
            // hissdone flips each component's enabled state rather than setting it, so this
            // inverts the scene defaults.
            hissdone();
        }

    }

    // Update is called once per frame
    void Update()
    {
        angleDiff += -80 * Time.deltaTime;
    }

    public void startSmallKugg()
    {
        if (PlayerPrefs.GetInt("HissMachineStarted") == 1)
        {
            kuggToElevator.transform.Rotate(0, 0, angleDiff);
            kuggToElevator.GetComponent<KuggScript>().speed = -80;
            kuggrem.GetComponent<KuggRemScript>().speed = 0.08f;
            hiss.GetComponent<HissScript>().hissActive = true;
        }

    }


    public void hissdone()
    {
        kugg1.GetComponent<KuggScript>().enabled = !kugg1.GetComponent<KuggScript>().enabled;
        kugg2.GetComponent<KuggScript>().enabled = !kugg2.GetComponent<KuggScript>().enabled;
        rem1.GetComponent<KuggRemScript>().enabled = !rem1.GetComponent<KuggRemScript>().enabled;
        axel.GetComponent<KuggScript>().enabled = !axel.GetComponent<KuggScript>().enabled;
        kuggsmall.GetComponent<KuggScript>().enabled = !kuggsmall.GetComponent<KuggScript>().enabled;
        kuggToElevator.GetComponent<KuggScript>().enabled = !kuggToElevator.GetComponent<KuggScript>().enabled;
    }


}

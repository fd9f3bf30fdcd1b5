/*
 * Starts the flower turning by enabling the RotateFlower component on the core and on every petal
 * in blads. Placing the perfume goes through the same activation.
 */
using UnityEngine;

public class FlowerParent : MonoBehaviour
{
    public GameObject core;
    public GameObject[] blads;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    public void activateFlower()
    {
        core.GetComponent<RotateFlower>().enabled = true;
        foreach (GameObject blad in blads)
        {
            blad.GetComponent<RotateFlower>().enabled = true;
        }
    }

    public void placedParfume()
    {
        activateFlower();
    }

}

/*
 * Unlocks the map item once enough nails are removed. The map's collider starts off, and each
 * nailRemoved call counts up; the fourth call enables the collider and hides kartaText. If
 * "Collected_ID_29" is saved, the nails and text are hidden at start.
 */
using UnityEngine;

public class KartaHammareParentScript : MonoBehaviour
{
    public int counter;
    public GameObject karta;
    public GameObject kartaText;
    public GameObject[] nails;
    // Start is called before the first frame update
    void Start()
    {
        karta.GetComponent<Collider>().enabled = false;
        if (PlayerPrefs.GetInt("Collected_ID_29") == 1)
        {
            kartaText.SetActive(false);
            foreach (GameObject nail in nails) 
            {
                nail.SetActive(false);
            }
        }
    }

    public void nailRemoved(int nail_count) {
        // The nail_count argument is not used; each call simply adds one.
        counter++;
        if (counter > 3) 
        {
            kartaText.SetActive(false);
            karta.GetComponent<Collider>().enabled = true;
        }
    }
}

using UnityEngine;

public class LaserParent3rd : MonoBehaviour
{
    public GameObject laserFirst, laserSecond, laserLongLasersUtanLins;
    public bool correctGem, lensePlaced;
    public GameObject klubbaObject, lysandeGem;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Lasers are enabled according to puzzles 307 (saved, or the gem just placed) and 305.
    /// Nothing changes until 307 is solved.
    /// </summary>
    public void updateLenseGame()
    {
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_307") == 1 || correctGem)
        {
            laserFirst.SetActive(true);
            lysandeGem.SetActive(true);
            // With the lens puzzle 305 also solved, both short lasers show and the long lensless
            // beam is hidden.
            if (PlayerPrefs.GetInt("ThisGameIsDone_ID_305") == 1){
                laserSecond.SetActive(true);
                laserFirst.SetActive(true);
                laserLongLasersUtanLins.SetActive(false);
                klubbaObject.GetComponent<IcanRoll>().lenseInPlace = true;
                klubbaObject.GetComponent<IcanRoll>().laserActive = true;
            }
            else
            {
                // Without the lens, only the long beam shows.
                laserLongLasersUtanLins.SetActive(true);
                laserFirst.SetActive(false);
            }
        }
    }
}

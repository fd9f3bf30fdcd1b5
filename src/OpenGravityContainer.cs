/*
 * Opens a box by turning its top and four walls, either animated through openBoxMethod or at once
 * on load when the puzzle is already done. The turner object is shown unless it has been
 * collected.
 */
using UnityEngine;

public class OpenGravityContainer : MonoBehaviour
{
    public GameObject top, wall1, wall2, wall3, wall4, gravityTurner;
    bool openBox;
    float cum;
    public float speed;
    public GameObject turner;
    public int myPuzzleID;

    private void Start()
    {
        // turner is shown whenever Collected_ID_87 is 0, whether or not the box is open.
        if(PlayerPrefs.GetInt("Collected_ID_87") == 0)
        {
            turner.SetActive(true);
        }
        if(PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 0);
        }
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID) == 1)
        {
            // Applies the full animated result at once: 120 degrees for each wall and 1.8 × 120 =
            // 216 degrees for the top.
            top.transform.Rotate(new Vector3(0, 1, 0) * 1.8f * 120);
            wall1.transform.Rotate(new Vector3(0, 1, 0) * 120);
            wall2.transform.Rotate(new Vector3(1, 0, 0) * 120);
            wall3.transform.Rotate(new Vector3(-1, 0, 0) * 120);
            wall4.transform.Rotate(new Vector3(0, -1, 0) * 120);
            if (PlayerPrefs.GetInt("Collected_ID_87") == 0)
            {
                turner.SetActive(true);
            }
        }
    }

    public void openBoxMethod()
    {
        openBox = true;
        turner.SetActive(true);
    }

    private void Update()
    {
        if (openBox)
        {
            top.transform.Rotate(new Vector3(0, 1, 0) * 1.8f * speed * Time.deltaTime);
            wall1.transform.Rotate(new Vector3(0, 1, 0) * speed * Time.deltaTime);
            wall2.transform.Rotate(new Vector3(1, 0, 0) * speed * Time.deltaTime);
            wall3.transform.Rotate(new Vector3(-1, 0, 0) * speed * Time.deltaTime);
            wall4.transform.Rotate(new Vector3(0, -1, 0) * speed * Time.deltaTime);
            // cum counts wall degrees and the turn stops just past 120. With a speed of 60, the
            // opening takes about 2 s.
            cum += speed * Time.deltaTime;
            if (cum > 120)
            {
                openBox = false;
            }
        }
    }
}

/*
 * Hides letters already saved as picked up under their letterID, saves a pickup when told, and
 * destroys the letter 0.1 s after IJustPickedYouUp.
 */
using UnityEngine;

public class LetterCollectableScript : MonoBehaviour
{
    public int letterID;
    Vector3 movetOThisPosition;
    bool move;
    // Start is called before the first frame update
    void Start()
    {
        // A global Reset flag of 1 clears this letter's saved pickup before it is checked.
        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("LetterGotPicked_" + letterID.ToString(), 0);
        }
        if (PlayerPrefs.GetInt("LetterGotPicked_" + letterID.ToString()) == 1)
        {
                
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            transform.position = Vector3.MoveTowards(transform.position, movetOThisPosition, 0.4f*Time.deltaTime);
            Debug.Log("moveing");
        }
    }

    public void gotPickedUp()
    {
        PlayerPrefs.SetInt("LetterGotPicked_" + letterID.ToString(), 1);
    }

    public void IJustPickedYouUp()
    {
        Invoke("destroyme", 0.1f);
    }

    void destroyme()
    {
        move = false;
        Destroy(gameObject);
    }
}

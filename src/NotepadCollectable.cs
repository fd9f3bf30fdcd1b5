/*
 * Keeps a note pickup hidden once collected. The NoteGotPicked_ key for noteID is cleared when the
 * Reset pref is 1, checked at Start, and set by gotPickedUp, which also hides the object.
 */
using UnityEngine;

public class NotepadCollectable : MonoBehaviour
{
    public int noteID;
    public bool delay;
    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("NoteGotPicked_" + noteID.ToString(), 0);
        }
        if(PlayerPrefs.GetInt("NoteGotPicked_" + noteID.ToString()) == 1)
        {
            gameObject.SetActive(false);
        }


    }

    public void gotPickedUp()
    {
        PlayerPrefs.SetInt("NoteGotPicked_" + noteID.ToString(), 1);
            gameObject.SetActive(false);
    }

}

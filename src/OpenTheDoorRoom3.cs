/*
 * Turns this door 10 degrees about negative z, either animated with a sound when openDoorMethod is
 * called or at once on load when puzzle 304 is stored as done.
 */
using UnityEngine;

public class OpenTheDoorRoom3 : MonoBehaviour
{
    bool openMe;
    float cum;
    void Start()
    {
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_304") == 1)
        {
            transform.Rotate(new Vector3(0, 0, -10));
            // Only the load path retags the door; the animated path leaves its tag unchanged.
            gameObject.tag = "LevelLoader";
        }
    }

    void Update()
    {
        if (openMe)
        {
            transform.Rotate(new Vector3(0, 0, -1) * Time.deltaTime * 20);
            cum += Time.deltaTime * 20;
            // At 20 degrees per second, the turn ends after about 0.5 s and the sound is stopped.
            if (cum > 10)
            {
                openMe = false;
                GetComponent<PlayThisSound>().stopPlayingThisSound();
            }
        }
    }

    public void openDoorMethod()
    {
        openMe = true;
        GetComponent<PlayThisSound>().playThisSound();
    }
}

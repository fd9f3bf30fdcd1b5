/*
 * Starts three gears and the room-13 crane controller when pressedAButton runs, then saves the
 * puzzle as done under a key built from myPuzzleID. Start disables the gear scripts. If the saved
 * flag is set, Start replays pressedAButton so the room comes back solved; otherwise it disables
 * the crane's AudioSource.
 */
using UnityEngine;

public class KuggStarterRoom_13 : MonoBehaviour
{
    public GameObject kugg1;
    public GameObject kugg2;
    public GameObject kugg3;
    public GameObject craneController;
    private KuggScript ks1;
    private KuggScript ks2;
    private KuggScript ks3;

    public int myPuzzleID;

    public GameObject kranWithSound;

    // Start is called before the first frame update
    void Start()
    {
        // pressedAButton uses these cached references, so it must not run before Start has filled
        // them.
        ks1 = kugg1.GetComponent<KuggScript>();
        ks2 = kugg2.GetComponent<KuggScript>();
        ks3 = kugg3.GetComponent<KuggScript>();

        ks1.enabled = false;
        ks2.enabled = false;
        ks3.enabled = false;

        if (PlayerPrefs.GetInt("Reset")==1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
        }
       

        //Load when gone back to this room
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            // Replaying the button path re-enables the gears, reactivates the crane and stores the
            // same flag value of 1 again.
            pressedAButton(1);
        }
        else
        {
            kranWithSound.GetComponent<AudioSource>().enabled = false;
        }
    }

    public void pressedAButton(int id_)
    {
        ks1.enabled = true;
        ks2.enabled = true;
        ks3.enabled = true;
        craneController.GetComponent<CraneControllerParent_Room13>().activated();

        // Saved here so the next Start in this room takes the restore branch.
        PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);

        kranWithSound.GetComponent<AudioSource>().enabled = true;




    }
    
}

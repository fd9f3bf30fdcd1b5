/*
 * Helpers for one map button. They toggle its highlight frame and show exactly one of the done and
 * not-done icons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class KartaButtonController : MonoBehaviour
{
    public GameObject blueFrame;
    public GameObject notDoneIcon;
    public GameObject DoneIcon;

    public void activateMyFrame() 
    {
        blueFrame.SetActive(true);
    }

    public void deactivateMyFrame() 
    {
        blueFrame.SetActive(false);
    }

    public void activateDoneIcon() 
    {
        // Both icon methods leave exactly one of the two icons active.
        notDoneIcon.SetActive(false);
        DoneIcon.SetActive(true);
    }

    public void activateNotDoneIcon() 
    {
        notDoneIcon.SetActive(true);
        DoneIcon.SetActive(false);
    }
}

/*
 * Toggles between the standard canvas and the map canvas, using the standard canvas's own active
 * flag as the state. CameraScript is disabled while the map is open.
 */
using UnityEngine;

public class KartaCanvasControllerScript : MonoBehaviour
{
    public GameObject standardCanvas;
    public GameObject kartaCanvas;
    public CameraScript camScript;

    public void pressedSwitch() 
    {
        if (standardCanvas.activeSelf)
        {
            standardCanvas.SetActive(false);
            camScript.enabled = false;
            kartaCanvas.SetActive(true);
        }
        else
        {
            standardCanvas.SetActive(true);
            kartaCanvas.SetActive(false);
            camScript.enabled = true;
        }
    }
}

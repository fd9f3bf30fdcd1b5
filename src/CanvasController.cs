/*
 * Switches between a standard canvas and a dialog canvas, with camera control on only while the
 * standard one shows.
 */
using UnityEngine;

public class CanvasController : MonoBehaviour {

	public GameObject standardCanvas ;
	public GameObject dialogCanvas;
	public GameObject camera;

	// Use this for initialization
	void Start () 
	{
	
	}

	public void switchCanvas()
	{
		// Standard takes the dialog's old state before the dialog flips, so exactly one canvas is
		// active afterwards.
		standardCanvas.SetActive(dialogCanvas.activeSelf);
		dialogCanvas.SetActive(!dialogCanvas.activeSelf);
		camera.GetComponent<CameraScript>().enabled = standardCanvas.activeSelf;
	}

	public void shutdowncanvas()
	{
		// This flips the dialog alone, without touching the standard canvas or CameraScript.
		dialogCanvas.SetActive(!dialogCanvas.activeSelf);
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}

/*
 * Draws a centered modal IMGUI window with a storage message and No/Yes buttons while windowOpen
 * is true. Only Yes clears that flag.
 */
using UnityEngine;

public class PermissionsRationaleDialog : MonoBehaviour
{
	void DoMyWindow(int windowID)
	{
		GUI.Label( new Rect(10f, 20f, 280f, 50f), "The game needs access to external storage in order to access the game files." );
		// This button's click result isn't checked, so pressing No leaves the window open.
		GUI.Button( new Rect(10f, 70f, 100f, 20f), "No");
		if (GUI.Button( new Rect (190f, 70f, 100f, 20f), "Yes")) {
			windowOpen = false;
		}
	}

	private const int kDialogWidth = 300;
	private const int kDialogHeight = 100;
	private bool windowOpen = true;


	void OnGUI()
	{
		if (windowOpen) {
			// The 300×100 window's corner is half the screen minus half its size; on a 1920×1080
			// screen that is (810, 490).
			Rect windowRect = new Rect (
				                  Screen.width / 2 - kDialogWidth / 2,
				                  Screen.height / 2 - kDialogHeight / 2,
				                  kDialogWidth,
				                  kDialogHeight
			                  );
			GUI.ModalWindow (0, windowRect, DoMyWindow, "Permissions Request Dialog");
		}
	}
}

/*
 * Tracks which notes the player has collected, saves that record in PlayerPrefs and shows notes in
 * a notepad viewer. A pickup marks the note, then opens the viewer on it, either at once or one
 * second later. The next and previous buttons step only through collected notes. Opening the
 * viewer turns off the camera script and the inventory flag, and the back button turns the camera
 * script on again. The object hides itself in Start, so activateNote has to reactivate it before
 * anything is seen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotepadScript : MonoBehaviour {
    public GameObject knapp1, knapp2, knapp3;
    public GameObject notepadImage;
    public Image noteImage;
    public GameObject inventoryButton;

    /// <summary>
    /// 1-based number of the note on screen; its sprite is allNotes[NoteShowing - 1], and the same
    /// number indexes collectedNotes.
    /// </summary>
    private int NoteShowing;
    /// <summary>
    /// Holds the picked id until ShowSoon runs, because Invoke calls ShowSoon by name with no
    /// arguments.
    /// </summary>
    private int IDtoShow;

    public bool NoteActive;
    public GameObject cam;
    /// <summary>
    /// One character per note index, where '1' marks the note as collected; index 0 is never shown
    /// as a note.
    /// </summary>
    private string collectedNotes;
    public Sprite[] allNotes;

    private bool foundOne;
    private void Start() {
        // After a reset, only index 1 holds '1', so note 1 counts as collected from the start.
        if (PlayerPrefs.GetInt ("Reset") == 1) {
            collectedNotes = "X10000000000000";
        } else {
            collectedNotes = PlayerPrefs.GetString ("collectedNotes");
        }
        NoteShowing = 1;
        knapp1.SetActive (true);
        knapp2.SetActive (true);
        knapp3.SetActive (true);
        gameObject.SetActive (false);
    }

    public void justPickedUpNoteID(int NoteIDPicked, bool delay_) {
        // Remove plus Insert swaps the one character at the id and keeps the string length; an id
        // past the end throws.
        collectedNotes = collectedNotes.Remove (NoteIDPicked, 1);
        collectedNotes = collectedNotes.Insert (NoteIDPicked, "1");
        PlayerPrefs.SetString ("collectedNotes", collectedNotes);
        IDtoShow = NoteIDPicked;

        // Note 14 is recorded here but not shown; justPickedUpNote14 shows it without recording
        // it.
        if (NoteIDPicked != 14) {
            if (delay_ == false) {
                ShowSoon ();
            } else {
                // ShowSoon reads IDtoShow when it fires, so a second pickup within that second
                // decides which note appears.
                Invoke ("ShowSoon", 1);
            }
        }
    }

    public void justPickedUpNote14() {
        IDtoShow = 14;
        ShowSoon();
    }

    public void ShowSoon() {
        activateNote (IDtoShow);
    }

    public void nextNote() {
        if (NoteShowing < 15) {
            // Scans forward for the next '1'. For example, with "X1010..." and NoteShowing 1,
            // index 2 is skipped and note 3 is shown. If no later note is collected, the current
            // note stays.
            for (int a = NoteShowing + 1; a < collectedNotes.Length; a++) {
                if (collectedNotes.Substring (a, 1) == "1") {
                    NoteShowing = a;
                    noteImage.sprite = allNotes [NoteShowing - 1];
                    break;
                }
                if (a == collectedNotes.Length - 1) {
                    break;
                }
            }
            noteImage.gameObject.SetActive (true);
        }
    }

    public void previousNote() {
        if (NoteShowing > 1) {
            // Scans back toward index 1; if no earlier '1' is found, NoteShowing is unchanged and
            // the same sprite is set again.
            for (int a = NoteShowing - 1; a > 0; a--) {
                if (collectedNotes.Substring (a, 1) == ("1")) {
                    NoteShowing = a;
                    break;
                }
                if (a == collectedNotes.Length - 1) {
                    break;
                }
            }
            noteImage.sprite = allNotes [NoteShowing - 1];
            noteImage.gameObject.SetActive (true);
        }
    }

    public void activateNote (int id) {
        GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CameraScript>().inventoryIsActive = false;
        notepadImage.SetActive (true);
        noteImage.gameObject.SetActive (true);
        gameObject.SetActive (true);
        // An id of 0 means "show the first collected note": the viewer starts at 1, and nextNote
        // moves on if note 1 isn't collected.
        if (id != 0) {
            NoteShowing = id;
            noteImage.sprite = allNotes [NoteShowing - 1];
        } else {
            NoteShowing = 1;
            if (collectedNotes.Substring (1, 1) == "0") {
                nextNote ();
            } else {
                noteImage.sprite = allNotes [NoteShowing - 1];
            }
        }
        // Camera control stays off while the notepad is open; backButtonPressed restores it.
        cam.GetComponent<CameraScript> ().enabled = false;
    }

    public void backButtonPressed() {
        inventoryButton.SetActive(true);
        gameObject.SetActive (false);
        cam.GetComponent<CameraScript> ().enabled = true;
    }
}

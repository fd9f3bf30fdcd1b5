/*
 * Reads a saved completion flag. If it is unset or 0, the KuggScript on all five s objects is
 * disabled; otherwise playThisSound is called on myPlayThisSound every frame.
 */
using UnityEngine;

public class VattenHjulScript : MonoBehaviour {

	public GameObject s1;
	public GameObject s2;
	public GameObject s3;
	public GameObject s4;
	public GameObject s5;

	bool playSound;
	public PlayThisSound myPlayThisSound;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1502") == 0)
		{
			s1.GetComponent<KuggScript>().enabled = false;
			s2.GetComponent<KuggScript>().enabled = false;
			s3.GetComponent<KuggScript>().enabled = false;
			s4.GetComponent<KuggScript>().enabled = false;
			s5.GetComponent<KuggScript>().enabled = false;
		}

		else
		{
			playSound = true;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (playSound)
		{
			// Nothing here ever clears playSound, so this call repeats each frame.
			myPlayThisSound.playThisSound();
		}
	
	}
}

using UnityEngine;

public class TrailerParent : MonoBehaviour {

	public GameObject trail1;
	public GameObject trail2;
	public GameObject trail3;
	public GameObject trail4;

	public GameObject beam;

	public GameObject arm1;
	public GameObject arm2;
	public GameObject arm3;
	public GameObject arm4;

	int counterInPosition;

	bool startedBeam;

	GameObject cam;

	// Use this for initialization
	void Start () {
		// cam stays null until this delayed lookup runs, so showText works only after the first
		// 0.1 seconds.
		Invoke("findCam", 0.1f);
	}

	/// <summary>
	/// Returns true if any trail still has its active flag set from an earlier press.
	/// </summary>
	bool checkIfActive()
	{
		bool trail1Active = trail1.GetComponent<TrailerScript>().active;
		bool trail2Active = trail2.GetComponent<TrailerScript>().active;
		bool trail3Active = trail3.GetComponent<TrailerScript>().active;
		bool trail4Active = trail4.GetComponent<TrailerScript>().active;

		if (trail1Active || trail2Active || trail3Active || trail4Active)
		{
			return true;
		}
		return false;
	}

	public void findCam()
	{
		cam = GameObject.FindGameObjectWithTag("MainCamera");
	}

	public void pressedAButton(int id_)
	{

		if (!checkIfActive())
		{
			trail1.GetComponent<TrailerScript>().moveToCornerMethod();
			trail2.GetComponent<TrailerScript>().moveToCornerMethod();
			trail3.GetComponent<TrailerScript>().moveToCornerMethod();
			trail4.GetComponent<TrailerScript>().moveToCornerMethod();

			checkIfCorrect();
		}
	}

	void checkIfCorrect()
	{
		int ID1 = arm1.GetComponent<DragInOtherDirection>().myPosition;
		int ID2 = arm2.GetComponent<DragInOtherDirection>().myPosition;
		int ID3 = arm3.GetComponent<DragInOtherDirection>().myPosition;
		int ID4 = arm4.GetComponent<DragInOtherDirection>().myPosition;

		string notes = PlayerPrefs.GetString("collectedNotes");

		// Index 9 of the saved notes string has to be a digit, and only 0 and 1 are checked. A
		// string shorter than ten characters makes Substring throw, and a non-digit makes
		// int.Parse throw.
		int notePlayerPrefs = int.Parse(notes.Substring(9, 1));

		// The winning arrangement reads positions 5, 1, 2, 3 for arms one to four.
		if (ID1 == 5 && ID2 == 1 && ID3 == 2 && ID4 == 3 && notePlayerPrefs == 1)
		{
			trail1.GetComponent<TrailerScript>().correctSequenceMethod();
			trail2.GetComponent<TrailerScript>().correctSequenceMethod();
			trail3.GetComponent<TrailerScript>().correctSequenceMethod();
			trail4.GetComponent<TrailerScript>().correctSequenceMethod();

		}

		else if (ID1 == 5 && ID2 == 1 && ID3 == 2 && ID4 == 3 && notePlayerPrefs == 0)
		{
			Debug.Log("Correct sequence men man har inte plockat upp NOTE än");
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MonologScript>().incomingText(20,7);
		}


		else if (ID1 == 1 && ID2 == 5 && ID3 == 3 && ID4 == 6 && notePlayerPrefs == 0)
		{
			Invoke("showText", 13f);
		}
	}

	public void showText()
	{
		cam.GetComponent<MonologScript>().incomingText(1, 10);
	}

	public void InPosition()
	{
		counterInPosition += 1;

		// From the fourth report on, each call schedules goToVase 4.5 seconds later.
		if (counterInPosition >= 4)
		{
			Invoke("goToVase", 4.5f);
		}
	}

	public void goToVase()
	{
		trail1.GetComponent<TrailerScript>().calculateTheClosest();
		trail2.GetComponent<TrailerScript>().calculateTheClosest();
		trail3.GetComponent<TrailerScript>().calculateTheClosest();
		trail4.GetComponent<TrailerScript>().calculateTheClosest();
	}

	public void startBeam()
	{
		// Each trail calls this on reaching its vase, and the guard lets the beam start only on
		// the first call.
		if (!startedBeam)
		{
			startedBeam = true;
			beam.GetComponent<TrailerSymbolsScript>().startBeam();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Starts a centerpiece effect. startTrailer starts five TrailerCenterPieceScript trailers and
 * plays this object's sound. 0.2 seconds later, it moves the main camera to moveToThis and reports
 * click (21, 1) to moverController. startMain starts the main trailer with its looping sound, and
 * startParticle shows the particle with its sound. gameDoneStartUp does all of these plus the
 * embers, after setting the particle sound's volume to zero.
 */
using UnityEngine;

public class CenterPieceScriptTrailer : MonoBehaviour {

	public GameObject trailer1;
	public GameObject trailer2;
	public GameObject trailer3;
	public GameObject trailer4;
	public GameObject trailer5;

	public GameObject mainTrailer;

	public GameObject particle;

	public GameObject particle2;

	public GameObject moveToThis;

	public GameObject particleSound;

	public GameObject loopSound;

	private GameObject cam;

	// Use this for initialization
	void Start () 
	{
		// moveCamera needs cam, which findCam sets by tag 0.1 seconds after Start.
		Invoke("findCam", 0.1f);

		// Only particle and loopSound start hidden; particle2 keeps its scene state.
		particle.SetActive(false);

		loopSound.SetActive(false);
	}

	public void findCam()
	{
		cam = GameObject.FindGameObjectWithTag("MainCamera");
	}


	public void gameDoneStartUp()
	{
		// The volume is zeroed on the same PlayThisSound component that startParticle then plays.
		particleSound.GetComponent<PlayThisSound>().mySource.volume = 0;
		mainTrailer.GetComponent<TrailerCenterPieceScript>().startedMe();
		loopSound.SetActive(true);
		startParticle();
		startEmbers();
	}

	public void startTrailer()
	{
		trailer1.GetComponent<TrailerCenterPieceScript>().startedMe();
		trailer2.GetComponent<TrailerCenterPieceScript>().startedMe();
		trailer3.GetComponent<TrailerCenterPieceScript>().startedMe();
		trailer4.GetComponent<TrailerCenterPieceScript>().startedMe();
		trailer5.GetComponent<TrailerCenterPieceScript>().startedMe();

		GetComponent<PlayThisSound>().playThisSound();
		Invoke("moveCamera", 0.2f);
	}

	public void moveCamera()
	{
		cam.GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(moveToThis.transform.position, moveToThis.transform.eulerAngles);
		// moverController is looked up by tag on every call.
		GameObject.FindGameObjectWithTag("MoverController").GetComponent<moverController>().justClickedThis(21, 1);
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	public void startMain()
	{
		mainTrailer.GetComponent<TrailerCenterPieceScript>().startedMe();
		loopSound.SetActive(true);
	}

	public void startParticle()
	{
		particle.SetActive(true);
		particleSound.GetComponent<PlayThisSound>().playThisSound();
	}

	public void startEmbers()
	{
		particle2.SetActive(true);
	}
}

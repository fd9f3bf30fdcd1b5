/*
 * Runs a boiler machine. Start disables the two KuggScript and two KuggRemScript components.
 * startEverything sets the running flag, starts the pump, and re-enables those four components 0.1
 * seconds later. While running, Update aims rotatingArm at followerOnKugg and calls the pump
 * sound's playThisSound every frame.
 */
using UnityEngine;

public class BoilerGame : MonoBehaviour {

	public GameObject rotatingArm;
	public GameObject followerOnKugg;

	bool start;

	public GameObject kugge;
	public GameObject pump;

	public GameObject pumpsound;

	public GameObject kugge2;
	public GameObject rem;
	public GameObject rem2;

	// Use this for initialization
	void Start () 
	{
		kugge.GetComponent<KuggScript>().enabled = false;
		kugge2.GetComponent<KuggScript>().enabled = false;
		rem.GetComponent<KuggRemScript>().enabled = false;
		rem2.GetComponent<KuggRemScript>().enabled = false;

	}


	
	// Update is called once per frame
	void Update () 
	{
		if(start)
		{
			rotatingArm.transform.LookAt(followerOnKugg.transform);
			// This replaces the LookAt result: the arm points from the follower back toward
			// itself, then turns by a fixed 90°, 90° Euler offset.
			rotatingArm.transform.rotation = Quaternion.LookRotation(rotatingArm.transform.position - followerOnKugg.transform.position) * Quaternion.Euler(new Vector3 (90f, 90f, 0));

			pumpsound.GetComponent<PlayThisSound>().playThisSound();
		}
	}

	public void startEverything()
	{
		start = true;
		// Invoke finds the method by its string name, so startKuggeIn must keep that name.
		Invoke("startKuggeIn",0.1f);
		pump.GetComponent<PumpScript>().startPump();
	}

	public void startKuggeIn()
	{
		kugge.GetComponent<KuggScript>().enabled = true;
		kugge2.GetComponent<KuggScript>().enabled = true;
		rem.GetComponent<KuggRemScript>().enabled = true;
		rem2.GetComponent<KuggRemScript>().enabled = true;
	}
}

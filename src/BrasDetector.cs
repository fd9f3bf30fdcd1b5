using UnityEngine;

public class BrasDetector : MonoBehaviour {

	public GameObject brasa;

	public GameObject trailer;

	// Use this for initialization
	void Start () 
	{
		brasa.SetActive(false);
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Shows brasa and starts the TrailerBrasa trail on trailer.
	/// </summary>
	public void ignite()
	{
		brasa.SetActive(true);

		trailer.GetComponent<TrailerBrasa>().startTrail();
	}
}

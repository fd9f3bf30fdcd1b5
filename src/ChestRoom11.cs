/*
 * Opens a chest lid 45 degrees about X, at speed degrees per second, after openChest, playing this
 * object's PlayThisSound during the swing. The heart's collider turns on only once the lid is
 * open. If puzzle 1101 is saved as done, Start snaps the lid open.
 */
using UnityEngine;

public class ChestRoom11 : MonoBehaviour {

	public GameObject chest;

	public GameObject heart;

	bool openTheChest;


	public float speed;
	float cum;
	
	public AudioSource myS;

public AudioClip myClip;

	// Use this for initialization
	void Start () 
	{
		if(PlayerPrefs.GetInt("ThisGameIsDone_ID_1101") == 1)
		{
			chest.transform.Rotate(new Vector3( 45,0,0));
			heart.GetComponent<Collider>().enabled = true;
		}
		else
		{
			heart.GetComponent<Collider>().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(openTheChest)
		{
			chest.transform.Rotate(new Vector3(1,0,0) * Time.deltaTime * speed);
			cum += Time.deltaTime * speed;
			// The last frame's small overshoot past 45 degrees is left as is.
			if(cum > 45)
			{
				openTheChest = false;
				heart.GetComponent<Collider>().enabled = true;
				GetComponent<PlayThisSound>().stopPlayingThisSound();

			}
		}
	}

	public void openChest()
	{
		openTheChest = true;
		GetComponent<PlayThisSound>().playThisSound();


	}
}

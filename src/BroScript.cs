/*
 * Lowers a bridge once. lowerBridge starts a 45-degree turn of bro, and Update swings it at
 * broSpeed degrees per second. Each frame during the swing, Update also re-aims both ropes (rep1,
 * rep2) at their look-at targets and their holders (rephallare1, rephallare2) at the ropes. The
 * bridgenr flags choose which saved key Start checks; if it says done, fastDropBridge sets the
 * final pose in one step. broInPosition stops lowerBridge from running more than once.
 */
using UnityEngine;

public class BroScript : MonoBehaviour {

	public GameObject rep1;
	public GameObject rep2;

	public GameObject rep1_pos;
	public GameObject rep2_pos;

	public GameObject rep1lookat;
	public GameObject rep2lookat;

	public GameObject rephallare1;
	public GameObject rephallare2;

	public GameObject bro;

	public GameObject rep1downposition;
	public GameObject rep2downposition;

	bool rotateBridge;

	bool broInPosition;

	public float broSpeed;

	float cum;

	public bool upAtStart;

	float direction;

	public bool bridgenr3;
	public bool bridgenr4;

	public bool bridgenr1;
	public bool bridgenr2;

	public GameObject moverToChange;

	public GameObject takhallareForSound;

	// Use this for initialization
	void Start () 
	{
		// The flags are checked in order, so only the first true one applies; bridges 1 and 2 also
		// honour "Reset".
		if(bridgenr3)
		{
			if(PlayerPrefs.GetInt("ThisGameIsDone_ID_1602") == 1)
			{
				broInPosition = true;
				fastDropBridge();
			}
		}
		else if(bridgenr4)
		{
			if(PlayerPrefs.GetInt("ThisGameIsDone_ID_1603") == 1)
			{
									fastDropBridge();
				broInPosition = true;
			}
		}
		else if(bridgenr2)
		{
			if(PlayerPrefs.GetInt("Reset") == 1)
			{
				PlayerPrefs.SetInt("ThisGameIsDone_ID_1605", 0);
			}

			if(PlayerPrefs.GetInt("ThisGameIsDone_ID_1605") == 1)
			{
				fastDropBridge();
				this.GetComponent<Collider>().enabled = false;
				broInPosition =true;
			}
		}
		else if(bridgenr1)
		{
			if(PlayerPrefs.GetInt("Reset") == 1)
			{
				PlayerPrefs.SetInt("ThisGameIsDone_ID_1606", 0);
			}
			
			if(PlayerPrefs.GetInt("ThisGameIsDone_ID_1606") == 1)
			{
				fastDropBridge();
				broInPosition =true;
				this.GetComponent<Collider>().enabled = false;
			}
		}
	}

	public void lowerBridge()
	{
		if(!broInPosition)
		{
			rotateBridge = true;
			takhallareForSound.GetComponent<PlayThisSound>().playThisSound();
			// With direction -1, Update's Rotate((-1,0,0)·speed·-1) turns positively about X, the
			// same way as fastDropBridge's Rotate(45,0,0).
			direction = -1;
			broInPosition = true;
			if(bridgenr1)
			{
				PlayerPrefs.SetInt("ThisGameIsDone_ID_1606", 1);
			}
			if(bridgenr2)
			{
				PlayerPrefs.SetInt("ThisGameIsDone_ID_1605", 1);
			}
			if(bridgenr3)
			{
				// Bridge 3 saves nothing here and instead calls forceChangeMyValue on the
				// cameraMoverScript; bridge 4 does neither.
				moverToChange.GetComponent<cameraMoverScript>().forceChangeMyValue();
			}
		}
	}

	public void fastDropBridge()
	{
		// Sets the end pose at once: bro turned 45 degrees with its collider off, and both ropes
		// moved to their down positions and aimed.
		bro.transform.Rotate(new Vector3(45,0,0));
		bro.GetComponent<Collider>().enabled = false;
		rep1.transform.position = rep1downposition.transform.position;
		rep2.transform.position = rep2downposition.transform.position;
		rep1.transform.LookAt(rep1lookat.transform);
		// This replaces the LookAt result: the rope points away from its target, tilted 240.3°
		// about X, and each holder aims at its rope with a 225° tilt.
		rep1.transform.rotation = Quaternion.LookRotation(rep1.transform.position - rep1lookat.transform.position) * Quaternion.Euler(new Vector3 (240.3f, 0, 0));
		rephallare1.transform.rotation = Quaternion.LookRotation(rephallare1.transform.position - rep1.transform.position) * Quaternion.Euler(new Vector3 (225, 0, 0));
		rep2.transform.LookAt(rep2lookat.transform);
		rep2.transform.rotation = Quaternion.LookRotation(rep2.transform.position - rep2lookat.transform.position) * Quaternion.Euler(new Vector3 (240.3f, 0, 0));
		rephallare2.transform.rotation = Quaternion.LookRotation(rephallare2.transform.position - rep2.transform.position) * Quaternion.Euler(new Vector3 (225, 0, 0));

	}

	// Update is called once per frame
	void Update () 
	{
		if(rotateBridge)
		{
			rep1.transform.LookAt(rep1lookat.transform);
			rep1.transform.rotation = Quaternion.LookRotation(rep1.transform.position - rep1lookat.transform.position) * Quaternion.Euler(new Vector3 (240.3f, 0, 0));
			rephallare1.transform.rotation = Quaternion.LookRotation(rephallare1.transform.position - rep1.transform.position) * Quaternion.Euler(new Vector3 (225, 0, 0));
			rep2.transform.LookAt(rep2lookat.transform);
			rep2.transform.rotation = Quaternion.LookRotation(rep2.transform.position - rep2lookat.transform.position) * Quaternion.Euler(new Vector3 (240.3f, 0, 0));
			rephallare2.transform.rotation = Quaternion.LookRotation(rephallare2.transform.position - rep2.transform.position) * Quaternion.Euler(new Vector3 (225, 0, 0));

			bro.transform.Rotate(new Vector3(-1,0,0) * Time.deltaTime * broSpeed * direction);
			// cum counts the unsigned degrees turned so far.
			cum += Time.deltaTime * broSpeed;
			if(cum > 45 )
			{
				takhallareForSound.GetComponent<PlayThisSound>().stopPlayingThisSound();
				// This undoes the overshoot: if cum reaches 45.6, the bridge turns back 0.6
				// degrees, so the total is exactly 45.
				bro.transform.Rotate(new Vector3(1,0,0) * (cum -45) * direction);
				rotateBridge = false;
				bro.GetComponent<Collider>().enabled = false;
				// For bridges 1 and 2, this object's own collider is also disabled, so the trigger
				// can't be clicked again.
				if(bridgenr1 || bridgenr2)
				{
					this.GetComponent<Collider>().enabled = false;
				}
			}
		}
	}
}

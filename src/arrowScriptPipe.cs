/*
 * When the saved completion flag is 1, turns the arrow on and yaws it -160 degrees if up or +160
 * if not. Each frame it then rocks about X by up to 10 degrees either way, following sin(3t).
 */
using UnityEngine;

public class arrowScriptPipe : MonoBehaviour {

	public bool up;
	public bool on;

	Vector3 startRotation;

	public bool specialDirection;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1502") == 1)
		{
			on = true;
			if ((up) & (on))
			{
				transform.Rotate(new Vector3(0,-160,0));
				startRotation = transform.eulerAngles;
			}
			
			else if ((!up) & (on))
			{
				transform.Rotate(new Vector3(0,160,0));
				startRotation = transform.eulerAngles;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (on)
		{
			transform.eulerAngles = new Vector3(startRotation.x + Mathf.Sin(Time.time * 3) * 10, startRotation.y, startRotation.z);
		}
	}
}

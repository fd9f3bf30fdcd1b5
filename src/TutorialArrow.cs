/*
 * Animates a tutorial arrow. A rotating arrow circles rotArrowCenter about -Z at 50 degrees per
 * second, while a straight arrow creeps toward straightGoal at 0.05 units per second.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour {

	public bool rotArrow;
	public bool stragithArrow;

	public GameObject rotArrowCenter;
	public GameObject straightGoal;

	Vector3 startP;

	// Use this for initialization
	void Start () {
		startP = transform.position;
	}

	public void startArrowAgain()
	{
		stragithArrow = true;
		gameObject.SetActive(true);
	}

	public void stopArrow()
	{
		stragithArrow = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (rotArrow)
		{
			transform.RotateAround(rotArrowCenter.transform.position, new Vector3(0, 0, -1), 50 * Time.deltaTime);
		}

		if (stragithArrow)
		{
			transform.position = Vector3.MoveTowards(this.transform.position, straightGoal.transform.position, 0.05f * Time.deltaTime);
			// On arrival the arrow snaps back to its start, hides itself, and schedules
			// startArrowAgain one second later to reactivate and repeat.
			if (transform.position == straightGoal.transform.position)
			{
				transform.position = startP;
				stragithArrow = false;
				Invoke("startArrowAgain", 1f);
				gameObject.SetActive(false);
			}
		}
	}
}

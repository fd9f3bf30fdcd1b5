/*
 * Once gameDone or startBeam sets startLine, moves this object at one unit per second to its goal.
 * A plain trailer aims 0.05 above the goal and stops there. A gravity trailer aims at the goal
 * itself and, one second after arriving, calls the parent's openBoxMethod and destroys itself.
 */
using UnityEngine;

public class TrailerSymbolsScript : MonoBehaviour {

	public GameObject goal;

	Vector3 goalPosition;
	bool startLine;

	public bool gravityTrailer;

	public GameObject parent;
	public bool gotsound;

	// Use this for initialization
	void Start () {
		if (!gravityTrailer)
		{
			goalPosition = goal.transform.position + new Vector3(0, 0.05f, 0);
		}

		else
		{
			goalPosition = goal.transform.position;
		}

	}

	public void gameDone()
	{
		startLine = true;
	}

	public void startBeam()
	{
		startLine = true;
		// Only startBeam plays the sound, and only when gotsound is set.
		if (gotsound)
		{
			this.GetComponent<PlayThisSound>().playThisSound();
		}
	}

	public void openBox()
	{
		parent.GetComponent<OpenGravityContainer>().openBoxMethod();
		Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {

		if (startLine)
		{
			if (!gravityTrailer)
			{
				transform.position = Vector3.MoveTowards(this.transform.position, goalPosition, 1f * Time.deltaTime);
			}

			else
			{
				transform.position = Vector3.MoveTowards(this.transform.position, goalPosition, 1f * Time.deltaTime);
			}

			if (transform.position == goalPosition)
			{
				startLine = false;
				if (gravityTrailer)
				{
					Invoke("openBox", 1f);
				}
			}
		}
	
	}
}

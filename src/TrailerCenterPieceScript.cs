/*
 * Once startedMe is called, plays a sound and moves this piece toward the goals array at speed per
 * second. A non-main piece walks goals 0 to 3, then starts the parent's particles and, two seconds
 * later, the parent's main sequence. A main piece stops at its first goal and starts the parent's
 * embers.
 */
using UnityEngine;

public class TrailerCenterPieceScript : MonoBehaviour {

	public GameObject[] goals;
	public GameObject parent;

	Vector3 currentGoal;
	int counter;
	bool moveTrailer;
	public bool mainTrailer;

	public float speed;

	// Use this for initialization
	void Start () {
		currentGoal = goals[counter].transform.position;
	}

	public void startedMe()
	{
		moveTrailer = true;
		this.GetComponent<PlayThisSound>().playThisSound();
	}

	public void startMain()
	{
		parent.GetComponent<CenterPieceScriptTrailer>().startMain();
	}

	// Update is called once per frame
	void Update () {
		if (moveTrailer)
		{
			transform.position = Vector3.MoveTowards(this.transform.position, currentGoal, speed * Time.deltaTime);
			if (transform.position == currentGoal)
			{
				if (!mainTrailer)
				{
					counter += 1;
					// Both branches load the next goal, so a non-main piece needs at least four
					// entries in goals.
					if (counter == 3)
					{
						currentGoal = goals[counter].transform.position;
					}
					else if (counter < 3)
					{
						currentGoal = goals[counter].transform.position;
					}
					else
					{
						moveTrailer = false;
						parent.GetComponent<CenterPieceScriptTrailer>().startParticle();
						Invoke("startMain", 2f);
					}

				}
				else
				{
					moveTrailer = false;
					parent.GetComponent<CenterPieceScriptTrailer>().startEmbers();
				}
			}
		}
	}
}

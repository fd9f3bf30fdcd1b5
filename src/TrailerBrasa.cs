/*
 * Once startTrail is called, moves this object at one unit per second through goal1, goal2 and
 * goal3 in order. When goal2 is reached it passes its id to the DartGame on dartParent, and at
 * goal3 it stops.
 */
using UnityEngine;

public class TrailerBrasa : MonoBehaviour {

	public GameObject goal1;
	public GameObject goal2;
	public GameObject goal3;

	Vector3 goal;
	bool started;
	public int id;

	public GameObject dartParent;
	
	// Use this for initialization
	void Start () {
		// Only the first goal is cached here; later goals are read from their objects' positions
		// at the moment the previous one is reached.
		goal = goal1.transform.position;
	}

	public void startTrail()
	{
		started = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (started)
		{
			transform.position = Vector3.MoveTowards(this.transform.position, goal, 1f * Time.deltaTime);
			// The current stage is found by comparing the cached goal with each goal object's
			// current position, so the goal objects have to stay where they were when cached.
			if (transform.position == goal && goal == goal1.transform.position)
			{
				goal = goal2.transform.position;
			}
			else if (transform.position == goal && goal == goal2.transform.position)
			{
				goal = goal3.transform.position;
				dartParent.GetComponent<DartGame>().trailDone(id);
			}
			else if (transform.position == goal && goal == goal3.transform.position)
			{
				started = false;
			}
		}
	}
}

/*
 * Tracks which of three vases are broken. vasBrokenAtStart records vases already broken when the
 * scene loads and marks the game done once all three are, so vaseBroke then does nothing.
 * Otherwise, the break that completes the set passes the collectable on objectToInstantiate to the
 * camera's CameraScript. If funnyMessage is set, a monolog line follows two seconds later.
 */
using UnityEngine;

public class VaseController : MonoBehaviour {

	public GameObject vas1;
	public GameObject vas2;
	public GameObject vas3;

	GameObject cam;

	bool vas1broken;
	bool vas2broken;
	bool vas3broken;

	bool gameDone;

	public GameObject objectToInstantiate;

	public bool funnyMessage;

	// Use this for initialization
	void Start () {
		// cam is null until findcamsoon runs 0.1 seconds later.
		Invoke("findcamsoon", 0.1f);
	}

	public void findcamsoon()
	{
		cam = GameObject.FindGameObjectWithTag("MainCamera");
	}

	public void vasBrokenAtStart(int ID)
	{
		if (ID == 1)
		{
			vas1broken = true;
		}

		else if (ID == 2)
		{
			vas2broken = true;
		}

		else if (ID == 3)
		{
			vas3broken = true;
		}

		if (vas1broken && vas2broken && vas3broken)
		{
			gameDoneAtStart();
		}
	}

	public void gameDoneAtStart()
	{
		gameDone = true;
	}

	public void message()
	{
		cam.GetComponent<MonologScript>().incomingText(15, 5);
	}

	//kom ihåg vilken som gick sönder
	public void vaseBroke(int ID)
	{
		if (!gameDone)
		{

			if (ID == 1)
			{
				//om dom andra två också gått sönder så gör något!
				if (vas2broken && vas3broken)
				{
					cam.GetComponent<CameraScript>().justPickedUpSomething(objectToInstantiate.GetComponent<CollectableScript>().ID, objectToInstantiate.transform);

					if (funnyMessage)
					{
						Invoke("message", 2f);
					}
				}
				vas1broken = true;
			}

			else if (ID == 2)
			{
				if (vas1broken && vas3broken)
				{
					cam.GetComponent<CameraScript>().justPickedUpSomething(objectToInstantiate.GetComponent<CollectableScript>().ID, objectToInstantiate.transform);

					if (funnyMessage)
					{
						Invoke("message", 2f);
					}
				}
				vas2broken = true;
			}

			else if (ID == 3)
			{
				if (vas1broken && vas2broken)
				{
					cam.GetComponent<CameraScript>().justPickedUpSomething(objectToInstantiate.GetComponent<CollectableScript>().ID, objectToInstantiate.transform);

					if (funnyMessage)
					{
						Invoke("message", 2f);
					}
				}
				vas3broken = true;
			}

			if (vas1broken && vas2broken && vas3broken)
			{
				gameDone = true;
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}

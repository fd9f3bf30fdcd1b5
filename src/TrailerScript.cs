/*
 * Runs one trail as a set of flags checked each frame. It circles the big pivot about Z until
 * moveToCornerMethod is called, stops level with that pivot, slides to the corner and then toward
 * the small pivot. There it reports InPosition to the parent if correctSequenceMethod was called.
 * If not, it goes back two seconds later to the big pivot, resumes circling and clears active.
 * After calculateTheClosest it moves to the nearest vase, asks the parent to start the beam, then
 * moves into the small pivot and destroys itself.
 */
using UnityEngine;

public class TrailerScript : MonoBehaviour {

	public GameObject pivotbig;
	public GameObject pivotsmall;

	public GameObject cornerObject;

	public GameObject[] vasar;

	GameObject pivot;
	GameObject vasClosest;

	public float speed;

	bool rotate;
	bool moveToCorner;
	bool moveTowardsCenter;
	bool onthewayToSmall;

	Vector3 axisToRotate;
	Vector3 pivotPosition;

	public bool active;

	bool correctSequence;
	bool moveToVase;
	bool moveToCenterSmall;

	public GameObject parent;

	public AudioSource myAudioSource;

	// Use this for initialization
	void Start () {
		pivot = pivotbig;
		rotate = true;
		axisToRotate = Vector3.forward;
		onthewayToSmall = true;

		// GetInt returns 0 for a missing key, so audio is muted unless SFX was saved as nonzero.
		if (PlayerPrefs.GetInt("SFX") == 0 && (myAudioSource != null))
		{
			myAudioSource.volume = 0;
		}
	}

	public void correctSequenceMethod()
	{
		correctSequence = true;
	}

	// Update is called once per frame
	void Update () {
		if (rotate)
		{
			transform.RotateAround(pivot.transform.position, axisToRotate, speed * Time.deltaTime);

			if (moveToCorner)
			{
				// On the big pivot, rotation stops on the +X side within 0.1 of the pivot's
				// height. On the small pivot it stops on the -Z side within that same band.
				if (pivot == pivotbig)
				{
					if (transform.position.x > pivot.transform.position.x)
					{
						if (transform.position.y > pivot.transform.position.y - 0.1f)
						{
							if (transform.position.y < pivot.transform.position.y + 0.1f)
							{
								rotate = false;
							}
						}
						
					}
				}
				else if (transform.position.z < pivot.transform.position.z)
				{
					if (transform.position.y > pivot.transform.position.y - 0.1f)
					{
						if (transform.position.y < pivot.transform.position.y + 0.1f)
						{
							rotate = false;
						}
					}
				}
			}
		}


		else if (!rotate)
		{
			if (moveToCorner)
			{
				// Straight moves use speed divided by 35 (by 80 for the vase moves), so a speed of
				// 70 gives 2 units per second here.
				transform.position = Vector3.MoveTowards(this.transform.position, cornerObject.transform.position, speed * Time.deltaTime/35);
				if (transform.position == cornerObject.transform.position)
				{
					moveToCorner = false;
					// The first corner arrival targets one unit above the small pivot, and a later
					// arrival targets the big pivot.
					if (onthewayToSmall)
					{
						moveTowardsCenter = true;
						pivot = pivotsmall;
						pivotPosition = pivotsmall.transform.position + new Vector3(0,1,0);
					}

					else
					{
						moveTowardsCenter = true;
						pivot = pivotbig;
						pivotPosition = pivotbig.transform.position;
					}
				}
			}

			if (moveTowardsCenter)
			{
				transform.position = Vector3.MoveTowards(this.transform.position, pivotPosition, speed * Time.deltaTime/35);

				// Arrival at the small pivot makes the trail rotate about X around that pivot,
				// then either report to the parent or schedule the return.
				if (Vector3.Distance(this.transform.position,pivotPosition) < 0.1f)
				{
					moveTowardsCenter = false;
					rotate = true;
					pivot = pivotsmall;
					axisToRotate = Vector3.right;

					//Om arm är på rätt plats - rotera till siden på pivotSmall
					if (correctSequence)
					{
						parent.GetComponent<TrailerParent>().InPosition();
					}

					//om arm inte är på rätt plats - rotera tillbaka upp och avsluta rörelsen
					else
					{
						Invoke("goBackToBig", 2f);
					}

					// Cleared so that the next corner arrival sends the trail back toward the big
					// pivot.
					onthewayToSmall = false;
				}

				// Coming within 2.281 of the big pivot ends the return trip and restores circling
				// about Z.
				if (Vector3.Distance(this.transform.position,pivotbig.transform.position) < 2.281f)
				{
					moveTowardsCenter = false;
					rotate = true;
					pivot = pivotbig;
					axisToRotate = Vector3.forward;

					// Clearing active lets TrailerParent accept the next button press.
					active = false;
					onthewayToSmall = true;
				}
			}

			//Move towards assigned vase
			if (moveToVase)
			{
				transform.position = Vector3.MoveTowards(this.transform.position, vasClosest.transform.position, speed * Time.deltaTime/80);
				if (transform.position == vasClosest.transform.position)
				{
					moveToVase = false;
					moveToCenterSmall = true;
					parent.GetComponent<TrailerParent>().startBeam();
				}
			}

			//Move from vase towards centr of smallPivot point
			if (moveToCenterSmall)
			{
				transform.position = Vector3.MoveTowards(this.transform.position, pivotsmall.transform.position, speed * Time.deltaTime/80);
				if (transform.position == pivotsmall.transform.position)
				{
					Destroy(this.gameObject);
				}
			}
		}
	}

	public void calculateTheClosest()
	{
		int id = checkClosest();

		vasClosest = vasar[id];
		goToVase();
	}

	/// <summary>
	/// Returns the index of the first vase with the smallest distance, so ties go to the lower
	/// index. For example, distances 3, 1.5, 1.5 and 4 give 1. vasar has to hold four vases to
	/// match howClose.
	/// </summary>
	public int checkClosest()
	{
		float[] howClose = new float[4];
		int counter = 0;

		foreach (GameObject spot in vasar)
		{
			howClose[counter] = Vector3.Distance(this.transform.position, spot.transform.position);
			counter += 1;
		}

		float minValue = Mathf.Min(howClose);

		int id = 0;

		foreach (float j in howClose)
		{
			if (j == minValue)
			{
				break;
			}

			id += 1;
		}

		return id;
	}

	public void goBackToBig()
	{
		moveToCorner = true;
	}

	/// <summary>
	/// Clears rotation and center movement so that only the vase branch runs in Update.
	/// </summary>
	public void goToVase()
	{
		moveToVase = true;
		moveTowardsCenter = false;
		rotate = false;
	}

	/// <summary>
	/// Ignored while active, so a trail already in motion is not restarted.
	/// </summary>
	public void moveToCornerMethod()
	{
		if (!active)
		{
			moveToCorner = true;
			active = true;
		}
	}
}

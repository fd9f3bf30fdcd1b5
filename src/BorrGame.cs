/*
 * Moves a lid piece (topplock) between its start height and two lowered targets in answer to
 * button presses. pressedAButton picks the target and speed, and Update steps the lid toward it.
 * Lowering onto the ball while ballInPlace is set finishes the puzzle: it swaps leadBall for
 * leadBallHoleUp and saves the done flag under myPuzzleID. Start rebuilds this state from
 * PlayerPrefs: whether the puzzle is done, whether the ball is in place (puzzle 601), and whether
 * the machine is active (puzzle 1502). activateTheGame and ballInplaceMethod set those last two at
 * run time.
 */
using UnityEngine;

public class BorrGame : MonoBehaviour {

	public GameObject topplock;
	public GameObject topplockbottomposition;

	public GameObject topplockbottompositionWithBall;

	public GameObject arrow;

	Vector3 topplockStartposition;
	Vector3 goalTopp;

	public GameObject leadBall;

	public GameObject leadBallHoleUp;

	bool activated;
	bool ballInPlace;

	bool moveTop;

	public float toppSpeedDown;
	public float topspeedUp;
	public float topspeed;

	bool gameOver;

	bool ballRotated;

	public int myPuzzleID;
	// Use this for initialization
	void Start () 
	{
		topplockStartposition = topplock.transform.position;
		leadBallHoleUp.SetActive(false);

		// A "Reset" value of 1 clears this puzzle's done flag before it is read below.
		if(PlayerPrefs.GetInt("Reset") == 1)
		{
		
			PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
		}

		if(PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
		{
			if(PlayerPrefs.GetInt("Collected_ID_25") == 0)
			{
				leadBallHoleUp.SetActive(true);
				leadBall.GetComponent<MeshRenderer>().enabled = false;

			}
			leadBall.GetComponent<MeshRenderer>().enabled = false;
			gameOver = true;
			topplock.transform.position = topplockStartposition;
		}
		else
		{
			leadBall.GetComponent<MeshRenderer>().enabled = true;
			if(PlayerPrefs.GetInt("ThisGameIsDone_ID_601") == 1)
			{
				ballInPlace = true;
			}
		}

		if(PlayerPrefs.GetInt("ThisGameIsDone_ID_1502") == 1)
		{
			activated = true;
		}

		// Until activated, the lid starts lowered and the ball's collider is off, so it can't be
		// clicked.
		if(!activated)
		{
			topplock.transform.position = topplockbottomposition.transform.position;
			leadBall.GetComponent<Collider>().enabled = false;
		}

	}

	public void activateTheGame()
	{
		activated = true;
	}

	public void ballInplaceMethod()
	{
		ballInPlace = true;
	}

	// Update is called once per frame
	void Update () 
	{
		if(moveTop)
		{
			// topspeed is a distance per frame, since it is not multiplied by Time.deltaTime.
			// MoveTowards returns the target exactly once within one step, which lets the equality
			// check below succeed.
			topplock.transform.position = Vector3.MoveTowards(topplock.transform.position, goalTopp, topspeed);
			if(topplock.transform.position == goalTopp)
			{
				moveTop = false;

				if(goalTopp == topplockbottompositionWithBall.transform.position && ballInPlace)
				{
					leadBall.SetActive(false);
					leadBallHoleUp.SetActive(true);
					leadBallHoleUp.GetComponent<Collider>().enabled = false;
					ballRotated = true;
					PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
				}

				// The sound plays only when the lid arrives below world height 3.
				if(topplock.transform.position.y <3)
				{
					topplock.GetComponent<PlayThisSound>().playThisSound();

				}
			}
		}
	}

	public void pressedAButton(int id_)
	{
		// Input is ignored while the lid moves, before activation, or after the puzzle is done. Id
		// 1 lowers the lid (only until the ball has rotated) and id 0 raises it. Any other id
		// still sets moveTop and reuses the previous goalTopp.
		if(activated && !moveTop && !gameOver )
		{
			if(id_ == 1 && !ballRotated)
			{
				if(ballInPlace)
				{
					goalTopp = topplockbottompositionWithBall.transform.position;
				}
				else
				{
					goalTopp = topplockbottomposition.transform.position;
				}
				topspeed = toppSpeedDown;
			}
			else if(id_ == 0)
			{
				goalTopp = topplockStartposition;
				topspeed = topspeedUp;
				if(ballInPlace)
				{
					// Raising the lid with the ball in place re-enables leadBallHoleUp's collider,
					// which was turned off when the lid reached the ball.
					leadBallHoleUp.GetComponent<Collider>().enabled = true;
				}
			}

			moveTop = true;
		}
	}
}

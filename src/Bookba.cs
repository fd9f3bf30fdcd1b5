/*
 * Swings frontPage open by 160 degrees about Y, at speed degrees per second, after openTheBook. If
 * puzzle 1701 is saved as done, Start shows the cover already open, with earPiece visible only
 * while item 39 is uncollected.
 */
using UnityEngine;

public class Bookba : MonoBehaviour {

	public GameObject frontPage;
	float cum;
	float speed;

	public GameObject earPiece;

	public bool openBook;

	// Use this for initialization
	void Start () 
	{
		speed = 10f;
		earPiece.SetActive(false);
		if(PlayerPrefs.GetInt("ThisGameIsDone_ID_1701") == 1)
		{
			frontPage.transform.Rotate(new Vector3(0,160,0));

			if(PlayerPrefs.GetInt("Collected_ID_39") == 0)
			{
				earPiece.SetActive(true);
			}
		}
	}

	public void openTheBook()
	{
		openBook = true;
		earPiece.SetActive(true);
	}

	// Update is called once per frame
	void Update () 
	{
		if(openBook)
		{
			frontPage.transform.Rotate(new Vector3(0,1,0) * speed * Time.deltaTime);

			cum += speed * Time.deltaTime;
			// At speed 10, opening takes about 16 seconds; the last frame's overshoot is left as
			// is.
			if(cum > 160)
			{
				openBook = false;
			}
		}
	}
}

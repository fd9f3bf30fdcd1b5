/*
 * Starts the sprite's material at alpha 0, raises it each frame, and after alpha passes 1 holds
 * for timeToFade seconds before lowering it 0.01 per frame.
 */
using UnityEngine;

public class fadeMeOutHarley : MonoBehaviour {
	
	SpriteRenderer mySprite;
	
	public float timeToFade;

	public float myalpha;

	float timer;

	bool fadeIn;

	// Use this for initialization
	void Start () 
	{
		mySprite = GetComponent<SpriteRenderer>();
		fadeIn = true;
		mySprite.material.color = new Color(mySprite.material.color.r,mySprite.material.color.g,mySprite.material.color.b,0);
	}
	
	// Update is called once per frame
	void Update () {

		if (fadeIn)
		{
			myalpha = mySprite.material.color.a;
			myalpha += 0.02f;
			mySprite.material.color = new Color(mySprite.material.color.r,mySprite.material.color.g,mySprite.material.color.b, myalpha);

			if (myalpha > 1)
			{
				timer = Time.time + timeToFade;
				fadeIn = false;
			}
		}

		// timer starts at 0, so this branch also runs during the fade-in and the net rise there is
		// 0.01 per frame. Once alpha drops below 0, timer becomes infinity and the fading stops.
		if (Time.time > timer)
		{
			myalpha = mySprite.material.color.a;
			myalpha -= 0.01f;
			mySprite.material.color = new Color(mySprite.material.color.r,mySprite.material.color.g,mySprite.material.color.b, myalpha);

			if (myalpha < 0)
			{
				timer = Mathf.Infinity;
			}
		}
	
	}
}

/*
 * Plays a list of ambient clips one after another through one AudioSource that survives scene
 * loads. Each clip fades in and, near its end, fades out before the next one starts. Start saves
 * the inspector volume as the fade-in target and sets the source to zero. While activated and
 * playAmbient are both set, Update advances the elapsed time and runs the fade steps. startPlaying
 * moves whatToPlay on, wrapping to zero, so each call plays the next clip. deactivate stops
 * playback and stops Update's work until startPlaying runs again.
 */
using UnityEngine;

public class AmbientSoundsScript : MonoBehaviour {

	AudioSource mySource;
	float myFinalVolume;
	public AudioClip[] ambientSound;
	public int whatToPlay;
	bool playAmbient;

	bool raiseVolume;
	bool lowerVolume;

	public bool activated;

	float lengthOfSound;
	float howLongHasItPlayed;

	// Use this for initialization
	void Start () 
	{
		mySource = GetComponent<AudioSource>();
		// When the "Ambient" preference is 0, playback starts here only if "FirstStarted" is not
		// 1. Any other "Ambient" value starts it at once, and both paths fade in from zero.
		if( PlayerPrefs.GetInt("Ambient") == 0 )
		{
			myFinalVolume = mySource.volume;
			mySource.volume = 0;

		if( PlayerPrefs.GetInt("FirstStarted") != 1 )
		{

			mySource.volume = myFinalVolume;
			mySource.volume = 0;

			playAmbient =true;

			raiseVolume = true;

			startPlaying();
		}

		}
		else
		{
			myFinalVolume = mySource.volume;
			mySource.volume = 0;
			
			playAmbient =true;
			
			raiseVolume = true;
			
			startPlaying();
		}

		// This object survives scene loads, so a copy that finds another tagged one destroys
		// itself.
		if(GameObject.FindGameObjectsWithTag("Ambient").Length > 1)
		{
			Destroy(gameObject);
		}

	}

	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}

	public void startPlaying()
	{
		activated = true;	
		playAmbient = true;
		mySource.PlayOneShot(ambientSound[whatToPlay]);
		// lengthOfSound is read from the clip just played, before the index moves on. With three
		// clips, index 2 plays and whatToPlay wraps to 0.
		lengthOfSound = ambientSound[whatToPlay].length;
		howLongHasItPlayed =0;
		raiseVolume = true;
		whatToPlay ++;
		if(whatToPlay >= ambientSound.Length)
			whatToPlay = 0;
	}

	public void deactivate()
	{
		activated = false;
		if(mySource!= null)
		if(mySource.isPlaying)
			mySource.Stop();
	}
	// Update is called once per frame
	void Update () 
	{
		if(activated && playAmbient)
		{
			howLongHasItPlayed += Time.deltaTime;
			// percent is elapsed time over clip length. Past 0.95 the fade-out begins, and past
			// 1.2 the next clip starts even if the fade has not reached its floor.
			float percent = howLongHasItPlayed/lengthOfSound;
			if(percent > 0.95f)
			{
				lowerVolume = true;
				if(percent > 1.2f)
				{
					lowerVolume = false;
					startPlaying();
					raiseVolume = true;
				}
			}

			if(raiseVolume)
			{
				float tempF = mySource.volume;
				// A product of zero stays zero, so the fade is seeded at 0.001. Growing 1% per
				// frame, it reaches a target of 1.0 after about 695 frames.
				if(tempF == 0)
				tempF = 0.001f;
			
				mySource.volume = tempF * 1.01f;

				if(mySource.volume > myFinalVolume)
				{
					raiseVolume = false;
					mySource.volume = myFinalVolume;
				}
			}
			if(lowerVolume)
			{
				float tempF = mySource.volume;
				mySource.volume = tempF * 0.99f;
				// The volume shrinks 1% per frame, and the next clip starts once it drops below
				// 0.005.
				if(mySource.volume< 0.005f)
				{
					lowerVolume = false;
					howLongHasItPlayed = 0;
					startPlaying();
				}
			}
		}
	}
}

using UnityEngine;

public class PlayHarleyAnimation : MonoBehaviour
{
	public AnimationClip wavingHarley;
	public Animation harleyAnim;

	// Use this for initialization
	void Start ()
	{
		// The clip is assigned before Play so that Play starts the waving clip.
		harleyAnim.clip = wavingHarley;
		harleyAnim.Play ();
	}

	// Update is called once per frame
	void Update ()
	{
	
		}
}

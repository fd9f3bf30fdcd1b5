/*
 * Makes the slider draggable and the pyramid collectable only once puzzle 801 is solved, by
 * swapping their tags. Start reads the saved flag, and unlocked() switches them while the game
 * runs.
 */
using UnityEngine;

public class PyramidTableGameParent : MonoBehaviour {
    bool unlockedKey;

    public GameObject slider, pyramid;

	// Use this for initialization
	void Start () {
        // Otherwise both objects get inert tags, which keeps them from being dragged or collected.
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_801") == 1) {
            this.unlockedKey = true;
            this.slider.transform.tag = "Dragable";
            this.pyramid.transform.tag= "Collectable";
        } else {
            this.unlockedKey = false;
            this.slider.transform.tag = "ObjectDummy";
            this.pyramid.transform.tag = "Dummy";
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void unlocked() {
        this.unlockedKey = true;
        this.slider.transform.tag = "Dragable";
        this.pyramid.transform.tag = "Collectable";
    }
}

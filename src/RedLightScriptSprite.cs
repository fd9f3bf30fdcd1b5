/*
 * Each click toggles this mesh's visibility, reports the new state with myID to StarGamePuzzle on
 * the parent and plays the same sound either way.
 */
using UnityEngine;

public class RedLightScriptSprite : MonoBehaviour {
    MeshRenderer mymesh;
    public int myID;
    public GameObject parent;
    public GameObject soundSourceParent;
	// Use this for initialization
	void Start () {
        this.mymesh = GetComponent<MeshRenderer>();
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    public void ClickedOnMe() {
        // The reported state is the mesh's enabled value after the toggle, so two clicks report
        // true and then false.
        this.mymesh.enabled = !this.mymesh.enabled;
        if (this.mymesh.enabled == true) {
            this.parent.GetComponent<StarGamePuzzle>().starGamebuttons(this.myID, true);
            this.soundSourceParent.GetComponent<PlayThisSound>().playThisSound();
        }
        else {
            this.parent.GetComponent<StarGamePuzzle>().starGamebuttons(this.myID, false);
            this.soundSourceParent.GetComponent<PlayThisSound>().playThisSound();
        }
    }
}

using UnityEngine;

public class PyramidFolderParent : MonoBehaviour {
    public GameObject[] pieces;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Each piece needs a FoldPyramidPiece component, or the call fails for that piece.
    /// </summary>
    public void openThePyramid() {
        foreach (GameObject t in this.pieces) {
            t.GetComponent<FoldPyramidPiece>().openThePyramid();
        }
    }
}

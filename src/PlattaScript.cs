using UnityEngine;

public class PlattaScript : MonoBehaviour {
    /// <summary>
    /// checkIfCorrect compares these ids against the solved order of the discs.
    /// </summary>
    public int id;
  // Use this for initialization
  void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

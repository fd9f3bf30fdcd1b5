using UnityEngine;

public class RemoveIfGravity : MonoBehaviour {
  // Use this for initialization
  void Start () {
      // Checked only at Start. Once the gravity turner is saved as picked up, this object stays
      // hidden.
      if (PlayerPrefs.GetInt("PickedUpGravityTurner") == 1){
        this.gameObject.SetActive(false);
      }
  }
	
	// Update is called once per frame
	void Update () {
	
	}
}

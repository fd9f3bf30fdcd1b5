using UnityEngine;

public class SecondLevel_DoorGame_Lock : MonoBehaviour {
    public bool iAmOpen;

	// Use this for initialization
	void Start () {
        
	}

    public void openMe() {
        // Clearing the x component of the quaternion puts the lock into the open band that Update
        // checks. The result is not renormalised.
        transform.rotation = new Quaternion(0, transform.rotation.y, transform.rotation.z, transform.rotation.w);
    }

    // Update is called once per frame
    void Update () {
        // The lock counts as open while the quaternion's x stays within ±0.085, which is about
        // ±9.75 degrees around x.
        if(transform.rotation.x > -0.085f && transform.rotation.x < 0.085f) {
            this.iAmOpen = true;
        } else {
            this.iAmOpen = false;
        }
    }
}

/*
 * Drives either a flower petal or the flower core. A petal turns mainly about x, pauses, turns
 * back and then stops. Its phases are chosen by angleCounterblad, which grows by bladSpeed per
 * second even during the pause. The core spins about z, shows objectToGet as collectable and then
 * slows to a stop. The core instance disables this component in Start, so its Update branch runs
 * only after the component is enabled again.
 */
using UnityEngine;

public class RotateFlower : MonoBehaviour {

    public bool core;

    public float bladSpeed;

    public float coreSpeed;

    float angleCounterblad;

    float direction;
    bool stopRotating;
    bool stopeverything;
    public GameObject objectToGet;
    bool activatedObject;
	// Use this for initialization
	void Start () {
        this.direction = 1;
        // The saved state of puzzle 807 decides the core's item. If the puzzle is done and item 6
        // isn't collected, the item is shown and made collectable; if the puzzle isn't done, the
        // item is hidden.
        if (core) {
            if (PlayerPrefs.GetInt("ThisGameIsDone_ID_807") == 1) {
                if (PlayerPrefs.GetInt("Collected_ID_6") == 0) {
                    objectToGet.SetActive(true);
                    objectToGet.GetComponent<MeshRenderer>().enabled = true;
                    objectToGet.transform.tag = "Collectable";
                }
            } else {
                objectToGet.GetComponent<MeshRenderer>().enabled = false;
            }
            
            this.GetComponent<RotateFlower>().enabled = false;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (!this.stopeverything) {
            if (this.core == false) {
                if (this.stopRotating == false) {
                    transform.Rotate(new Vector3(1, 0, 0) * Time.deltaTime * bladSpeed * direction);
                    transform.Rotate(new Vector3(0, 1, 0) * Time.deltaTime * bladSpeed * direction * 0.2f);
                }
                angleCounterblad += Time.deltaTime * bladSpeed;
                // Thresholds are 87, 127 and 214 degrees: pause between 87 and 127, reverse
                // between 127 and 214, then stop for good. With bladSpeed 30, the pause runs from
                // 2.9 s to 4.2 s and the reverse until 7.1 s.
                if (90 - 3 < angleCounterblad && angleCounterblad <= 90 - 3 + 40) {
                    this.stopRotating = true;
                } else if (90 - 3 + 40 < angleCounterblad && angleCounterblad <= 90 - 3 + 40 + 87) {
                    this.direction = -1;
                    this.stopRotating = false;
                } else if (90 - 3 + 40 + 87 < angleCounterblad) {
                    this.stopRotating = true;
                    this.stopeverything = true;
                }
            } else {
                transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * this.coreSpeed);
                angleCounterblad += Time.deltaTime * bladSpeed;
                // Past 214, coreSpeed drops 10 per second, so a coreSpeed of 50 takes 5 more
                // seconds to go negative and stop.
                if (90 - 3 + 40 + 87 < angleCounterblad) {
                    this.coreSpeed -= Time.deltaTime * 10.0f;

                    if (this.coreSpeed < 0.0f) {
                        this.stopeverything = true;
                    }
                }
                // The item is revealed once, when the counter passes 87; activatedObject keeps it
                // from being set again.
                if (90 - 3 < angleCounterblad && this.activatedObject == false) {
                    this.objectToGet.GetComponent<MeshRenderer>().enabled = true;
                    this.objectToGet.transform.tag = "Collectable";
                    this.activatedObject = true;
                }
            }
        }
	}
}

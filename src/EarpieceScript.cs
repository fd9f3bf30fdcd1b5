/*
 * Spins the inner and outer rings in opposite directions about z at 200 degrees per second while
 * ringSpinning is true, which Start switches on.
 */
using UnityEngine;

public class EarpieceScript : MonoBehaviour {

    public bool ringSpinning;
    public GameObject innerC;
    public GameObject outerC;
    float speed;
	void Start ()
    {
        ringSpinning = true;
        speed = 200;
	}
	
	void Update ()
    {
		if(ringSpinning == true)
        {
            innerC.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * speed);
            outerC.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * -speed);
        }
	}
}

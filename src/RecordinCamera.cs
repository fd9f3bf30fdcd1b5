/*
 * Lets keyboard keys steer this camera. W and S tilt about x, A and D turn about y, and Q and E
 * roll about z, each by rSpeed degrees per frame held. Pressing Space starts a move toward
 * finalPosition.
 */
using UnityEngine;

public class RecordinCamera : MonoBehaviour {
    private bool startMoving;
    private bool startRotating;
    public Transform finalPosition;
    public Transform finalRotation;
    public float mSpeed;
    public float rSpeed;
  // Use this for initialization
  void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetKey(KeyCode.Space)){
            startMoving = true;
        }
        if (Input.GetKey(KeyCode.S)){
            transform.Rotate(new Vector3(1,0,0) * rSpeed); 
        }
        if (Input.GetKey(KeyCode.W)){
            transform.Rotate(new Vector3(-1,0,0) * rSpeed); 
        }
        if (Input.GetKey(KeyCode.Q)){
            transform.Rotate(new Vector3(0,0,1) * rSpeed); 
        }
        if(Input.GetKey(KeyCode.E)){
            transform.Rotate(new Vector3(0,0,-1) * rSpeed); 
        }
        if(Input.GetKey(KeyCode.A)){
            transform.Rotate(new Vector3(0,-1,0) * rSpeed); 
        }
        if(Input.GetKey(KeyCode.D)){
            transform.Rotate(new Vector3(0,1,0) * rSpeed); 
        }
        // startMoving is never cleared, so the move continues at mSpeed units per second after
        // Space is released, until finalPosition is reached.
        if (startMoving){
            transform.position = Vector3.MoveTowards(transform.position,finalPosition.position,mSpeed*Time.deltaTime);
        }
	}
}

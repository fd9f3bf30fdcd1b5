/*
 * Animates a pressable object: a click forwards the message to boss, then Update slides this
 * object at 0.3 units per second to the endObject position read in Start, back to its own start
 * position, and then stops.
 */
using UnityEngine;

public class BallLauncher : MonoBehaviour {
    private bool animateButton = false;
    private Vector3 startPosition;
    private Vector3 goalPosition;
    public GameObject boss;
    public GameObject endObject;

  // Use this for initialization
  void Start () {
        startPosition = transform.position;
        goalPosition = endObject.transform.position;

    }
    public void ClickedOnMe(){
        boss.SendMessage("ClickedOnMe");
        animateButton = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (animateButton)
        {
            transform.position = Vector3.MoveTowards(transform.position, goalPosition, 0.3f * Time.deltaTime);
            // Coming within 0.001 of the far end turns the object around. Coming back within 0.001
            // of the start ends the animation and re-reads endObject as the goal for the next
            // click.
            if (Vector3.Distance(transform.position, goalPosition) < 0.001f && goalPosition == endObject.transform.position)
            {
                goalPosition = startPosition;
            }
            else if(Vector3.Distance(transform.position, goalPosition) < 0.001f && goalPosition == startPosition)
            {
                goalPosition = endObject.transform.position;
                animateButton = false;
            }
        }
    }
}

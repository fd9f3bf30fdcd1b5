/*
 * Rocks rotatingShaft back and forth about z after startPump is called, reversing each time it has
 * turned 20 degrees. With increasingSpeed set, the speed starts at zero and grows each frame by a
 * 600th of the configured speed until it reaches that speed's magnitude.
 */
using UnityEngine;

public class PumpScript : MonoBehaviour {
    public GameObject rotatingShaft;
    private float cumCount = 0;
    public float rotatingShaftSpeed;
    private float direction;
    private bool moveShaft;
    public float speedATM;
    private float speedGoal;
    private float stepSize;
    public bool increasingSpeed;
    // Use this for initialization
    void Start () {
        direction = 1;
        speedATM = 0;
        speedGoal = Mathf.Abs(rotatingShaftSpeed);
        stepSize = rotatingShaftSpeed / 600;
        if (increasingSpeed){
            rotatingShaftSpeed = speedATM;        
        }
    }
    public void startPump(){
        moveShaft = true;
    }
    // Update is called once per frame
    void Update () {
        if (moveShaft){
            rotatingShaft.transform.Rotate(new Vector3(0,0,1) * Time.deltaTime * rotatingShaftSpeed * direction);
            cumCount += Time.deltaTime * Mathf.Abs(rotatingShaftSpeed); 
            if (cumCount > 20){
                // The overshoot past 20 degrees is turned back before reversing, so every swing
                // spans exactly 20. For example, a cumCount of 21.5 rotates back 1.5 degrees.
                rotatingShaft.transform.Rotate(new Vector3(0,0,-1) * (cumCount-20) * direction * Mathf.Sign(rotatingShaftSpeed));
                direction = direction * -1;
                cumCount = 0;            
            }
            if (increasingSpeed){
                // The ramp adds per frame rather than per second, so reaching full speed takes
                // about 600 frames whatever the frame rate.
                speedATM = speedATM + stepSize;
                rotatingShaftSpeed = speedATM;
                if (Mathf.Abs(rotatingShaftSpeed) > speedGoal){
                    rotatingShaftSpeed = speedGoal * Mathf.Sign(stepSize);
                    increasingSpeed = false;
                }
            }
        }
	}
}

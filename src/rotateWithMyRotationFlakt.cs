/*
 * Turns litetLock about its Z axis by how far this object's Z angle changed since the last frame,
 * until a finishing angle sets gameOver. In the default mode, turns in both directions drive
 * litetLock, and a Y angle past 340 finishes. With lastFuckingGame, only decreases in this
 * object's angle count, and a Z angle past 110 finishes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class rotateWithMyRotationFlakt : MonoBehaviour {
    public bool lastFuckingGame;
    public bool gameOver;
    public GameObject litetLock;
    private float flaktSpeed;
    private float startRotation;
    float angleStep;
    float oldAngle;
    float cumangle;
    
    // Use this for initialization
    void Start () {
        startRotation = transform.eulerAngles.z;
        oldAngle = startRotation;
    }
	
	// Update is called once per frame
	void Update () {
        if (!gameOver) {


            if(oldAngle != transform.eulerAngles.z)
            {
                // The step is positive when this object's angle decreases.
                angleStep = 1*(oldAngle - transform.eulerAngles.z);
                // A step over 300 degrees comes from the 0/360 wrap of eulerAngles, not from a
                // real turn: going from 1 to 359 gives -358, which is dropped.
                if (Mathf.Abs(angleStep) > 300)
                {
                    angleStep = 0;
                }
            } else
            {
                angleStep = 0;
            }

            oldAngle = transform.eulerAngles.z;

            if (!lastFuckingGame)
            {

          
                // The step is scaled by deltaTime and 10, so a 3 degree change in a 1/60 s frame
                // turns litetLock 0.5 degrees.
                litetLock.transform.Rotate(new Vector3(0, 0, 1) * angleStep * Time.deltaTime * 10);

                if (litetLock.transform.eulerAngles.y > 340)
                {
                    gameOver = true;
                }


                // While the Y angle is between 90 and 340, the same step is applied in reverse,
                // which cancels the turn just made.
                if (litetLock.transform.eulerAngles.y > 90)
                {
                    if (litetLock.transform.eulerAngles.y < 340)
                    {
                        litetLock.transform.Rotate(new Vector3(0, 0, 1) * -angleStep * Time.deltaTime * 10);
                    }
                }

            } else
            {
                // Only positive steps move litetLock here, at half the default rate.
                if(angleStep > 0 )
                {
                    litetLock.transform.Rotate(new Vector3(0, 0, 1) * angleStep * Time.deltaTime * 5);
                }

                if (litetLock.transform.eulerAngles.z > 110)
                {
                    gameOver = true;
                }
            }

        }
    }

    
}

/*
 * Turns this ring about its Z axis from horizontal touch drags once ClickedOnMe has armed it. When
 * the touch ends, it disarms and asks the parent's SnurraScript to check every ring's position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SnurraRings : MonoBehaviour {

    bool listen;
    bool firstTouch = true;
    float olddeltax;
    public GameObject parent;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (listen && Input.touchCount == 1)
        {
            float deltaX = Input.GetTouch(0).deltaPosition.x;
            float deltaY = Input.GetTouch(0).deltaPosition.y;
            // On the first moving frame after arming, the drag is damped to a twentieth, so a
            // large first delta does not jerk the ring: 40 px becomes 2.
            if(olddeltax == 0 && deltaX != 0 && firstTouch)
            {
                deltaX = deltaX / 20;
                deltaY = deltaY / 20;
                firstTouch = false;
            }
            olddeltax = Input.GetTouch(0).deltaPosition.x;
            // Scaling by screen height makes the same fraction of the screen turn the same angle:
            // 108 px on a 1080 px tall screen gives 5 degrees.
            deltaX = deltaX * 50 / Screen.height;


            transform.Rotate(new Vector3(0, 0, -deltaX));
            if(Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                listen = false;
                firstTouch = true;
                // The check runs only on release, so angles passed through during a drag are never
                // tested.
                parent.GetComponent<SnurraScript>().checkForPositionMethod();
            }
        }
    }

    public void ClickedOnMe()
    {
        listen = true;
    }
}

/*
 * Plays an intro on this UI element. It starts at 25 times its scale, shrinks by 0.1 per frame
 * while spinning by a step that drops 0.1 each frame, then snaps to unit scale and its original
 * rotation.
 */
using UnityEngine;

public class StartEndingSceneRot : MonoBehaviour {


    RectTransform myRect;
    Vector3 myScale;
    Quaternion myRot;
    bool start;
    float speed = 15;
	
	// Use this for initialization
	void Start () {
        myRect = GetComponent<RectTransform>();
        myScale = GetComponent<RectTransform>().localScale;
        start = true;
        myScale = myRect.localScale*5;
        myRect.localScale = myScale*5;
        myRot = myRect.rotation;
    }
	
	// Update is called once per frame
	void Update () {
        if (start)
        {
            // The step reaches zero after 150 frames and then goes negative. From a unit starting
            // scale the shrink takes about 239 frames, so the spin reverses before the end.
            speed = speed - 0.1f;
            myRect.Rotate(new Vector3(0, 0, 1) * speed);
            myRect.localScale = myRect.localScale - 0.1f * new Vector3(1, 1, 1);
            if(myRect.localScale.x < 1.1f)
            {
                myRect.localScale = new Vector3(1, 1, 1);
                start = false;
                myRect.transform.rotation = myRot;
            }
        }
    }
}

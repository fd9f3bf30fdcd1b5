/*
 * Turns this object with a one-finger drag after ClickedOnMe. Horizontal movement tilts it about x
 * and vertical movement turns it about y, with z forced to 90 degrees. Each axis turns only while
 * backPosition lies inside a window: x between -6.19 and -5.769, y between 1.152 and 1.512. A turn
 * that carries backPosition out of a window is undone.
 */
using UnityEngine;

public class RotateKannonByHand : MonoBehaviour {
    private bool listen;
    private bool firstTouch;
    private float xpos;
    private float ypos;
    private float olddeltax;
    private float olddeltay;
    public GameObject backPosition;
    // Use this for initialization
    void Start () {
        firstTouch = true;
    }
	
	// Update is called once per frame
	void Update () {
	    if (listen){
            if (Input.touchCount == 1){
                float xd = Input.GetTouch(0).deltaPosition.x;
                float yd = Input.GetTouch(0).deltaPosition.y;
                // The first nonzero horizontal delta of a drag is cut to a 20th on both axes, to
                // damp the jump when the finger lands.
                if (olddeltax == 0 && xd != 0 && firstTouch ){
                    xd = xd/20;
                    yd = yd/20;
                    firstTouch = false;
                }
                // A horizontal swipe the length of the screen height gives 50 degrees about x. A
                // vertical swipe the length of the screen width gives 90 degrees about y.
                float kob = 50*xd / Screen.height;
                float koby = 90*yd / Screen.width;
                olddeltax = Input.GetTouch(0).deltaPosition.x;
                olddeltay = Input.GetTouch(0).deltaPosition.y;
                xpos = backPosition.transform.position.x;
                ypos = backPosition.transform.position.y;
                // An axis whose window backPosition is already outside gets no turn this frame.
                if (ypos < 1.512f && ypos > 1.152f){
                }else{
                    koby = 0;
                }
                  
                if (xpos < -5.769f && xpos >  -6.19f){
                }else{
                    kob = 0;
                }
                this.transform.Rotate(new Vector3(-kob,koby,0));
                this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x,this.transform.eulerAngles.y,90);
                xpos = backPosition.transform.position.x;
                ypos = backPosition.transform.position.y;
                // If the turn carried backPosition out of a window, the whole turn on both axes is
                // reversed, once even if it left both windows.
                if (ypos < 1.512f && ypos > 1.152f){
                }else{
                    this.transform.Rotate(new Vector3(kob,-koby,0));
                    this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x,this.transform.eulerAngles.y,90);
                }
  
                // This second undo covers the case the first misses: backPosition left only the x
                // window while staying inside the y window.
                if ((xpos < -5.769f && xpos >  -6.19f) || !(ypos < 1.512f && ypos > 1.152f)){
                }else{
                    this.transform.Rotate(new Vector3(kob,-koby,0));
                    this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x,this.transform.eulerAngles.y,90);
                }
              
                if (Input.GetTouch(0).phase == TouchPhase.Ended){
                    listen = false;
                    firstTouch = true;
                }
            }
        }
	}
    public void ClickedOnMe(){
        listen = true;
    }
}

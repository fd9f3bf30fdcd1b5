/*
 * Turns this piece 90 degrees about Y on each click and tells the parent's PendlingControlParent
 * whether its status counter is now zero. Straight pieces cycle -1, 0, and other pieces cycle -3
 * to 0. A straight piece therefore reads zero every second turn, and any other piece every fourth.
 */
using UnityEngine;

public class rotateMyOnPressPillar : MonoBehaviour {

    public int lineID;
    public int status;
    public int pipeID;
    public int temp;
    public bool straight;

    private bool rotateMe;
    private float cumAngle;
    private bool okToClick;
    public GameObject parent;

    // Use this for initialization
    void Start()
    {
        okToClick = true;
        temp = 0;
        // A start status of 0 reports as aligned. Any positive status is folded into the negative
        // range the same way a turn would fold it.
        if(status == 0)
        {
            temp = 1;
        }
        if (status > 0)
        {
            if (straight)
            {
                status = -1;
            }
            else
            {
                status = -3;
            }

        }
        // The initial state is reported a tenth of a second after Start rather than immediately.
        Invoke("updateSoon", 0.1f);
    }

    public void updateSoon()
    {
        parent.GetComponent<PendlingControlParent>().gotRotated(lineID, pipeID, temp);
    }

    // Update is called once per frame
    void Update()
    {

        if (rotateMe)
        {

            transform.Rotate(new Vector3(0, 1, 0) * Time.deltaTime * 350);
            cumAngle += Time.deltaTime*350;
            if(cumAngle > 90)
            {
                // Turning back by the excess leaves exactly 90 degrees per click: a turn that
                // reaches 93 degrees gets -3.
                transform.Rotate(new Vector3(0, 1, 0) * (90-cumAngle));
                okToClick = true;
                rotateMe = false;
                status++;
                
                int zeroCheck = 0;

                if (status == 0)
                {
                    zeroCheck = 1;
                }

                // Past zero the counter wraps to the start of its cycle, so status stays between
                // -3 and 0.
                if(status > 0)
                {
                    if (straight)
                    {
                        status = -1;
                    }
                    else
                    {
                        status = -3;
                    }
                    
                }

                parent.GetComponent<PendlingControlParent>().gotRotated(lineID, pipeID, zeroCheck);


            }
        }

    }

    public void ClickedOnMe()
    {
        // Clicks during a turn are ignored until that turn completes.
        if (okToClick)
        {
            rotateMe = true;
            cumAngle = 0;
            okToClick = false;
        }
    }
}

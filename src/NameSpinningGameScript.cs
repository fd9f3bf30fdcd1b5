/*
 * Handles one letter wheel. A press turns it 30° about z at 150°/s, then the index advances
 * through the 12-letter string, wrapping from 12 to 0, and the new index is reported to the
 * parent. Presses are ignored while a turn runs and after stopMe, though a turn already running
 * still finishes.
 */
using UnityEngine;

public class NameSpinningGameScript : MonoBehaviour
{
    string letters = "OPLYNAETXSIH";
    float time;
    float cum;
    bool turnWheel;
    bool okToPress;
    public int startindex;
    public int currentIndex;
    public string currentString;
    public int id;
    public GameObject parent;
    bool stopThis;
    // Start is called before the first frame update
    void Start()
    {
        time = Time.time;
        currentIndex = startindex;
        currentString = letters.Substring(currentIndex, 1);
        parent.GetComponent<NameSpinninParent>().whatLetter(id, currentIndex);
        okToPress = true;
    }
    public void stopMe()
    {
        stopThis = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (turnWheel)
        {
            
                transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * 150f);
                cum += Time.deltaTime * 150f;

                if (cum > 30f)
                {
                    // Turns back by the overshoot, so each turn totals exactly 30°: cum 30.5 gives
                    // −0.5°. Twelve turns make a full 360° circle.
                    transform.Rotate(new Vector3(0, 0, 1) * (30-cum));
                    turnWheel = false;
                    cum = 0;
                    time = Time.time;
                    currentIndex++;
                    if (currentIndex == 12)
                    {
                        currentIndex = 0;
                    }
                    currentString = letters.Substring(currentIndex,1);
                    okToPress = true;
                    parent.GetComponent<NameSpinninParent>().whatLetter(id, currentIndex);
                }
            
        }
    }

    public void pressedAButton()
    {
        if (!stopThis)
        {
            if (okToPress)
            {
            okToPress = false;
            turnWheel = true;

            }
        }
    }
}

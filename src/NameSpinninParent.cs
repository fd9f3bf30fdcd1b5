/*
 * Checks a seven-wheel letter puzzle. Each NameSpinningGameScript wheel reports its letter index
 * through whatLetter, which sets that wheel's slot in correctSeq to 1 on a match and 0 otherwise,
 * then calls checkIfCorrect. When every slot is 1, the pyramid opens, its collider is disabled,
 * all wheels stop and the done key is saved. Start does the same unlock when the key is already
 * set, after clearing the key if the Reset pref is 1.
 */
using UnityEngine;

public class NameSpinninParent : MonoBehaviour
{
    public GameObject pyramid;
    public GameObject cam;
    /// <summary>
    /// Slot 0 belongs to no wheel and is set to 1 in Start, so the sum can reach 8 only when slots
    /// 1–7 all match.
    /// </summary>
    int[] correctSeq = new int[8];
    public GameObject w1;
    public GameObject w2;
    public GameObject w3;
    public GameObject w4;
    public GameObject w5;
    public GameObject w6;
    public GameObject w7;
    public int myPuzzleID;
    int numberOfClicks;
    // Start is called before the first frame update
    void Start()
    {
        correctSeq[0] = 1;
        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);
        }
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            pyramid.GetComponent<PyramidFolderParent>().openThePyramid();
            pyramid.GetComponent<Collider>().enabled = false;
            w1.GetComponent<NameSpinningGameScript>().stopMe();
            w2.GetComponent<NameSpinningGameScript>().stopMe();
            w3.GetComponent<NameSpinningGameScript>().stopMe();
            w4.GetComponent<NameSpinningGameScript>().stopMe();
            w5.GetComponent<NameSpinningGameScript>().stopMe();
            w6.GetComponent<NameSpinningGameScript>().stopMe();
            w7.GetComponent<NameSpinningGameScript>().stopMe();
        }
        // The camera is looked up by tag 0.1 s after Start. whatLetter uses it for the hint.
        Invoke("findCam", 0.1f);
    }

    public void findCam()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void checkIfCorrect()
    {
        int cum = 0;
        foreach (int i in correctSeq)
        {
            cum += i;
        }
        // Each slot holds only 0 or 1, so a sum of 8 means all eight slots are 1.
        if(cum == 8)
        {
            Debug.Log("Correct");
            pyramid.GetComponent<PyramidFolderParent>().openThePyramid();
            pyramid.GetComponent<Collider>().enabled = false;
            w1.GetComponent<NameSpinningGameScript>().stopMe();
            w2.GetComponent<NameSpinningGameScript>().stopMe();
            w3.GetComponent<NameSpinningGameScript>().stopMe();
            w4.GetComponent<NameSpinningGameScript>().stopMe();
            w5.GetComponent<NameSpinningGameScript>().stopMe();
            w6.GetComponent<NameSpinningGameScript>().stopMe();
            w7.GetComponent<NameSpinningGameScript>().stopMe();
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);

        }
        else
        {

        }
    }

    public void whatLetter(int id_, int currentIndex)
    {
        // Every report counts, including each wheel's call from its own Start. Seven reporting
        // wheels therefore reach 19 after twelve turns, and from then on each report repeats the
        // hint until note 11 is picked up.
        numberOfClicks++;
        if (numberOfClicks > 18 && PlayerPrefs.GetInt("NoteGotPicked_11") == 0)
        {
            cam.GetComponent<MonologScript>().incomingText(1, 10);

        }
        // Each wheel id is compared with its own fixed index into the wheel's letter string. An id
        // outside 1–7 changes no slot but still counts and runs the check.
        if (id_ == 1)
        {
            if (currentIndex == 9)
            {
                correctSeq[id_] = 1;
            }
            else
            {
                correctSeq[id_] = 0;
            }

        }else if (id_ == 2)
        {
            if (currentIndex == 10)
            {
                correctSeq[id_] = 1;
            }
            else
            {
                correctSeq[id_] = 0;
            }

        }else if (id_ == 3)
        {
            if (currentIndex == 11)
            {
                correctSeq[id_] = 1;
            }
            else
            {
                correctSeq[id_] = 0;
            }

        }else if (id_ == 4)
        {
            if (currentIndex == 1)
            {
                correctSeq[id_] = 1;
            }
            else
            {
                correctSeq[id_] = 0;
            }

        }else if (id_ == 5)
        {
            if (currentIndex == 0)
            {
                correctSeq[id_] = 1;
            }
            else
            {
                correctSeq[id_] = 0;
            }

        }else if (id_ == 6)
        {
            if (currentIndex == 1)
            {
                correctSeq[id_] = 1;
            }
            else
            {
                correctSeq[id_] = 0;
            }

        }else if (id_ == 7)
        {
            if (currentIndex == 5)
            {
                correctSeq[id_] = 1;
            }
            else
            {
                correctSeq[id_] = 0;
            }

        }
        checkIfCorrect();

    }

}

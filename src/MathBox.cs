/*
 * Checks a 3x3 number puzzle whose cells are stored in row-major order. Each click on a cell sends
 * a new value from 1 to 9 here. Once every row and column sum matches, the puzzle starts the
 * SnurraScript game, turns the camera and saves its solved flag under its puzzle ID.
 */
using UnityEngine;

public class MathBox : MonoBehaviour
{
    public Sprite[] numbersSprite;
    public GameObject[] numbers;
    public GameObject snurra;

    public int[] numers_Int;

    private bool gameOver;

    public GameObject rotateToThis;

    public int myPuzzleID;

    public AudioSource mySource;
    public AudioClip mySound;

    // Use this for initialization
    void Start()
    {
        // A Reset value of 1 clears the solved flag before it is read.
        if (PlayerPrefs.GetInt("Reset") == 1) PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 0);

        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString()) == 1)
        {
            gameOver = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void checkNumbers()
    {
        // Rows 0-2, 3-5 and 6-8 must sum to 13, 8 and 24; columns 0,3,6, 1,4,7 and 2,5,8 must sum
        // to 12, 13 and 20.
        if (numers_Int[0] + numers_Int[1] + numers_Int[2] == 13
            && numers_Int[3] + numers_Int[4] + numers_Int[5] == 8
            && numers_Int[6] + numers_Int[7] + numers_Int[8] == 24
            && numers_Int[0] + numers_Int[3] + numers_Int[6] == 12
            && numers_Int[1] + numers_Int[4] + numers_Int[7] == 13
            && numers_Int[2] + numers_Int[5] + numers_Int[8] == 20)
        {
            Debug.Log("done");
            snurra.GetComponent<SnurraScript>().startGame();
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().rotateCameraToThis(rotateToThis.transform.eulerAngles);
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().resetClamp();
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID.ToString(), 1);
            gameOver = true;
        }
    }

    public void gotClicked(int myNumber_, int myPos_)
    {
        if (!gameOver)
        {
            // myNumber_ runs from 1 to 9, so the sprite index runs from 0 to 8.
            numbers[myPos_].GetComponent<MathNumber>().myChild.GetComponent<SpriteRenderer>().sprite = numbersSprite[myNumber_-1];
            numers_Int[myPos_] = myNumber_;
            checkNumbers();
            GetComponent<PlayThisSound>().playThisSound();
        }
    }
}

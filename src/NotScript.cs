/*
 * Runs a puzzle in which four notes each step up and down between four positions, and a trailer
 * object travels past them to test how they are arranged. Button ids 1–4 start a note sliding 0.4
 * units to its next position. Any other id spawns a fresh trailer, lays out its nine waypoints,
 * checks the four positions against theCorrectSequence and starts the trailer moving. Update
 * animates the note or the trailer, plays each note's clip as the trailer reaches it, and fires
 * the six symbols' beams at the end if the sequence matched. Solving stores a done flag that Start
 * reads on reload.
 */
using UnityEngine;

public class NotScript : MonoBehaviour
{
    /// <summary>
    /// not1–not4 are the movable notes, and each carries a NotPositionScript holding its position
    /// index myPos and its direction flag up. pussel marks the end of the trailer's route, and
    /// trailerObject is the template cloned for each run.
    /// </summary>
    public GameObject not1, not2, not3, not4, pussel, trailerObject;
    /// <summary>
    /// The live clone of trailerObject. Each accepted button press destroys the previous one first.
    /// </summary>
    GameObject trailer;
    /// <summary>
    /// movetrailer and count drive the trailer run in Update. count indexes goalArray and reaches 9
    /// after the last waypoint.
    /// </summary>
    bool movetrailer;
    int count;

    public float speed;
    /// <summary>
    /// Nine waypoints. Indices 0–7 are a point 0.21 units before and after each note along z and
    /// are refreshed at every launch. Index 8 sits near pussel and is set once in Start.
    /// </summary>
    private Vector3[] goalArray = new Vector3[9];
    /// <summary>
    /// st1–st6 get gameDone on a solved reload and startBeam after a correct run.
    /// </summary>
    public GameObject st1, st2, st3, st4, st5, st6;

    public GameObject notToMove;
    /// <summary>
    /// While this is true, Update slides notToMove toward notGoal and pressedAButton ignores every
    /// button.
    /// </summary>
    bool moveNot;
    /// <summary>
    /// Set by checkTheSequence before the trailer starts, so the run that follows already knows
    /// whether to fire the beams.
    /// </summary>
    bool correctSequence;
    Vector3 notGoal;

    Vector3 startPositionForTrailer;
    /// <summary>
    /// Target myPos values for not1–not4 in order. checkTheSequence reads only the first four
    /// entries.
    /// </summary>
    public int[] theCorrectSequence;
    bool gameOver = false;
    public int myPuzzleID;
    /// <summary>
    /// Counts trailer launches, not note moves.
    /// </summary>
    int numberOfClicks;
    GameObject cam;

    private void Start()
    {
        // Fixed once here, so moving pussel later does not change the final waypoint.
        goalArray[8] = pussel.transform.position - new Vector3(0, 0, 0.08f);
        startPositionForTrailer = trailerObject.transform.position;

        // A global Reset flag of 1 clears this puzzle's stored done flag before it is read below.
        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 0);
        }
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID) == 1)
        {
            gameOver = true;
            st1.GetComponent<TrailerSymbolsScript>().gameDone();
            st2.GetComponent<TrailerSymbolsScript>().gameDone();
            st3.GetComponent<TrailerSymbolsScript>().gameDone();
            st4.GetComponent<TrailerSymbolsScript>().gameDone();
            st5.GetComponent<TrailerSymbolsScript>().gameDone();
            st6.GetComponent<TrailerSymbolsScript>().gameDone();
        }
        // cam stays null until findCam runs 0.1 s after Start. The monolog call in pressedAButton
        // depends on it.
        Invoke("findCam", 0.1f);
    }

    public void findCam()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    /// <summary>
    /// Restarts the waypoint walk at index 0, and Update then carries the trailer to the end.
    /// </summary>
    public void moveTrailerMethod()
    {
        movetrailer = true;
        count = 0;
    }


    /// <summary>
    /// Single entry point for all buttons: ids 1–4 step the matching note, and any other id
    /// launches the trailer. Presses are dropped while a note or the trailer is moving, or once the
    /// puzzle is solved.
    /// </summary>
    public void pressedAButton(int id_)
    {
        if (!movetrailer && !moveNot && !gameOver)
        {
            // Removes the previous run's trailer on every accepted press, so a note move also
            // clears it.
            Destroy(trailer);

            if (id_ == 1)
            {
                // Position 1 is the highest, and each step is 0.4 units in y. Presses bounce the
                // note between the ends: starting from myPos 1 with up false, they give 2, 3, 4
                // (up becomes true on the step to 4), then 3 and 2 with up still true, then 1,
                // where up is cleared, and the cycle repeats.
                notToMove = not1;
                int pos = notToMove.GetComponent<NotPositionScript>().myPos;
                bool isUp = notToMove.GetComponent<NotPositionScript>().up;

                if (pos == 1)
                {
                    notGoal = notToMove.transform.position - new Vector3(0, 0.4f, 0);
                    notToMove.GetComponent<NotPositionScript>().myPos += 1;
                }
                else if (pos == 2)
                {
                    if (isUp)
                    {
                        notGoal = notToMove.transform.position + new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos -= 1;
                        // Clearing up here makes positions 2 and 3 head downward again on the next
                        // pass.
                        notToMove.GetComponent<NotPositionScript>().up = false;
                    }
                    else
                    {
                        notGoal = notToMove.transform.position - new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos += 1;
                    }
                }
                else if (pos == 3)
                {
                    if (isUp)
                    {
                        notGoal = notToMove.transform.position + new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos -= 1;
                    }
                    else
                    {
                        notGoal = notToMove.transform.position - new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos += 1;
                        // The step down to 4 is where the direction flips. From 4, and from 3 and
                        // 2 afterward, the note heads back up.
                        notToMove.GetComponent<NotPositionScript>().up = true;
                    }
                }
                else if (pos == 4)
                {
                    notGoal = notToMove.transform.position + new Vector3(0, 0.4f, 0);
                    notToMove.GetComponent<NotPositionScript>().myPos -= 1;
                }
                // myPos already holds the new position here, so a trailer check sees it even
                // before Update finishes the slide.
                moveNot = true;

            } else if (id_ == 2)
            {
                // Same stepping rule as for not1, applied to not2.
                notToMove = not2;
                int pos = notToMove.GetComponent<NotPositionScript>().myPos;
                bool isUp = notToMove.GetComponent<NotPositionScript>().up;

                if (pos == 1)
                {
                    notGoal = notToMove.transform.position - new Vector3(0, 0.4f, 0);
                    notToMove.GetComponent<NotPositionScript>().myPos += 1;
                }
                else if (pos == 2)
                {
                    if (isUp)
                    {
                        notGoal = notToMove.transform.position + new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos -= 1;
                        notToMove.GetComponent<NotPositionScript>().up = false;
                    }
                    else
                    {
                        notGoal = notToMove.transform.position - new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos += 1;
                    }
                }
                else if (pos == 3)
                {
                    if (isUp)
                    {
                        notGoal = notToMove.transform.position + new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos -= 1;
                    }
                    else
                    {
                        notGoal = notToMove.transform.position - new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos += 1;
                        notToMove.GetComponent<NotPositionScript>().up = true;
                    }
                }
                else if (pos == 4)
                {
                    notGoal = notToMove.transform.position + new Vector3(0, 0.4f, 0);
                    notToMove.GetComponent<NotPositionScript>().myPos -= 1;
                }
                moveNot = true;
            } else if (id_ == 3)
            {
                // Same stepping rule as for not1, applied to not3.
                notToMove = not3;
                int pos = notToMove.GetComponent<NotPositionScript>().myPos;
                bool isUp = notToMove.GetComponent<NotPositionScript>().up;

                if (pos == 1)
                {
                    notGoal = notToMove.transform.position - new Vector3(0, 0.4f, 0);
                    notToMove.GetComponent<NotPositionScript>().myPos += 1;
                }
                else if (pos == 2)
                {
                    if (isUp)
                    {
                        notGoal = notToMove.transform.position + new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos -= 1;
                        notToMove.GetComponent<NotPositionScript>().up = false;
                    }
                    else
                    {
                        notGoal = notToMove.transform.position - new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos += 1;
                    }
                }
                else if (pos == 3)
                {
                    if (isUp)
                    {
                        notGoal = notToMove.transform.position + new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos -= 1;
                    }
                    else
                    {
                        notGoal = notToMove.transform.position - new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos += 1;
                        notToMove.GetComponent<NotPositionScript>().up = true;
                    }
                }
                else if (pos == 4)
                {
                    notGoal = notToMove.transform.position + new Vector3(0, 0.4f, 0);
                    notToMove.GetComponent<NotPositionScript>().myPos -= 1;
                }
                moveNot = true;
            } else if (id_ == 4)
            {
                // Same stepping rule as for not1, applied to not4.
                notToMove = not4;
                int pos = notToMove.GetComponent<NotPositionScript>().myPos;
                bool isUp = notToMove.GetComponent<NotPositionScript>().up;

                if (pos == 1)
                {
                    notGoal = notToMove.transform.position - new Vector3(0, 0.4f, 0);
                    notToMove.GetComponent<NotPositionScript>().myPos += 1;
                }
                else if (pos == 2)
                {
                    if (isUp)
                    {
                        notGoal = notToMove.transform.position + new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos -= 1;
                        notToMove.GetComponent<NotPositionScript>().up = false;
                    }
                    else
                    {
                        notGoal = notToMove.transform.position - new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos += 1;
                    }
                }
                else if (pos == 3)
                {
                    if (isUp)
                    {
                        notGoal = notToMove.transform.position + new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos -= 1;
                    }
                    else
                    {
                        notGoal = notToMove.transform.position - new Vector3(0, 0.4f, 0);
                        notToMove.GetComponent<NotPositionScript>().myPos += 1;
                        notToMove.GetComponent<NotPositionScript>().up = true;
                    }
                }
                else if (pos == 4)
                {
                    notGoal = notToMove.transform.position + new Vector3(0, 0.4f, 0);
                    notToMove.GetComponent<NotPositionScript>().myPos -= 1;
                }
                moveNot = true;
            } else
            {
                Destroy(trailer);
                // Every run starts from the position trailerObject had when Start ran.
                trailer = Instantiate(trailerObject, startPositionForTrailer, Quaternion.identity);
                trailer.GetComponent<PlayThisSound>().playThisSound();
                // Rebuilt from the notes' current positions, so each note is entered 0.21 units
                // before it and left 0.21 units after it along z.
                goalArray[0] = not1.transform.position - new Vector3(0, 0, 0.21f);
                goalArray[1] = not1.transform.position + new Vector3(0, 0, 0.21f);
                goalArray[2] = not2.transform.position - new Vector3(0, 0, 0.21f);
                goalArray[3] = not2.transform.position + new Vector3(0, 0, 0.21f);
                goalArray[4] = not3.transform.position - new Vector3(0, 0, 0.21f);
                goalArray[5] = not3.transform.position + new Vector3(0, 0, 0.21f);
                goalArray[6] = not4.transform.position - new Vector3(0, 0, 0.21f);
                goalArray[7] = not4.transform.position + new Vector3(0, 0, 0.21f);
                moveTrailerMethod();
                // Checked before the trailer moves, so correctSequence and gameOver are already
                // set at launch. A correct run blocks further presses even while the trailer is
                // still travelling.
                checkTheSequence();
                numberOfClicks++;
                // From the third launch on, while NoteGotPicked_9 is 0, each run asks the camera's
                // MonologScript for text (1, 10).
                if (numberOfClicks > 2 && PlayerPrefs.GetInt("NoteGotPicked_9") == 0)
                {
                    cam.GetComponent<MonologScript>().incomingText(1, 10);
                }
            }
        }
    }

    /// <summary>
    /// Compares each note's myPos with the matching entry. Only a match on all four marks the
    /// puzzle solved and persists it; a mismatch leaves correctSequence as it was.
    /// </summary>
    public void checkTheSequence()
    {
        int one = not1.GetComponent<NotPositionScript>().myPos;
        int two = not2.GetComponent<NotPositionScript>().myPos;
        int three = not3.GetComponent<NotPositionScript>().myPos;
        int four = not4.GetComponent<NotPositionScript>().myPos;

        if (one == theCorrectSequence[0] && two == theCorrectSequence[1] && three == theCorrectSequence[2] && four == theCorrectSequence[3])
        {
            correctSequence = true;
            gameOver = true;
            // Uses the same key Start reads, so the solved state survives a reload.
            PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID, 1);
        }
    }

    private void Update()
    {
        if (moveNot)
        {
            // A fixed 1 unit per second, so a 0.4-unit step takes 0.4 s regardless of speed.
            notToMove.transform.position = Vector3.MoveTowards(notToMove.transform.position, notGoal, 1*Time.deltaTime);
            // MoveTowards returns the target exactly once it is within reach, so this equality
            // ends the slide.
            if (notToMove.transform.position == notGoal)
            {
                moveNot = false;
            }
        }
        if (movetrailer)
        {
            // The trailer heads for one waypoint at a time at speed units per second.
            trailer.transform.position = Vector3.MoveTowards(trailer.transform.position, goalArray[count], speed * Time.deltaTime);
            if (trailer.transform.position == goalArray[count])
            {
                // Even indices are the points in front of each note, so each clip plays as the
                // trailer reaches its note. Odd indices and index 8 play nothing.
                if(count == 0){
                    not1.GetComponent<NotPositionScript>().playMyClip();
                } else if( count == 2)
                {
                    not2.GetComponent<NotPositionScript>().playMyClip();
                }
                else if (count == 4)
                {
                    not3.GetComponent<NotPositionScript>().playMyClip();
                }
                else if (count == 6)
                {
                    not4.GetComponent<NotPositionScript>().playMyClip();
                }
                count++;
                // count passes 8 only after the final waypoint near pussel. Arriving at index 8
                // makes count 9 and ends the run, and the beams fire only when the sequence was
                // correct.
                if (count > 8 && correctSequence)
                {
                    movetrailer = false;
                    st1.GetComponent<TrailerSymbolsScript>().startBeam();
                    st2.GetComponent<TrailerSymbolsScript>().startBeam();
                    st3.GetComponent<TrailerSymbolsScript>().startBeam();
                    st4.GetComponent<TrailerSymbolsScript>().startBeam();
                    st5.GetComponent<TrailerSymbolsScript>().startBeam();
                    st6.GetComponent<TrailerSymbolsScript>().startBeam();
                }
                else if (count > 8 && !correctSequence)
                {
                    movetrailer = false;
                }
            }
        }
    }

 }

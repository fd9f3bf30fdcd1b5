/*
 * Runs a wheel puzzle that starts once two conditions hold. angleOfTheWheel must report an angle
 * within 4 of 300, which snaps the wheel to exactly 300, and justPlacedMissingFit must mark the
 * missing piece as placed. checkForStart then saves the done flag, disables the wheel's collider
 * and sets openFits. Update then slides six fit objects to their goals at 0.1 units per second.
 * When fit arrives, the wheel sound plays, the wheel and parentFit spin faster and faster, and the
 * StarGamePuzzle on kartGame is notified two seconds later. With a saved done flag, Start sets
 * this end state directly.
 */
using UnityEngine;

public class TurningWheelGame : MonoBehaviour {
    float angleWheel;
    public GameObject wheel, fit, fit1, fit2, fit3, fit4, fit5, fitgoal, fit1goal, fit2goal , fit3goal, fit4goal, fit5goal;
   
    int lookForMaxAngle;
    public int myPuzzleID;
    public GameObject parentFit;
    float speed;
    bool openFits, turnEverything, wheelInCorrectPosition, missingFitInPlace;
    public GameObject kartGame;
    // Use this for initialization
    void Start() {
        speed = 1f;
        
        if (PlayerPrefs.GetInt("Reset") == 1) {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 0);
        }
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID) == 1) {
            // On restore kartGame is notified at once instead of after the two-second delay.
            kartGame.GetComponent<StarGamePuzzle>().justActivatedTheWheel();
            // The fits are placed a tenth of a second later through Invoke by name.
            Invoke("movethemsoon", 0.1f);
            turnEverything = true;
            wheel.transform.eulerAngles = new Vector3(wheel.transform.eulerAngles.x, wheel.transform.eulerAngles.y, 300f);
            wheel.GetComponent<Collider>().enabled = false;
        }
    }

    public void movethemsoon() {
        fit.transform.position = fitgoal.transform.position;
        fit1.transform.position = fit1goal.transform.position;
        fit2.transform.position = fit2goal.transform.position;
        fit3.transform.position = fit3goal.transform.position;
        fit4.transform.position = fit4goal.transform.position;
        fit5.transform.position = fit5goal.transform.position;
    }

    private void Update() {
        if (openFits)
        {
            fit.transform.position = Vector3.MoveTowards(fit.transform.position, fitgoal.transform.position, 0.1f * Time.deltaTime);
            fit1.transform.position = Vector3.MoveTowards(fit1.transform.position, fit1goal.transform.position, 0.1f * Time.deltaTime);
            fit2.transform.position = Vector3.MoveTowards(fit2.transform.position, fit2goal.transform.position, 0.1f * Time.deltaTime);
            fit3.transform.position = Vector3.MoveTowards(fit3.transform.position, fit3goal.transform.position, 0.1f * Time.deltaTime);
            fit4.transform.position = Vector3.MoveTowards(fit4.transform.position, fit4goal.transform.position, 0.1f * Time.deltaTime);
            fit5.transform.position = Vector3.MoveTowards(fit5.transform.position, fit5goal.transform.position, 0.1f * Time.deltaTime);

            // Only fit is checked. Unity's Vector3 equality is approximate, and MoveTowards lands
            // exactly on the goal, so this ends the slide.
            if (fit.transform.position == fitgoal.transform.position) {
                openFits = false;
                turnEverything = true;
                wheel.GetComponent<PlayThisSound>().playThisSound();
                Invoke("startKartGame", 2f);
            }
        }

        if (turnEverything) {
            parentFit.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * speed);
            wheel.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * speed);
            // speed grows by 0.5 per frame: from 1 it reaches 100.5 after 199 frames, and then
            // stops growing.
            if (speed > 100f) { } else speed += 0.5f;
        }
    }

    public void startKartGame() {
        kartGame.GetComponent<StarGamePuzzle>().justActivatedTheWheel();
    }

    public void justPlacedMissingFit() {
        missingFitInPlace = true;
        checkForStart();
    }

    public void checkForStart() {
        if (wheelInCorrectPosition && missingFitInPlace) {
            openFits = true;
            wheel.GetComponent<Collider>().enabled = false;
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 1);
        }
    }

    public void angleOfTheWheel(float angle_) {
        // For example, 297 differs by 3 and is accepted, while 305 differs by 5 and clears the
        // flag.
        if (Mathf.Abs(angle_ - 300) < 4f) {
            Debug.Log("CorrectPostiion");
            wheel.transform.eulerAngles = new Vector3(wheel.transform.eulerAngles.x, wheel.transform.eulerAngles.y, 300f);
            wheelInCorrectPosition = true;
            // Whichever of the two conditions arrives second triggers the start.
            checkForStart();
        } else wheelInCorrectPosition = false;
    }
}

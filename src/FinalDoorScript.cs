/*
 * Moves a trail object from its starting place to trailerGoal at one unit per second once
 * startTheTrailer runs, then sets canOpenDoor. resetTheTrailer hides the object, puts it back at
 * the start and clears the flag.
 */
using UnityEngine;

public class FinalDoorScript : MonoBehaviour
{
    public GameObject trailer, trailerGoal;
    private Vector3 trailerStart;
    private bool startTrailer;
    public bool canOpenDoor;
    // Start is called before the first frame update
    void Start()
    {
        trailer.SetActive(false);
        trailerStart = trailer.transform.position;
    }

    public void startTheTrailer()
        {
            trailer.SetActive(true);
            startTrailer = true;
        }

    public void resetTheTrailer()
        {
            trailer.SetActive(false);
            trailer.transform.transform.position = trailerStart;
            // Clearing the TrailRenderer keeps the jump back to the start from leaving a streak on
            // the next run.
            trailer.GetComponent<TrailRenderer>().Clear();
            canOpenDoor = false;
            startTrailer = false;
        }
    // Update is called once per frame
    void Update()
    {
        if(startTrailer)
            {
                trailer.transform.position = Vector3.MoveTowards(trailer.transform.position, trailerGoal.transform.position, 1f*Time.deltaTime);
                // Arrival is an exact match because MoveTowards lands on the goal.
                if(trailer.transform.position == trailerGoal.transform.position)
                    {
                        startTrailer = false;
                        canOpenDoor = true;
                    }
            }
    }
}

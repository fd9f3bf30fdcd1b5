/*
 * Fires a physics dart along the line between two rings. It also pushes a piston out fast and
 * brings it back slowly, which blocks new shots until the cycle ends. trailDone records three
 * trails. Once all three are done, it lowers the bridge, saves the puzzle as done and enables the
 * door's collider. Start restores that saved state, and the Reset flag clears it first.
 */
using UnityEngine;

public class DartGame : MonoBehaviour
{
    Vector3 direction;

    public GameObject staticRing;
    public GameObject movingRing;
    public GameObject dart;
    public GameObject startPositionForDart;

    public GameObject movingKolv;
    public GameObject kolvendposition;

    Vector3 kolvStart;
    Vector3 kolvGoal;
    bool moveKolv;
    float kolvSpeed;

    public GameObject rgDart;
    public GameObject bridge;

    bool trail1;
    bool trail2;
    bool trail3;

    public int myPuzzleID;

    public GameObject door;

    public GameObject cannon;
    // Start is called before the first frame update
    void Start()
    {
        // The door collider stays off until the puzzle is solved, either now or in a saved earlier
        // run.
        door.GetComponent<Collider>().enabled = false;

        if(PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID.ToString(), 0);

        }

        // The key is built from myPuzzleID. trailDone writes the same string, because an int
        // concatenated directly produces the same text as ToString.
        if(PlayerPrefs.GetInt("ThisGameIsDone_ID_" +myPuzzleID.ToString()) == 1)
        {
            door.GetComponent<Collider>().enabled = true;
        }
    }

    public void trailDone(int id_)
    {
        if (id_ == 1) {
            trail1 = true;
        }
       else if (id_ == 2 )
        {
            trail2 = true;
        }
        else if(id_ == 3)
        {
            trail3 = true;
        }


        // The trail flags are never cleared, so the order and duplicate calls with the same id do
        // not matter.
        if(trail1 && trail2 && trail3)
        {
            bridge.GetComponent<BroScript>().lowerBridge();
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 1);
            door.GetComponent<Collider>().enabled = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (moveKolv == true)
        {
            // The piston moves in local space, between positions captured relative to its parent.
            movingKolv.transform.localPosition = Vector3.MoveTowards(movingKolv.transform.localPosition, kolvGoal, kolvSpeed * Time.deltaTime);
            

            // The outward leg runs at speed 10. Reaching the end position switches the goal back
            // to kolvStart at 0.25.
            if (movingKolv.transform.localPosition == kolvGoal && kolvGoal == kolvendposition.transform.localPosition)
            {
                kolvGoal = kolvStart;
                kolvSpeed = 0.25f;



            }
            else if (movingKolv.transform.localPosition == kolvGoal && kolvGoal == kolvStart) {

                moveKolv = false;
            
            
            
            
            }
        }
    }

    public void pressedAButton(int id_){
        // Shots are ignored while the piston cycle runs, so only one dart fires per cycle.
        if (moveKolv == false)
        {

            direction = -Vector3.Normalize(staticRing.transform.position - movingRing.transform.position);
            float angle = Vector3.Angle(direction, Vector3.forward);

            if (staticRing.transform.position.y > movingRing.transform.position.y)
            {
                angle = angle * -1;
            }


            GameObject newDart = Instantiate(rgDart, startPositionForDart.transform.position, Quaternion.identity);
            cannon.GetComponent<PlayThisSound>().playThisSound();

            // -direction is the unit vector from movingRing toward staticRing, so the dart is
            // pushed along that line with a force of 1800.
            newDart.GetComponent<Rigidbody>().AddForce(-direction * 1800);
            // The rest position is captured at firing time, so the return leg comes back to it.
            kolvStart = movingKolv.transform.localPosition;
            kolvSpeed = 10;
            kolvGoal = kolvendposition.transform.localPosition;

            moveKolv = true;
        }
    }
}

/*
 * Opens a door once a hinge object is moved far enough in x, turning it 15 degrees about z and
 * saving the puzzle as done. On load, a done puzzle jumps straight to the open pose.
 */
using UnityEngine;

public class OpenDoorRoom_10 : MonoBehaviour
{
    bool openDoor;
    public GameObject door, hinge;
    public int myPuzzleID;
    public float speed;
    float cum;

    private void Start()
    {
        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 0);
        }
        if(PlayerPrefs.GetInt("ThisGameIsDone_ID_" + myPuzzleID) == 1)
        {
            //collidern skall vara enabled nu!!!
            door.GetComponent<Collider>().enabled = enabled;

            // Matches the 15 degrees the animation turns, with the hinge fixed at the 8.55 x
            // threshold and its collider off.
            door.transform.Rotate(new Vector3(0, 0, -15));
            hinge.transform.position = new Vector3(8.55f, hinge.transform.position.y, hinge.transform.position.z);
            hinge.GetComponent<Collider>().enabled = false;
        } else
        {
            door.GetComponent<Collider>().enabled = false;
        }
    }
    void Update()
    {
        if (openDoor)
        {
            // Turns at speed degrees per second. cum tracks the total, so the swing stops just
            // past 15 and the door collider comes on.
            door.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * speed * -1);
            cum += Time.deltaTime * speed;
            if (cum > 15)
            {
                openDoor = false;
                GetComponent<PlayThisSound>().stopPlayingThisSound();
                //collidern får inte bli borkt
                door.GetComponent<Collider>().enabled = true;
            }
        }  
    }

    /// <summary>
    /// Any reported x below 8.55 starts the swing and saves the done flag. cum is not reset, so a
    /// call after the door has opened runs for only one frame before stopping again.
    /// </summary>
    public void hingePosition(Vector3 pos)
    {
        if(pos.x < 8.55f)
        {
            openDoor = true;
            GetComponent<PlayThisSound>().playThisSound();
            PlayerPrefs.SetInt("ThisGameIsDone_ID_" + myPuzzleID, 1);
        }
    }
}

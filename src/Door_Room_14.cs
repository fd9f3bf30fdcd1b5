/*
 * Sets this door from puzzle 1006's saved solve. If solved, the door is clickable, turned 15
 * degrees open and the text is hidden; if not, the door is locked and the text is shown.
 */
using UnityEngine;

public class Door_Room_14 : MonoBehaviour {

    public GameObject textObject;

	void Start ()
    {
		if(PlayerPrefs.GetInt("ThisGameIsDone_ID_1006") == 1)
        {
            transform.GetComponent<Collider>().enabled = true;
            transform.transform.Rotate(new Vector3(0,0,-15));
            textObject.SetActive(false);
        }
        else
        {
            transform.GetComponent<Collider>().enabled = false;
            textObject.SetActive(true);
        }
	}
	
	void Update ()
    {
		
	}
}

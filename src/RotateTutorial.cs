/*
 * Tracks how far the player has twisted this object about z and mirrors the twist onto lockPump
 * while the count is between 0 and 110. Once the count passes 80 and the twisting stops, it tells
 * parent's PipeTutorialParent to show the straight arrow, just once.
 */
using UnityEngine;

public class RotateTutorial : MonoBehaviour {
    public GameObject lockPump;
    public GameObject parent;
    private float oldZ;
    private float cum;
    private bool tellParent;
  // Use this for initialization
  void Start () {
	    tellParent = true;
	}
	
	// Update is called once per frame
	void Update () {
	    float deltaAngle = Mathf.DeltaAngle(this.transform.eulerAngles.z, oldZ);
        oldZ = this.transform.eulerAngles.z;
        if (deltaAngle != 0){
            cum += - 5 * deltaAngle * Time.deltaTime; 
            if (cum > 0){
                if (cum > 110){
                }else{
                    lockPump.transform.Rotate(new Vector3(1,0,0) * deltaAngle * Time.deltaTime * 5 );
                }
            }
        }else{
          if (cum > 80 && tellParent){
            parent.GetComponent<PipeTutorialParent>().startStraightArrow();
            tellParent = false;
          }
        }
	}
}

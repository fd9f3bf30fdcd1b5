/*
 * Component with empty Start and Update, so attaching it does nothing.
 */
using UnityEngine;

public class MoveBlock_Level1_Knapp : MonoBehaviour {
    
	void Start () {
    }
	
	void Update () {
    }
    

}

/*
 * On a mouse click, pushes the rigidbody backward along its forward axis and turns on gravity.
 */
using UnityEngine;

public class Force : MonoBehaviour
{
   
 
    private void OnMouseDown()
    {

        GetComponent<Rigidbody>().AddForce(-transform.forward*600);
        GetComponent<Rigidbody>().useGravity = true;
    }
}

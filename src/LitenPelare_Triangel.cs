/*
 * Each click turns the object 45 degrees about its Y axis, 5 degrees a frame over 9 frames, and
 * clicks made during a turn are ignored.
 */
using UnityEngine;

public class LitenPelare_Triangel : MonoBehaviour
{
    private bool rotateMe;
    private int counter;

    public void ClickedOnMe(){
        if(rotateMe == false){
            rotateMe = true; 
        }
        
    }

    void Update()
    {
        if(rotateMe){
        
            transform.Rotate(new Vector3(0, 5, 0));
            counter++;
            if(counter == 9){
                counter = 0;
                rotateMe = false;
            }
            
        }
    }
}

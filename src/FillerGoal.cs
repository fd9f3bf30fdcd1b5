/*
 * Holds one goal's number in the ball's path and shows its state by toggling two green and two red
 * objects; FillerGame numbers, checks and resets it.
 */
using UnityEngine;

public class FillerGoal : MonoBehaviour
{

    public int orderID;
    public bool ballPassed;
    public GameObject green1, green2, red1, red2; 

    public void activateGreen()
        {
            green1.SetActive(true);
            green2.SetActive(true);
            red1.SetActive(false);
            red2.SetActive(false);
        }
    public void activateRed()
        {
            green1.SetActive(false);
            green2.SetActive(false);
            red1.SetActive(true);
            red2.SetActive(true);
        }

    public void ballPassedMethod()
        {
            ballPassed = true;
            activateGreen();
            // Zero is below any number the path search looks for.
            orderID = 0;
        }
    void Update()
    {
        
    }
}

/*
 * Four rollers each turn by exactly a quarter-turn when their button is pressed. Every press also
 * steps that roller's size counter through 1 to 4. Button 5 saves the four sizes as a digit string
 * under "KlossOrder" in PlayerPrefs and hands them to four crane hooks, each of which then runs
 * its pick-up cycle. Rotation runs frame by frame in Update. Button 5 is accepted only when no
 * roller is turning, activated has been called, and kranarIsReady has reopened the gate after the
 * previous launch.
 */
using UnityEngine;

public class CraneControllerParent_Room13 : MonoBehaviour
{

    public GameObject roll1;
    public GameObject roll2;
    public GameObject roll3;
    public GameObject roll4;

    bool rot1;
    bool rot2;
    bool rot3;
    bool rot4;

    /// <summary>
    /// Gate for button 5. It starts true, is cleared when the cranes are launched, and is set again
    /// by kranarIsReady.
    /// </summary>
    bool kranarRedo;

    /// <summary>
    /// Degrees turned so far in roller 1's current quarter-turn. It is reset to 0 when the turn
    /// ends.
    /// </summary>
    float cum1;
    float cum2;

    float cum3;

    float cum4;
    public float rollSpeed;

    public GameObject kran1;
    public GameObject kran2;
    public GameObject kran3;
    public GameObject kran4;


    /// <summary>
    /// Set only by activated. Until then, button 5 does nothing.
    /// </summary>
    bool  rullbandIsOn;



    /// <summary>
    /// Size counters, each kept in the range 1 to 4 and starting at 1.
    /// </summary>
    int size1;
    int size2;
    int size3;
    int size4;
    GameObject cam;
    // Start is called before the first frame update
    void Start()
    {
        kranarRedo = true;
        size1 = 1;
        size2 = 1;
        size3 = 1;
        size4 = 1;
        // Invoke looks up the method by its string name, so renaming findcamsoon stops the camera
        // lookup. kranarIsReady depends on cam being found.
        Invoke("findcamsoon",0.2f);
        // When the Reset flag is 1, any saved order from a previous run is discarded.
        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.DeleteKey("KlossOrder");
        }
    }
    public void findcamsoon()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    public void activated()
    {
        rullbandIsOn = true;
    }
    // Update is called once per frame
    void Update()
    {


        if (rot1)
        {
            roll1.transform.Rotate(new Vector3(1, 0, 0)*Time.deltaTime*rollSpeed);
            cum1 = cum1 + Time.deltaTime * rollSpeed;

            // Corrects the last frame's overshoot so the roller lands on exactly 90 degrees. For
            // example, if cum1 reaches 92, the roller is rotated by -2.
            if (cum1 > 90)
            {
                roll1.transform.Rotate(new Vector3(1, 0, 0) * (90 - cum1));
                rot1 = false;
                cum1 = 0;
            }
        }

       if (rot2)
        {
            roll2.transform.Rotate(new Vector3(1, 0, 0) * Time.deltaTime * rollSpeed);
            cum2 = cum2 + Time.deltaTime * rollSpeed;

            if (cum2 > 90)
            {
                roll2.transform.Rotate(new Vector3(1, 0, 0) * (90 - cum2));
                rot2 = false;
                cum2 = 0;
            }
        }

      

        if (rot3)
        {
            roll3.transform.Rotate(new Vector3(1, 0, 0) * Time.deltaTime * rollSpeed);
            cum3 = cum3 + Time.deltaTime * rollSpeed;

            if (cum3 > 90)
            {
                roll3.transform.Rotate(new Vector3(1, 0, 0) * (90 - cum3));
                rot3 = false;
                cum3 = 0;
            }
        }

       

        if (rot4)
        {
            roll4.transform.Rotate(new Vector3(1, 0, 0) * Time.deltaTime * rollSpeed);
            cum4 = cum4 + Time.deltaTime * rollSpeed;

            if (cum4 > 90)
            {
                roll4.transform.Rotate(new Vector3(1, 0, 0) * (90 - cum4));
                rot4 = false;
                cum4 = 0;
            }
        }
    }

    public void pressedAButton(int id_)
    {
        // A press is ignored while that roller is still turning, so the size counter stays in step
        // with the visible quarter-turns. The counter wraps from 4 back to 1.
        if (id_ == 1 && rot1 == false)
        {
            rot1 = true;
            size1++;
            if (size1 == 5)
            {
                size1 = 1;
            }
        }
        else if (id_ == 2 && rot2 == false)
        {
            rot2 = true;
            size2++;
            if (size2 == 5)
            {
                size2 = 1;
            }
        }
        else if (id_ == 3 && rot3 == false)
        {
            rot3 = true;
            size3++;
            if (size3 == 5)
            {
                size3 = 1;
            }
        }


        else if (id_ == 4 && rot4 == false)
        {
            rot4 = true;
            size4++;
            if (size4 == 5)
            {
                size4 = 1;
            }
        }

        else if(id_ == 5 && kranarRedo == true && rot1 == false && rot2 == false && rot3 == false && rot4 == false && rullbandIsOn)
        {
            // Blocks further launches until a crane calls kranarIsReady.
            kranarRedo = false;

            // Digits run from size4 down to size1. For example, size1..size4 = 2,1,4,3 gives
            // "3412".
            string storleksordning = size4.ToString() + size3.ToString() + size2.ToString() + size1.ToString();
            PlayerPrefs.SetString("KlossOrder", storleksordning);


            // Sizes are set before pickUpStone because each hook later spawns its block by looking
            // up klossar[size - 1].
            kran1.GetComponent<CraneKrokFasteRoom_13>().setSize(size1);
            kran2.GetComponent<CraneKrokFasteRoom_13>().setSize(size2);
            kran3.GetComponent<CraneKrokFasteRoom_13>().setSize(size3);
            kran4.GetComponent<CraneKrokFasteRoom_13>().setSize(size4);

            kran1.GetComponent<CraneKrokFasteRoom_13>().pickUpStone();
            kran2.GetComponent<CraneKrokFasteRoom_13>().pickUpStone();
            kran3.GetComponent<CraneKrokFasteRoom_13>().pickUpStone();
            kran4.GetComponent<CraneKrokFasteRoom_13>().pickUpStone();

            
        }
    }

    /// <summary>
    /// Called by the crane whose id_ is 1 when it finishes returning to its start. This reopens
    /// button 5 and sends a monologue line through the camera.
    /// </summary>
    public void kranarIsReady()
    {
        kranarRedo = true;
        cam.GetComponent<MonologScript>().incomingText(13,4);
    }
}

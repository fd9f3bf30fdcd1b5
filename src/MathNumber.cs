using UnityEngine;

/// <summary>
/// One clickable cell of MathBox; it cycles its digit and reports the change to the parent.
/// </summary>
public class MathNumber : MonoBehaviour
{
    public GameObject parent;
    public GameObject myChild;

    public int myNumber;
    public int myPosition;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickedOnMe()
    {
        // Cycles 1..9 then back to 1; a starting value of 0 advances to 1.
        myNumber++;
        if (myNumber == 10) myNumber = 1;
        parent.GetComponent<MathBox>().gotClicked(myNumber, myPosition);
    }
}

/*
 * Holds a camera destination (position, rotation, pivot distance), x/y limits and room and mover
 * ids as inspector data. Start turns a negative y rotation positive and may swap in an alternate
 * destination depending on a saved flag. forceChangeMyValue does that swap unconditionally.
 * updateYourInfo copies a linked twin's destination, limits and id into the local twin fields.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class cameraMoverScript : MonoBehaviour
{
    public Vector3 positionToMoveTo;
    public Vector3 rotationToRotateTo;
    public float distancePivotPoint;

    //should the hiss go down or up in camera?
    public bool hissGoingDown;
    public bool hissGoingUp;
    public float yCamLimitMin;
    public float yCamLimitMax;
    public float xCamLimitMin;
    public float xCamLimitMax;

    public int roomID;
    public int moverID;


    //twin part
    public bool gotTwin;
    public GameObject twinMoverObject;
    cameraMoverScript twinMover;
    public Vector3 twinPositionToMoveTo;
    public Vector3 twinRotationToRotateTo;

    public int twinID;
    
    public float yCamLimitMinTwin;
    public float yCamLimitMaxTwin;
    public float xCamLimitMinTwin;
    public float xCamLimitMaxTwin;




    /// <summary>
    /// When set, Start replaces the destination with newPosition and newRotation, but only while
    /// the saved flag reads 0.
    /// </summary>
    public bool changeMyValue;
    public Vector3 newPosition;
    public Vector3 newRotation;


    void Start()
    {
        //because the method cant handle negative values..
        if (rotationToRotateTo.y < 0)
        {
            // Example: a y of -90 becomes 270. This runs before the swap below, so a newRotation
            // is kept exactly as entered.
            rotationToRotateTo = new Vector3(rotationToRotateTo.x, rotationToRotateTo.y + 360, rotationToRotateTo.z);
            
        }
        if(changeMyValue)
        {
            // GetInt returns 0 for a key that was never saved, so the swap also happens when the
            // flag is absent.
            if(PlayerPrefs.GetInt("ThisGameIsDone_ID_1602") == 0)
            {
                positionToMoveTo = newPosition;
                rotationToRotateTo = newRotation;
            }
        }
    }

    public void forceChangeMyValue()
    {
        positionToMoveTo = newPosition;
        rotationToRotateTo = newRotation;
    }

    public void updateYourInfo()
    {
        if (gotTwin)
        {
            // These values are a snapshot of the twin's current state. Later changes on the twin
            // are not seen until this runs again, and twinMoverObject must carry a
            // cameraMoverScript.
            twinMover = twinMoverObject.GetComponent<cameraMoverScript>();
            twinPositionToMoveTo = twinMover.positionToMoveTo;
            twinRotationToRotateTo = twinMover.rotationToRotateTo;
            twinID = twinMover.moverID;
            yCamLimitMinTwin = twinMover.yCamLimitMin;
            xCamLimitMinTwin = twinMover.xCamLimitMin;
            yCamLimitMaxTwin = twinMover.yCamLimitMax;
            xCamLimitMaxTwin = twinMover.xCamLimitMax;
            
        }
    }


}

/*
 * Restores and drives a pyramid-folding puzzle from saved PlayerPrefs flags. Start reads
 * "ThisGameIsDone_ID_1703" and "Collected_ID_41". If the puzzle is solved but the key is not yet
 * collected, it calls pyramidIsPlaced, which moves the controller to its start position,
 * re-enables its foldDeactivate components and sets pyramidInPlace. Only after that does Update
 * watch the controller's z position. The camera is looked up by soon, which is invoked 0.1 seconds
 * after Start.
 */
using UnityEngine;

public class FoldingPyramidGame : MonoBehaviour
{
    public GameObject controller;
    public GameObject key;
    public GameObject controllerStartPosition;
    GameObject cam;
    bool readyToReset = false;
    bool pyramidInPlace = false;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("soon", 0.1f);
        readyToReset = true;
        // The key cannot be clicked until Update turns its collider on.
        key.GetComponent<Collider>().enabled = false;
        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1703") == 1) 
        {
            if (PlayerPrefs.GetInt("Collected_ID_41") == 0) 
            {
                key.GetComponent<MeshRenderer>().enabled = true;
                rotateWithMyPosition[] rwmp = controller.GetComponents<rotateWithMyPosition>();
                
                pyramidIsPlaced();
            }
            else 
            {
               key.GetComponent<MeshRenderer>().enabled = false; 
            }
        }
        else 
        {
            key.GetComponent<MeshRenderer>().enabled = false;
            rotateWithMyPosition[] rwmp = controller.GetComponents<rotateWithMyPosition>();
            foreach (rotateWithMyPosition rwm in rwmp) 
            {
                if (rwm.foldDeactivate) 
                {
                    rwm.enabled = false;
                }
            }
        }
    }

    public void soon() 
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    public void pyramidIsPlaced() 
    {
        controller.transform.position = controllerStartPosition.transform.position;
        rotateWithMyPosition[] rwmp = controller.GetComponents<rotateWithMyPosition>();
        foreach (rotateWithMyPosition rwm in rwmp) 
        {
            if (rwm.foldDeactivate) 
            {
                rwm.enabled = true;
            }
        }
        pyramidInPlace = true;
        key.GetComponent<MeshRenderer>().enabled = true;
    }

    private void Update() 
    {
        if (pyramidInPlace) 
        {
            // readyToReset is set only in Start, so the camera reset and the collider disable
            // happen once. Example: as z rises from -1.4 to -1.2, it first passes -1.3, which
            // enables the key collider, and then -1.25, which resets the camera.
            if (controller.transform.position.z > -1.25f && readyToReset) 
            {
                cam.GetComponent<CameraScript>().resetDragable();
                controller.GetComponent<Collider>().enabled = false;
                readyToReset = false;
            }
            if (controller.transform.position.z > -1.3f && key)
            {
                key.GetComponent<Collider>().enabled = true;
            }
        }
    }
}

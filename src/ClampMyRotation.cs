using UnityEngine;

/// <summary>
/// Both lifecycle methods are empty, so attaching this has no effect on rotation.
/// </summary>
public class ClampMyRotation : MonoBehaviour
{
   
    // Use this for initialization
	void Start ()
    {
    }

    // Update is called once per frame
	void Update ()
    {
    }
}

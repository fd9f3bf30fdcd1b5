using UnityEngine;

/// <summary>
/// Holds a room and text ID for other scripts to read.
/// </summary>
public class GotText : MonoBehaviour
{

    public int roomID;
    public int textID;

	// Use this for initialization
	void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
	
	}
}

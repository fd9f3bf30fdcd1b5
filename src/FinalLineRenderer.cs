using UnityEngine;

/// <summary>
/// Has no behaviour; changeRotation does nothing.
/// </summary>
public class FinalLineRenderer : MonoBehaviour
{
    // Start is called before the first frame update
    public void Start()
    {
    }

    public void changeRotation()
        {
            
        }

    // Update is called once per frame
    void Update()
    {
        
    }
}

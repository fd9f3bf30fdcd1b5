using UnityEngine;

/// <summary>
/// Holds a question id for other scripts to read.
/// </summary>
public class DialogButtonScript : MonoBehaviour
{

    public int myQuestionsID;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

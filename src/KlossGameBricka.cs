using UnityEngine;

/// <summary>
/// Per-block component. KlossGameParent moves these transforms directly, and col and row are plain
/// public fields.
/// </summary>
public class KlossGameBricka : MonoBehaviour
{

    bool moveMe, stopped;
    Vector3 goal;
    public float speed;
    public float corrFactor;
    public int col, row;

    // Start is called before the first frame update
    void Start()
    {
        corrFactor = .001f;
    }

    // Update is called once per frame
    void Update()
    {

        if (moveMe)
        {
            
        }
    }

    public void moveTo(Vector3 goal)
    {
        moveMe = true;
    }
}

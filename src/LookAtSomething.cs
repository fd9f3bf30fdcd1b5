using UnityEngine;

public class LookAtSomething : MonoBehaviour
{
    public GameObject childToLookAt;
    public Vector3 addRotation;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(childToLookAt.transform);
        // Replaces the LookAt rotation: it faces away from the target, then applies addRotation
        // around local axes.
        transform.rotation = Quaternion.LookRotation(transform.position - childToLookAt.transform.position) * Quaternion.Euler(addRotation);
    }
}

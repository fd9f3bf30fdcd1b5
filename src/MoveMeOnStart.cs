using UnityEngine;

/// <summary>
/// Snaps this object onto goalObject at startup. The delay option waits 0.1 s so the goal can first
/// take its own start position.
/// </summary>
public class MoveMeOnStart : MonoBehaviour
{
    public GameObject goalObject;
    public bool delayed;
    // Start is called before the first frame update
    void Start()
    {
        if (!delayed)
        {
            transform.position = goalObject.transform.position;
        }
        else
        {
            Invoke("moveSoon", 0.1f);
        }
    }

    public void moveSoon()
    {
        transform.position = goalObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {


    }
}

using UnityEngine;

public class Hit : MonoBehaviour
{
    public GameObject DestroyedObject;
    public GameObject VaseBottom;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Replaces this object with its broken pieces at the same pose.
    /// </summary>
    public void ClickedOnMe()
    {
        Instantiate(DestroyedObject,transform.position,transform.rotation);
        Instantiate(VaseBottom, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}

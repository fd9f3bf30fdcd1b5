using UnityEngine;

/// <summary>
/// Stretches this UI image into a line between two buttons, recomputed every frame so it follows
/// them.
/// </summary>
public class FakeLineRendererUI : MonoBehaviour {

    public GameObject buttonA;
    public GameObject buttonB;
    private Vector3 pointA;
    private Vector3 pointB;
    private RectTransform imageRectTransform;
    private float lineWidth = 5.1f;

    // Use this for initialization
    void Start () {
        imageRectTransform = GetComponent<RectTransform>();
    }
	
	// Update is called once per frame
	void Update () {
        pointA = buttonA.transform.position;
        pointB = buttonB.transform.position;
        Vector3 differenceVector = pointB - pointA;
        // Length is the distance and thickness is 5.1. A left-middle pivot lets position pin one
        // end to pointA. Example: A (0,0), B (30,40) gives length 50 at 53.13 degrees.
        imageRectTransform.sizeDelta = new Vector2(differenceVector.magnitude, lineWidth);
        imageRectTransform.pivot = new Vector2(0, 0.5f);
        imageRectTransform.position = pointA;
        float angle = Mathf.Atan2(differenceVector.y, differenceVector.x) * Mathf.Rad2Deg;
        imageRectTransform.rotation = Quaternion.Euler(0, 0, angle);

      
    }
}

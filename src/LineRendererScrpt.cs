using UnityEngine;

public class LineRendererScrpt : MonoBehaviour
{
    private LineRenderer lrend;
    public GameObject hammerShaft;
    public GameObject roof;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Follows only the shaft's position each frame. Rotation is left unchanged.
        transform.position = hammerShaft.transform.position;
    }



}

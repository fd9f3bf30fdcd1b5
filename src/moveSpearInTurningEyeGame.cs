using UnityEngine;

public class moveSpearInTurningEyeGame : MonoBehaviour
{
    bool moveme;
    public float distanceToMove;
    public float speed;

    float cumdist;
    public Vector3 direction;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(moveme)
        {
            transform.position += direction * Time.deltaTime * speed;
            cumdist += Time.deltaTime * speed;
            // The spear moves until the summed distance passes distanceToMove, so it can overshoot
            // by up to one frame's step; a non-unit direction also scales the actual distance.
            if(cumdist > distanceToMove)
            {
                moveme = false;
            }
        }
    }

    public void moveTheSpear()
    {
        moveme = true;
    }
}

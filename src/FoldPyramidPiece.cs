/*
 * Folds this piece about its local left axis once openThePyramid is called. It turns at 2 × speed
 * degrees per second until the accumulated angle passes limit.
 */
using UnityEngine;

public class FoldPyramidPiece : MonoBehaviour
{
    private float cum;
    private bool fold;

    public float limit;

    public float speed;

    // Use this for initialization
    void Start()
    {
        // With a speed of 0 the fold would never progress, so an unset speed falls back to 1.
        if (speed == 0)
        {
            speed = 1;
        }
    }

    public void openThePyramid()
    {
        fold = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (fold)
        {
            transform.Rotate(Vector3.left * Time.deltaTime * 2.0f * speed);
            cum = cum + Time.deltaTime * 2.0f * speed;
            // The last frame's step is not clipped, so the piece can turn slightly past limit.
            if (cum > limit)
            {
                fold = false;
            }

        }
    }
}

/*
 * Drifts the object each frame in a random direction chosen once in Start, with each component in
 * -1..1, scaled by speed per frame rather than per second.
 */
using UnityEngine;

public class ParticleMovement : MonoBehaviour {
    public float speed;
    private float r1, r2, r3;
	// Use this for initialization
	void Start () {
        this.r1 = Random.Range(-1.0f, 1.0f);
        this.r2 = Random.Range(-1.0f, 1.0f);
        this.r3 = Random.Range(-1.0f, 1.0f);
    }
    void Update () {
        transform.Translate(new Vector3(r1, r2, r3) * speed);
	}
}

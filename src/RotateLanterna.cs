/*
 * Sways the object and its candle by the same small rotation each frame, 0.02·sin(time) degrees on
 * every axis. The direction reverses every π seconds, and the sway speed depends on frame rate.
 */
using UnityEngine;

public class RotateLanterna : MonoBehaviour {

    bool rotateLanterna;
    public GameObject candle;
	// Use this for initialization
	void Start () {
        this.rotateLanterna = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (this.rotateLanterna) {
            transform.Rotate(0.02f * Mathf.Sin(Time.time), 0.02f * Mathf.Sin(Time.time), 0.02f * Mathf.Sin(Time.time));
            this.candle.transform.Rotate(0.02f * Mathf.Sin(Time.time), 0.02f * Mathf.Sin(Time.time), 0.02f * Mathf.Sin(Time.time));
        }
	}
}

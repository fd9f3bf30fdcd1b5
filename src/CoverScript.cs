/*
 * Holds three colour flags and has no behaviour of its own.
 */
using UnityEngine;

public class CoverScript : MonoBehaviour {
    public bool blue;
    public bool red;
    public bool yellow;
}

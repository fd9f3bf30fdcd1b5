/*
 * Names three axis choices: X alone, Y alone, or X and Y together.
 */
using UnityEngine;

public enum Axis
{
    X,
    Y,
    XY
}

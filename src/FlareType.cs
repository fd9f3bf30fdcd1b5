/*
 * Names the two flare kinds, Negative and Positive, as an enum.
 */
using UnityEngine;

public enum FlareType
{
    Negative,
    Positive
}

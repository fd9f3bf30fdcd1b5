/*
 * Every collision entering this object's collider asks the PlayThisSound component on the same
 * object to play its main clip.
 */
using UnityEngine;

public class PlayOnContact : MonoBehaviour
{
    public PlayOnContact()
    {
    }

    public void OnCollisionEnter(Collision collision)
    {
        this.GetComponent<PlayThisSound>().playThisSound();
    }
}

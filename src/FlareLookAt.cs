/*
 * Turns this object toward the main camera each frame, but only while Unity reports its renderer
 * visible to some camera.
 */
using UnityEngine;

public class FlareLookAt : MonoBehaviour
{
 bool canCompute;
 Transform cam;


 void Start ()
 {
  cam = Camera.main.transform;
 }


 void OnBecameVisible ()
 {
  canCompute = true;
 }

 void OnBecameInvisible ()
 {
  canCompute = false;
 }

 void Update ()
 {
  if(canCompute == true)
   transform.LookAt (cam.position);
 }
}

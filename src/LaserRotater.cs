/*
 * Every 0.3 s turns the object toward the direction from the main camera, with the chosen axis's
 * component taken from the object itself so that axis adds nothing to the direction, then applies
 * a fixed Euler offset.
 */
using UnityEngine;

public class LaserRotater : MonoBehaviour
{
    float angle, dt;
    GameObject cam;
    public bool x, y, z;
    Vector3 dir, n;
    public bool special;

    // Start is called before the first frame update
    void Start()
    {
        // Update waits 0.3 s, longer than this 0.2 s camera lookup.
        Invoke("Dosoon", 0.2f);

        dt = Time.time; //start game time

        if (x)
        {
            dir = new Vector3(90, 0, 0);
        }
        else if (y)
        {
            dir = new Vector3(0, 90, 0);
        }
        else if (z)
        {
            dir = new Vector3(90, 0, 0);
        }
    }

    private void Dosoon()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > dt + 0.3f)
        {
            if (x)
            {
                n = transform.position - new Vector3(transform.position.x, cam.transform.position.y, cam.transform.position.z);
            }
            else if (y)
            {

                n = transform.position - new Vector3(cam.transform.position.x, transform.position.y, cam.transform.position.z);
            }
            else if (z)
            {
                n = transform.position - new Vector3(cam.transform.position.x, cam.transform.position.y, transform.position.z);
            }
            else if (special)
            {
                // Reached only with x, y and z all false; uses the full camera direction.
                n = transform.position - cam.transform.position;
                dir = new Vector3(90, 180, 0);
            }
            transform.rotation = Quaternion.LookRotation(n) * Quaternion.Euler(dir);

            

            // Resetting dt limits re-aiming to once per 0.3 s.
            dt = Time.time;
        }


    }
}

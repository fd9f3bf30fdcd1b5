/*
 * Scatters numberParticles copies of the particle prefab at random points inside the box set by
 * the min and max fields. This happens once at Start, and every copy gets the same fixed rotation.
 */
using UnityEngine;

public class FloatingParticles : MonoBehaviour
{
    public int numberParticles;
    public GameObject particle;

    public float xmin;
    public float xmax;
    public float ymin;
    public float ymax;
    public float zmin;
    public float zmax;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < numberParticles; i++)
        {
            float rand1 = UnityEngine.Random.Range(0f, 1f);
            float rand2 = UnityEngine.Random.Range(0f, 1f);
            float rand3 = UnityEngine.Random.Range(0f, 1f);

            // Each coordinate maps a 0–1 sample into its range. For example, rand1 = 0.25 with
            // xmin = -2 and xmax = 6 gives x = 8 × 0.25 − 2 = 0.
            Vector3 pos = new Vector3((xmax - xmin) * rand1 + xmin, (ymax-ymin)*rand2+ymin, (zmax-zmin)*rand3+zmin);

            Instantiate(particle, pos, Quaternion.Euler(new Vector3(0, 90, 90)));


        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}

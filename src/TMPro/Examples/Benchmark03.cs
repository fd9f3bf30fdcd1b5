/*
 * Spawns NumberOfNPC objects at the world origin, each showing a yellow "@" at font size 96.
 * TextMeshPro is used when SpawnType is 0, and the legacy TextMesh with TheFont for any other
 * value.
 */
using UnityEngine;
using UnityEngine.UI;


namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType;
        public int NumberOfNPC = 12;
        public Font TheFont;



        void Awake()
        {
        }


        // Use this for initialization
        void Start()
        {
            
            // All objects are created once in Start and stacked at the same position; nothing
            // updates them afterwards.
            for (int i = 0; i < NumberOfNPC; i++)
            {
                // TEXTMESH PRO
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                

                    TextMeshPro textMeshPro = go.AddComponent<TextMeshPro>();
                    textMeshPro.alignment = TextAlignmentOptions.Center;
                    textMeshPro.fontSize = 96;
                    textMeshPro.text = "@";
                    textMeshPro.color = new Color32(255, 255, 0, 255);
                }
                    // LEGACY
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMesh tm = go.AddComponent<TextMesh>();
                    // The legacy renderer draws with the font's own material, so TheFont must be
                    // assigned whenever SpawnType is not 0.
                    tm.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    tm.font = TheFont;

                   
                    tm.anchor = TextAnchor.MiddleCenter;
                    tm.fontSize = 96;
                    tm.color = new Color32(255, 255, 0, 255);
                    tm.text = "@";
                }

            }
        }
    }
}

// Stand-in for the lightning asset's main class (DigitalRuby.LightningBolt.LightningBoltScript): nothing is drawn;
// each Trigger() records one strike from this object to EndObject.
using UnityEngine;

namespace DigitalRuby.LightningBolt
{
    public class LightningBoltScript : MonoBehaviour
    {
        public GameObject EndObject;

        /// <summary>How many strikes were triggered, and the end object of the last one.</summary>
        public int Strikes { get; private set; }
        public GameObject LastEnd { get; private set; }

        public void Trigger()
        {
            Strikes++;
            LastEnd = EndObject;
        }
    }
}

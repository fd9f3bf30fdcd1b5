using UnityEngine;

namespace DigitalRuby.LightningBolt
{
}

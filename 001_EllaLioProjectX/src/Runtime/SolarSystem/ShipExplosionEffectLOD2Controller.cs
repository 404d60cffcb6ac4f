/*
 * The LOD2 explosion overrides the random location and always returns the world origin.
 */
using EllaLio.ZendaNex.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipExplosionEffectLOD2Controller : ShipExplosionEffectController
    {
        protected override Vector3 GetRandomWorldVectorLocation()
        {
            return Vector3.zero;
        }
    }
}

/*
 * Also uses the base shield behaviour unchanged, with no hit effects.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipShieldLOD2Controller : ShipShieldController
    {
    }
}

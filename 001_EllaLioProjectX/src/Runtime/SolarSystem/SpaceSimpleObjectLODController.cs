/*
 * Adds only a typed view over the base LOD controller's client object, returning it as
 * ClientSpaceSimpleObject, or null for another type.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SpaceSimpleObjectLODController : SpaceObjectLODController
    {
        public ClientSpaceSimpleObject ClientSpaceObject
        {
            get
            {
                return m_clientSpaceObject as ClientSpaceSimpleObject;
            }
        }
    }
}

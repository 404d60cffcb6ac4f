/*
 * Adds only a typed view over the base LOD controller's client object, returning it as
 * ClientSpaceStation, or null when it is another type.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SpaceStationLODController : SpaceObjectLODController
    {
        public ClientSpaceStation ClientSpaceObject
        {
            get
            {
                return m_clientSpaceObject as ClientSpaceStation;
            }
        }
    }
}

using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.LODSystem;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Proto;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData.Runtime;
using EllaLio.ConfigData;
using SuperScrollView;
using EllaLio.ProjectX.Runtime.R3DLocal;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// LOD controller typed for space stations; only narrows the stored client object to
    /// ClientSpaceStation.
    /// </summary>
    public class SpaceStationLODController : SpaceObjectLODController
    {
        public ClientSpaceStation ClientSpaceObject
        {
            get
            {
                // Null when the stored client object is not a ClientSpaceStation.
                return m_clientSpaceObject as ClientSpaceStation;
            }
        }
    }
}

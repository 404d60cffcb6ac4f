/*
 * Editor description of a stargate in a solar system: position or orbit placement around a
 * reference planet, rotation angles, a template id and the destination solar system id.
 * isWormholeLink is hidden in the Inspector, and NeedReloadSpaceStationRes flags a resource
 * reload. OwnerSolarSystem resolves and caches the SolarSystemDesc on the parent transform.
 */
using System.Diagnostics;
using UnityEngine;

namespace EllaLio.ProjectX.GalaxyEditor
{
    [System.Serializable]
    public class StargateDesc : GalaxyObjectDescBase
    {
        public double PosX;

        public double PosY;

        public double PosZ;

        public int TemplateID;

        public string DestSolarSystemID;

        public string ReferencePlanetID;

        public double OrbitRadius;

        public double AzimuthAngle;

        public double ElevationAngle;

        public float RotationAngleX;

        public float RotationAngleY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool m_needReloadSpaceStationRes = false;
        [HideInInspector]
        public bool isWormholeLink;

        SolarSystemDesc m_ownerSolarSystem;

        public bool NeedReloadSpaceStationRes
        {
            get
            {
                return m_needReloadSpaceStationRes;
            }
            set
            {
                m_needReloadSpaceStationRes = value;
            }
        }

        /// <summary>
        /// Looks up the owner only while nothing is cached; a missing parent yields null and leaves
        /// the cache empty.
        /// </summary>
        public SolarSystemDesc OwnerSolarSystem
        {
            get
            {
                if (m_ownerSolarSystem == null)
                {
                    if (transform.parent == null)
                    {
                        return null;
                    }

                    m_ownerSolarSystem = transform.parent.GetComponent<SolarSystemDesc>();
                }
                return m_ownerSolarSystem;
            }
        }
    }
}

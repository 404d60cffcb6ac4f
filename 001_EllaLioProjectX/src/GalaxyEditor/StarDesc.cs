/*
 * Editor description of a star: age, spectrum ids, brightness, radius, temperature, mass, and
 * resource and template ids. NeedReloadStarRes flags that the star's resource should be reloaded,
 * and OwnerSolarSystem resolves and caches the SolarSystemDesc on the parent transform.
 */
using System.Diagnostics;
using UnityEngine;

namespace EllaLio.ProjectX.GalaxyEditor
{
    public class StarDesc : GalaxyObjectDescBase
    {
        public int StarAge;

        public int SpectrumID;

        public int SubSpectrumID;

        public double Brightness ;     

        public double Radius ;

        public double Temperature; 

        public double Mass;

        public int ResourceId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool m_needReloadStarRes = false;

        SolarSystemDesc m_ownerSolarSystem;

        public bool NeedReloadStarRes
        {
            get
            {
                return m_needReloadStarRes;
            }
            set
            {
                m_needReloadStarRes = value;
            }
        }

        /// <summary>
        /// Returns null without caching when there is no parent; once an owner is found, it is
        /// returned without looking again.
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

        public int TemplateID;
    }
}

using System;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    /// <summary>
    /// Base of the parts a simulated space object is built from (movement, collider). Each module
    /// belongs to the one object it was made for.
    /// </summary>
    [Serializable]
    public abstract class SimObjectModule
    {
        public SimObjectModule(SimSpaceObject owner)
        {
            m_owner = owner;
        }

        public SimSpaceObject Owner
        {
            get { return m_owner; }
        }

        protected SimSpaceObject m_owner;
    }
}

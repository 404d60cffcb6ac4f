using System;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    /// <summary>
    /// The collider part of a simulated object. Its shapes come from the owner's collision
    /// config; the module itself only ties them to the owner.
    /// </summary>
    [Serializable]
    public class SimColliderModule : SimObjectModule
    {
        public SimColliderModule(SimSpaceObject owner)
            : base(owner)
        {
        }
    }
}

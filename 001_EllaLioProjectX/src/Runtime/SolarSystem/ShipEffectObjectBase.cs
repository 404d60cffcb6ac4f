using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The controller of a pooled ship effect object, kept by SpaceEffectManager between uses.
    /// </summary>
    public class ShipEffectObjectBase : MonoBehaviour
    {
        /// <summary>
        /// Removes the effect object for good.
        /// </summary>
        public void Destroy()
        {
            Object.Destroy(gameObject);
        }
    }
}

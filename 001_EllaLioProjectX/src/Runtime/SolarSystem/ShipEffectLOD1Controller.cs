/*
 * Fixes the inherited ship effect LOD level at 1 on construction.
 */
namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipEffectLOD1Controller : ShipEffectLODController
    {
        public ShipEffectLOD1Controller()
        {
            m_LODLevel = 1;
        }
    }
}

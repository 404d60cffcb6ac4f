/*
 * Fixes the inherited ship effect LOD level at 0 on construction.
 */
namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipEffectLOD0Controller : ShipEffectLODController
    {
        public ShipEffectLOD0Controller()
        {
            m_LODLevel=0;
        }
    }
}

/*
 * Fixes the inherited ship effect LOD level at 2 on construction.
 */
namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipEffectLOD2Controller : ShipEffectLODController
    {
        public ShipEffectLOD2Controller()
        {
            m_LODLevel = 2;
        }
    }
}

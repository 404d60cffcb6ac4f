using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// How fast energy comes back from a given energy ratio upwards: the ratio where the band starts
    /// and the factor on the ship's passive recovery.
    /// </summary>
    [Serializable]
    public class ShipEnergyRecoveryModify
    {
        public float m_energyRatio;
        public float m_modifyParam;

        public ShipEnergyRecoveryModify(float energyRatio, float modifyParam)
        {
            m_energyRatio = energyRatio;
            m_modifyParam = modifyParam;
        }
    }
}

using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Tactical equip that restores ship energy when the ship lands a killing hit; the group
    /// cooldown then starts.
    /// </summary>
    [Serializable]
    public abstract class LBTacticalEquipGroupRecoveryEnergyByKillingHitBase : LBTacticalEquipGroupBase
    {
        protected LBTacticalEquipGroupRecoveryEnergyByKillingHitBase(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        /// <summary>
        /// Base value of the energy one killing hit restores, before property modifiers: the first
        /// parameter of the equip config.
        /// </summary>
        public float GetRecoverEnergyBaseValue()
        {
            if (m_confInfo == null || m_confInfo.Params.Count == 0)
            {
                return 0f;
            }
            return m_confInfo.Params[0].Value;
        }
    }
}

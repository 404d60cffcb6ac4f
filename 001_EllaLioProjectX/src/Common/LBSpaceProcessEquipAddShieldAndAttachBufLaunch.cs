/*
 * Keeps a shield recovery amount on an equipment launch process that otherwise behaves like its
 * attach-buff base. A caller stores the amount with SetShieldRecoveryAmount and reads it back with
 * GetShieldRecoveryAmount. ClearProcess sets it back to zero after the base reset, so a cleared
 * instance does not carry an earlier value.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessEquipAddShieldAndAttachBufLaunch : LBSpaceProcessEquipAttachBufLaunch
    {
        protected float m_shieldRecoveryAmount;

        public LBSpaceProcessEquipAddShieldAndAttachBufLaunch(uint startTime, uint instanceId, 
        ILBSpaceTarget srcTarget = null, ILBSpaceTarget destTarget = null,ShipEquipSlotType slotType = ShipEquipSlotType.ShipEquipSlotType_LowEnergyWeapon, int groupIndex = 0, EquipType equipType = EquipType.EquipType_Max, ILBSpaceProcessEquipLaunchSource processSource = null)
            : base(startTime, instanceId, srcTarget, destTarget, slotType, groupIndex,equipType, processSource)
        {
           
        }

        /// <summary>
        /// Passes zero start time and instance id, no targets, the low-energy-weapon slot, group 0
        /// and EquipType_Max, the same defaults the other constructor uses.
        /// </summary>
        public LBSpaceProcessEquipAddShieldAndAttachBufLaunch() : base(0, 0, null, null, ShipEquipSlotType.ShipEquipSlotType_LowEnergyWeapon, 0, EquipType.EquipType_Max, null)
        {
            
        }
        public override void ClearProcess() {
            base.ClearProcess();
            // Runs after the base reset, so the amount is zero whenever the process is cleared.
            m_shieldRecoveryAmount = 0;
        }

        public void SetShieldRecoveryAmount(float shieldRecoveryAmount)
        {
            m_shieldRecoveryAmount = shieldRecoveryAmount;
        }

        public float GetShieldRecoveryAmount()
        {
            return m_shieldRecoveryAmount;
        }
    }
}

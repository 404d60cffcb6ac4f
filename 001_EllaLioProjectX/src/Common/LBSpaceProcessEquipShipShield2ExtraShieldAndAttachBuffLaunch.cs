/*
 * Extends the attach-buff equipment launch with one float percentage. The value is set and read
 * through SetReduceShipShieldPercent and GetReduceShipShieldPercent. ClearProcess resets it to
 * zero after the base reset. Initilze passes all its arguments unchanged to the inherited
 * Initilize, with the same defaults as the full constructor. An instance built with the
 * parameterless constructor can therefore be given real start time, ids, targets and slot later.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessEquipShipShield2ExtraShieldAndAttachBuffLaunch : LBSpaceProcessEquipAttachBufLaunch
    {
        protected float m_reduceShieldPercentForCurr;

        public LBSpaceProcessEquipShipShield2ExtraShieldAndAttachBuffLaunch(uint startTime, uint instanceId, 
        ILBSpaceTarget srcTarget = null, ILBSpaceTarget destTarget = null,ShipEquipSlotType slotType = ShipEquipSlotType.ShipEquipSlotType_LowEnergyWeapon, int groupIndex = 0, EquipType equipType = EquipType.EquipType_Max, ILBSpaceProcessEquipLaunchSource processSource = null)
            : base(startTime, instanceId, srcTarget, destTarget, slotType, groupIndex,equipType, processSource)
        {
        }

        /// <summary>
        /// Passes zero start time and instance id, no targets, the low-energy-weapon slot, group 0
        /// and EquipType_Max.
        /// </summary>
        public LBSpaceProcessEquipShipShield2ExtraShieldAndAttachBuffLaunch() : base(0, 0, null, null, ShipEquipSlotType.ShipEquipSlotType_LowEnergyWeapon, 0, EquipType.EquipType_Max, null)
        {
            
        }

        public void Initilze(uint startTime, uint instanceId,
            ILBSpaceTarget srcTarget = null, ILBSpaceTarget destTarget = null,
            ShipEquipSlotType slotType = ShipEquipSlotType.ShipEquipSlotType_LowEnergyWeapon, int groupIndex = 0,
            EquipType equipType = EquipType.EquipType_Max,
            ILBSpaceProcessEquipLaunchSource processSource = null)
        {
            // Only the base fields are touched here, so the stored percentage keeps whatever value
            // it had.
            Initilize(startTime, instanceId, srcTarget, destTarget, slotType, groupIndex, equipType, processSource);
        }
        public override void ClearProcess() {
            base.ClearProcess();
            // Runs after the base reset, so the percentage is zero whenever the process is
            // cleared.
            m_reduceShieldPercentForCurr = 0;
        }

        public void SetReduceShipShieldPercent(float shiledTranslatePercent)
        {
            // Stored as given, with no clamping or range check, so the caller must supply it in
            // whatever scale its readers expect.
            m_reduceShieldPercentForCurr = shiledTranslatePercent;
        }

        public float GetReduceShipShieldPercent()
        {
            return m_reduceShieldPercentForCurr;
        }
    }
    
}

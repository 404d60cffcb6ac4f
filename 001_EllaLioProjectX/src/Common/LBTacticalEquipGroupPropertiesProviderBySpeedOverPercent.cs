using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Tactical equip whose global properties follow the ship's speed as a percentage of its top speed: 150 means half again as fast as the top speed.
    /// </summary>
    [Serializable]
    public class LBTacticalEquipGroupPropertiesProviderBySpeedOverPercent : LBTacticalEquipGroupPropertiesProviderByValueRangeBase
    {
        public LBTacticalEquipGroupPropertiesProviderBySpeedOverPercent(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool TryGetMeasuredValue(ILBSpaceTarget target, out float value)
        {
            float maxSpeed = m_ownerShip.GetLBBasicCtx().GetShipMaxSpeed();
            value = maxSpeed > 0f ? GetOwnerSpeed() / maxSpeed * 100f : 0f;
            return maxSpeed > 0f;
        }
    }
}

using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Tactical equip whose global properties follow the share of shield the ship has left.
    /// </summary>
    [Serializable]
    public class LBTacticalEquipGroupPropertiesProviderBySelfShield : LBTacticalEquipGroupPropertiesProviderByValueRangeBase
    {
        public LBTacticalEquipGroupPropertiesProviderBySelfShield(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool TryGetMeasuredValue(ILBSpaceTarget target, out float value)
        {
            value = m_ownerShip.GetLBBasicCtx().GetShieldPercent();
            return true;
        }
    }
}

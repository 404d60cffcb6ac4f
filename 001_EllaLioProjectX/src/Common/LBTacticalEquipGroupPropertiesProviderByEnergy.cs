using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Tactical equip whose global properties follow the share of energy the ship has left.
    /// </summary>
    [Serializable]
    public class LBTacticalEquipGroupPropertiesProviderByEnergy : LBTacticalEquipGroupPropertiesProviderByValueRangeBase
    {
        public LBTacticalEquipGroupPropertiesProviderByEnergy(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool TryGetMeasuredValue(ILBSpaceTarget target, out float value)
        {
            value = m_ownerShip.GetLBBasicCtx().GetEnergyPercent();
            return true;
        }
    }
}

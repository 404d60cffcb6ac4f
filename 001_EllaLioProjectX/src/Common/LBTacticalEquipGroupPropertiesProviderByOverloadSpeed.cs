using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Tactical equip whose global properties follow how far the ship flies above its top speed; at or below the top speed the overload is 0.
    /// </summary>
    [Serializable]
    public class LBTacticalEquipGroupPropertiesProviderByOverloadSpeed : LBTacticalEquipGroupPropertiesProviderByValueRangeBase
    {
        public LBTacticalEquipGroupPropertiesProviderByOverloadSpeed(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool TryGetMeasuredValue(ILBSpaceTarget target, out float value)
        {
            value = Math.Max(0f, GetOwnerSpeed() - m_ownerShip.GetLBBasicCtx().GetShipMaxSpeed());
            return true;
        }
    }
}

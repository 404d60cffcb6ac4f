using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Tactical equip whose global properties follow the ship's own speed.
    /// </summary>
    [Serializable]
    public class LBTacticalEquipGroupPropertiesProviderBySpeed : LBTacticalEquipGroupPropertiesProviderByValueRangeBase
    {
        public LBTacticalEquipGroupPropertiesProviderBySpeed(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool TryGetMeasuredValue(ILBSpaceTarget target, out float value)
        {
            value = GetOwnerSpeed();
            return true;
        }
    }
}

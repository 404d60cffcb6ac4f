using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Tactical equip whose global properties follow the speed of the ship's target; without a target ship the factor below the range applies.
    /// </summary>
    [Serializable]
    public class LBTacticalEquipGroupPropertiesProviderByTargetSpeed : LBTacticalEquipGroupPropertiesProviderByValueRangeBase
    {
        public LBTacticalEquipGroupPropertiesProviderByTargetSpeed(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool TryGetMeasuredValue(ILBSpaceTarget target, out float value)
        {
            value = 0f;
            if (!(target is ILBInSpaceShip))
            {
                return false;
            }
            value = GetSpeed(target);
            return true;
        }
    }
}

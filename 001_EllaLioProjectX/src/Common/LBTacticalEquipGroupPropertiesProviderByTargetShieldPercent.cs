using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Tactical equip whose global properties follow the share of shield the ship's target has left; without a target ship the factor below the range applies.
    /// </summary>
    [Serializable]
    public class LBTacticalEquipGroupPropertiesProviderByTargetShieldPercent : LBTacticalEquipGroupPropertiesProviderByValueRangeBase
    {
        public LBTacticalEquipGroupPropertiesProviderByTargetShieldPercent(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool TryGetMeasuredValue(ILBSpaceTarget target, out float value)
        {
            value = 0f;
            ILBInSpaceShip targetShip = target as ILBInSpaceShip;
            if (targetShip == null)
            {
                return false;
            }
            value = targetShip.GetLBBasicCtx().GetShieldPercent();
            return true;
        }
    }
}

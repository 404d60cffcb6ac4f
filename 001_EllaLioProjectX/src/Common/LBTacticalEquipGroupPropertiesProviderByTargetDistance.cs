using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Tactical equip whose global properties follow the distance to the ship's target; without a target the factor below the range applies.
    /// </summary>
    [Serializable]
    public class LBTacticalEquipGroupPropertiesProviderByTargetDistance : LBTacticalEquipGroupPropertiesProviderByValueRangeBase
    {
        public LBTacticalEquipGroupPropertiesProviderByTargetDistance(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool TryGetMeasuredValue(ILBSpaceTarget target, out float value)
        {
            value = 0f;
            if (target == null)
            {
                return false;
            }
            value = m_ownerShip.GetLBSpaceObject().GetDistanceToTarget(target);
            return true;
        }
    }
}

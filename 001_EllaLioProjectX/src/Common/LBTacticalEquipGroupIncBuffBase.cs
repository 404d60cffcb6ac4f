using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Tactical equip that stacks a buf level by level (an "inc buf"): every trigger adds one level
    /// to the buf group of the first buf in the equip config, up to the group's top level.
    /// </summary>
    [Serializable]
    public abstract class LBTacticalEquipGroupIncBuffBase : LBTacticalEquipGroupBase
    {
        protected LBTacticalEquipGroupIncBuffBase(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        /// <summary>
        /// Base value of the effect one level of the stacked buf gives, before property modifiers:
        /// the first parameter of the equip config.
        /// </summary>
        public float GetIncBufEffectBaseValue()
        {
            if (m_confInfo == null || m_confInfo.Params.Count == 0)
            {
                return 0f;
            }
            return m_confInfo.Params[0].Value;
        }
    }
}

using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Super equip that restores ship energy once per launch and attaches bufs to the owner ship.
    /// The amount restored is the first parameter of the running info picked for the captain's
    /// driving licence level.
    /// </summary>
    [Serializable]
    public abstract class LBSuperEquipGroupAddEnergyAndAttachBufBase : LBSuperEquipGroupBase
    {
        protected LBSuperEquipGroupAddEnergyAndAttachBufBase(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        /// <summary>
        /// Base value of the energy restored by one launch, before property modifiers; 0 when the
        /// running info has no parameter.
        /// </summary>
        public float GetEnergyOnceRecoveryBaseValue()
        {
            if (m_runningInfo == null || m_runningInfo.Params == null || m_runningInfo.Params.Count == 0)
            {
                return 0f;
            }
            return m_runningInfo.Params[0].Value;
        }
    }
}

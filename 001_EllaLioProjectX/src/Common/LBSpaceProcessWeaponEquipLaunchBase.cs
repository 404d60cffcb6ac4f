/*
 * Serves as the base for weapon equip launches, adding a weapon group id and energy and fuel costs
 * to LBSpaceProcess. The group index is stored as a byte, so values outside 0 to 255 are
 * truncated; 300 becomes 44. The costs are set only through their setters, Initilize leaves them
 * alone, and only ClearProcess zeroes them.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBSpaceProcessWeaponEquipLaunchBase
        : LBSpaceProcess
    {
        protected byte m_weaponGroupId;
        protected ushort m_costEnergy;
        protected ushort m_costFuel;

        public LBSpaceProcessWeaponEquipLaunchBase(uint startTime, uint instanceId, LBSpaceProcessType type,
            ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, int groupIndex, ILBSpaceProcessSource processSource)
            : base(startTime, instanceId, type, srcTarget, destTarget, processSource)
        {
            m_weaponGroupId = (byte)groupIndex;
        }

        public void Initilize(uint startTime, uint instanceId, LBSpaceProcessType type,
            ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, int groupIndex, ILBSpaceProcessSource processSource)
        {
            // Calls the inherited six-argument Initilize to set times, id, type, targets and
            // source.
            Initilize(startTime, instanceId, type, srcTarget, destTarget, processSource);
            m_weaponGroupId = (byte)groupIndex;
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            m_weaponGroupId = 0;
            m_costFuel = 0;
            m_costEnergy = 0;
        }

        public virtual byte GetWeaponGroupIndex()
        {
            return m_weaponGroupId;
        }

        public void SetCostEnergy(ushort costEnergy)
        {
            m_costEnergy = costEnergy;
        }

        public ushort GetCostEnergy()
        {
            return m_costEnergy;
        }

        public void SetCostFuel(ushort costFuel)
        {
            m_costFuel = costFuel;
        }

        public ushort GetCostFuel()
        {
            return m_costFuel;
        }
    }
}

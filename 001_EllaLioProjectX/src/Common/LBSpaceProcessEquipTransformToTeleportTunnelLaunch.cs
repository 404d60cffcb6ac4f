/*
 * Describes a duration-based equipment launch whose process type is fixed to
 * TransformToTeleportTunnel, with no destination target and one list of buff ids for the launcher
 * itself. Both constructors and ClearProcess install a fresh empty list, and SetAttachBufList
 * never stores null, so GetAttach2SelfBufList never returns null. Nothing else is added to the
 * duration base.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessEquipTransformToTeleportTunnelLaunch : LBSpaceProcessEquipLaunchWithDurationBase
    {
        protected List<int> m_attach2SelfBufList;

        /// <summary>
        /// There is no destination parameter: the base gets null for it, and the process type is
        /// fixed here.
        /// </summary>
        public LBSpaceProcessEquipTransformToTeleportTunnelLaunch(uint startTime, uint instanceId, uint duration, ILBSpaceTarget srcTarget, ShipEquipSlotType slotType,int groupIndex, EquipType equipType, ILBSpaceProcessEquipLaunchSource processSource = null) 
            : base(startTime, instanceId, duration, LBSpaceProcessType.TransformToTeleportTunnel, srcTarget, null,slotType, groupIndex,equipType, processSource)
        {
            m_attach2SelfBufList = new List<int>();
        }

        public LBSpaceProcessEquipTransformToTeleportTunnelLaunch() : base(0, 0, 0, LBSpaceProcessType.TransformToTeleportTunnel, null, null, ShipEquipSlotType.ShipEquipSlotType_LowEnergyWeapon, 0, EquipType.EquipType_Max, null)
        {
            m_attach2SelfBufList = new List<int>();
        }
        
        public override void ClearProcess() {
            base.ClearProcess();
            // A new list is made rather than the old one cleared, so a list handed out earlier is
            // left untouched.
            m_attach2SelfBufList = new List<int>();
        }
        /// <summary>
        /// A null argument leaves the list empty. A non-null argument is stored by reference; the
        /// list held before the call is left as it is.
        /// </summary>
        public void SetAttachBufList(List<int> bufList)
        {
            m_attach2SelfBufList = new List<int>();
            if (bufList != null)
            {
                m_attach2SelfBufList = bufList;
            }
        }
        /// <summary>
        /// Returns the stored list itself, not a copy, so changes made through it alter this
        /// process's list.
        /// </summary>
        public List<int> GetAttach2SelfBufList()
        {
            return m_attach2SelfBufList;
        }
    }
}

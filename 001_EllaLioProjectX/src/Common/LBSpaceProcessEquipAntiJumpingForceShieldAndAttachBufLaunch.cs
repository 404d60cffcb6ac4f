/*
 * Describes an equipment launch with a duration that holds two lists of buff ids, one for the
 * target and one for the launcher itself. The process type is fixed to
 * AntiJumpingForceShieldAndAttachBufLaunch, and the destination target passed to the base is
 * always null. Both constructors and ClearProcess install fresh empty lists, and SetAttachBufList
 * never stores null, so neither getter returns null. SetAttachBufList replaces both lists in one
 * call.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessEquipAntiJumpingForceShieldAndAttachBufLaunch : LBSpaceProcessEquipLaunchWithDurationBase
    {
        protected List<int> m_attach2TargetBufList;
        protected List<int> m_attach2SelfBufList;
        
        /// <summary>
        /// There is no destination parameter: the base gets null for it, and the process type is
        /// fixed here rather than supplied by the caller.
        /// </summary>
        public LBSpaceProcessEquipAntiJumpingForceShieldAndAttachBufLaunch(uint startTime, uint instanceId, uint duration, ILBSpaceTarget srcTarget,ShipEquipSlotType slotType,int groupIndex, EquipType equipType, ILBSpaceProcessEquipLaunchSource processSource = null) 
            : base(startTime, instanceId, duration, LBSpaceProcessType.AntiJumpingForceShieldAndAttachBufLaunch, srcTarget, null,slotType,groupIndex, equipType, processSource)
        {
            m_attach2TargetBufList = new List<int>();
            m_attach2SelfBufList = new List<int>();
        }

        public LBSpaceProcessEquipAntiJumpingForceShieldAndAttachBufLaunch() : base(0, 0, 0, LBSpaceProcessType.AntiJumpingForceShieldAndAttachBufLaunch, null, null,ShipEquipSlotType.ShipEquipSlotType_LowEnergyWeapon,0, EquipType.EquipType_Max, null)
        {
            m_attach2TargetBufList = new List<int>();
            m_attach2SelfBufList = new List<int>();
        }
        
        public override void ClearProcess() {
            base.ClearProcess();
            // New lists are made rather than cleared, so a list handed out earlier by a getter or
            // passed to SetAttachBufList is left untouched.
            m_attach2TargetBufList = new List<int>();
            m_attach2SelfBufList = new List<int>();
        }
        public void SetAttachBufList(List<int> bufList,List<int> selfBufList)
        {
            // Start from fresh empty lists, so a list handed in by an earlier call is left as it is.
            m_attach2TargetBufList = new List<int>();
            m_attach2SelfBufList = new List<int>();
            // A null argument leaves that list empty. A non-null one is kept by reference, so
            // later changes the caller makes to it show through the getters.
            if (bufList != null)
            {
                this.m_attach2TargetBufList = bufList;
            }
            if (selfBufList != null)
            {
                this.m_attach2SelfBufList = selfBufList;
            }
        }
        /// <summary>
        /// Returns the stored list itself, not a copy, so edits by the receiver change this
        /// process's list.
        /// </summary>
        public List<int> GetAttach2TargetBufList() {
            return m_attach2TargetBufList;
        }
        public List<int> GetAttach2SelfBufList()
        {
            return m_attach2SelfBufList;
        }
    }
}

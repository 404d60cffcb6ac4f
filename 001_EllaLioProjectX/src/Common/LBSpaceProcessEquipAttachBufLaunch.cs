/*
 * Models a one-shot equipment launch that applies buffs. Callers fill in buff IDs and the object
 * IDs of targets, the inherited Tick runs the charge countdown, and OnEquipFire hands the process
 * to its launch source and ends it at once. Each constructor and method first checks its own
 * static DelegateBridge field: a method whose bridge is set runs only the bridge call, while a
 * constructor runs it after its own field setup. Instances can be reused, since ClearProcess drops
 * the buff list and empties the target list, and Initilize re-applies the base settings with this
 * process type fixed.
 */
using EllaLio.ConfigData;
using IL;

namespace EllaLio.ProjectX.Common
{
    [System.Serializable]
    public class LBSpaceProcessEquipAttachBufLaunch : LBSpaceProcessEquipLaunchBase
    {
        /// <summary>
        /// Buff IDs to apply. It may be the caller's own list, passed through the List overload of
        /// SetBufListInfo, and it is null before any set and after ClearProcess, so readers of
        /// GetBufList must handle null.
        /// </summary>
        protected System.Collections.Generic.List<int> m_bufList;
        /// <summary>
        /// Object IDs of targets, not target references. The list is created once per instance and
        /// only emptied afterward, so the default path of GetAttachBufTarget does not return null.
        /// </summary>
        protected System.Collections.Generic.List<uint> m_attachBufTargetList;
        private static DelegateBridge _c__Hotfix_ctor_1;
        private static DelegateBridge _c__Hotfix_ctor_0;
        private static DelegateBridge __Hotfix_Initilize;
        private static DelegateBridge __Hotfix_ClearProcess;
        private static DelegateBridge __Hotfix_SetBufListInfo_0;
        private static DelegateBridge __Hotfix_SetBufListInfo_1;
        private static DelegateBridge __Hotfix_GetBufList;
        private static DelegateBridge __Hotfix_SetAttachBufTargetList;
        private static DelegateBridge __Hotfix_GetAttachBufTarget;
        private static DelegateBridge __Hotfix_AddAttachBufTarget;
        private static DelegateBridge __Hotfix_OnEquipFire;
        /// <summary>
        /// The process type is fixed to EquipAttachBufLaunch, and the target list is built before
        /// the bridge call so a bridge can see it.
        /// </summary>
        public LBSpaceProcessEquipAttachBufLaunch(uint startTime, uint instanceId, ILBSpaceTarget srcTarget = null, ILBSpaceTarget destTarget = null, ShipEquipSlotType slotType = ShipEquipSlotType.Weapon0, int groupIndex = 0, EquipType equipType = EquipType.EquipType_Max, ILBSpaceProcessEquipLaunchSource processSource = null)
            : base(startTime, instanceId, LBSpaceProcessType.EquipAttachBufLaunch, srcTarget, destTarget, slotType, groupIndex, equipType, processSource)
        {
            this.m_attachBufTargetList = new System.Collections.Generic.List<uint>();
            DelegateBridge _c__Hotfix_ctor_s = _c__Hotfix_ctor_1;
            if (_c__Hotfix_ctor_s != null)
            {
                _c__Hotfix_ctor_s.__Gen_Delegate_Imp2665(this, startTime, instanceId, srcTarget, destTarget, slotType, groupIndex, equipType, processSource);
            }
        }

        /// <summary>
        /// Zero start time and instance ID, no targets and EquipType_Max; Initilize can set real
        /// values later on the same instance.
        /// </summary>
        public LBSpaceProcessEquipAttachBufLaunch()
            : base(0, 0, LBSpaceProcessType.EquipAttachBufLaunch, null, null, ShipEquipSlotType.Weapon0, 0, EquipType.EquipType_Max, null)
        {
            this.m_attachBufTargetList = new System.Collections.Generic.List<uint>();
            DelegateBridge _c__Hotfix_ctor_s = _c__Hotfix_ctor_0;
            if (_c__Hotfix_ctor_s != null)
            {
                _c__Hotfix_ctor_s.__Gen_Delegate_Imp1(this);
            }
        }

        /// <summary>
        /// Only calls the base initializer with EquipAttachBufLaunch and leaves the buff and target
        /// lists alone, so call ClearProcess first when reusing an instance that holds old data.
        /// </summary>
        public void Initilize(uint startTime, uint instanceId, ILBSpaceTarget srcTarget = null, ILBSpaceTarget destTarget = null, ShipEquipSlotType slotType = ShipEquipSlotType.Weapon0, int groupIndex = 0, EquipType equipType = EquipType.EquipType_Max, ILBSpaceProcessEquipLaunchSource processSource = null)
        {
            DelegateBridge _c__Hotfix_Initilize = __Hotfix_Initilize;
            if (_c__Hotfix_Initilize != null)
            {
                _c__Hotfix_Initilize.__Gen_Delegate_Imp2665(this, startTime, instanceId, srcTarget, destTarget, slotType, groupIndex, equipType, processSource);
            }
            else
            {
                base.Initilize(startTime, instanceId, LBSpaceProcessType.EquipAttachBufLaunch, srcTarget, destTarget, slotType, groupIndex, equipType, processSource);
            }
        }

        public override void ClearProcess()
        {
            DelegateBridge _c__Hotfix_ClearProcess = __Hotfix_ClearProcess;
            if (_c__Hotfix_ClearProcess != null)
            {
                _c__Hotfix_ClearProcess.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.ClearProcess();
                // Nulled rather than cleared because it may be the caller's list from
                // SetBufListInfo; clearing it would empty the caller's list too.
                this.m_bufList = null;
                // The target list is owned here, because SetAttachBufTargetList copies into it, so
                // it is emptied and kept for reuse.
                this.m_attachBufTargetList.Clear();
            }
        }

        public void SetBufListInfo(System.Collections.Generic.List<int> bufList)
        {
            DelegateBridge _c__Hotfix_SetBufListInfo_0 = __Hotfix_SetBufListInfo_0;
            if (_c__Hotfix_SetBufListInfo_0 != null)
            {
                _c__Hotfix_SetBufListInfo_0.__Gen_Delegate_Imp5(this, bufList);
            }
            else
            {
                // Keeps the reference, not a copy, so later changes the caller makes to bufList
                // show up in GetBufList. A null argument leaves the list null.
                this.m_bufList = bufList;
            }
        }

        public void SetBufListInfo(params int[] bufList)
        {
            DelegateBridge _c__Hotfix_SetBufListInfo_1 = __Hotfix_SetBufListInfo_1;
            if (_c__Hotfix_SetBufListInfo_1 != null)
            {
                _c__Hotfix_SetBufListInfo_1.__Gen_Delegate_Imp312(this, bufList);
            }
            else
            {
                // Copies the array into a fresh list, so later edits to the array have no effect.
                // Calling with no arguments gives an empty list, while an explicit null array
                // makes the List constructor throw ArgumentNullException.
                this.m_bufList = new System.Collections.Generic.List<int>(bufList);
            }
        }

        public System.Collections.Generic.List<int> GetBufList()
        {
            DelegateBridge _c__Hotfix_GetBufList = __Hotfix_GetBufList;
            // Returns the stored list itself, which may be null or shared with the caller.
            return _c__Hotfix_GetBufList != null ? _c__Hotfix_GetBufList.__Gen_Delegate_Imp983(this) : this.m_bufList;
        }

        public void SetAttachBufTargetList(System.Collections.Generic.List<uint> targetList)
        {
            DelegateBridge _c__Hotfix_SetAttachBufTargetList = __Hotfix_SetAttachBufTargetList;
            if (_c__Hotfix_SetAttachBufTargetList != null)
            {
                _c__Hotfix_SetAttachBufTargetList.__Gen_Delegate_Imp5(this, targetList);
            }
            else
            {
                // Clear then AddRange copies the IDs into the owned list and replaces earlier
                // ones. A null targetList makes AddRange throw after the old IDs are already gone.
                this.m_attachBufTargetList.Clear();
                this.m_attachBufTargetList.AddRange(targetList);
            }
        }

        public System.Collections.Generic.List<uint> GetAttachBufTarget()
        {
            DelegateBridge _c__Hotfix_GetAttachBufTarget = __Hotfix_GetAttachBufTarget;
            // Returns the live internal list, so edits by the caller change this process's
            // targets.
            return _c__Hotfix_GetAttachBufTarget != null ? _c__Hotfix_GetAttachBufTarget.__Gen_Delegate_Imp1912(this) : this.m_attachBufTargetList;
        }

        public void AddAttachBufTarget(ILBSpaceTarget target)
        {
            DelegateBridge _c__Hotfix_AddAttachBufTarget = __Hotfix_AddAttachBufTarget;
            if (_c__Hotfix_AddAttachBufTarget != null)
            {
                _c__Hotfix_AddAttachBufTarget.__Gen_Delegate_Imp5(this, target);
            }
            else
            {
                // Stores only the target's object ID. Adding the same target twice gives two
                // entries, and a null target throws NullReferenceException.
                this.m_attachBufTargetList.Add(target.GetObjectId());
            }
        }

        /// <summary>
        /// Reached from the inherited Tick once the charge ends, or on the first Tick when there is
        /// no charge time. The direct cast of the source throws InvalidCastException if the source
        /// has another type.
        /// </summary>
        protected override void OnEquipFire(uint currTime)
        {
            DelegateBridge _c__Hotfix_OnEquipFire = __Hotfix_OnEquipFire;
            if (_c__Hotfix_OnEquipFire != null)
            {
                _c__Hotfix_OnEquipFire.__Gen_Delegate_Imp186(this, currTime);
            }
            else
            {
                ((ILBSpaceProcessEquipLaunchSource)this.m_processSource).OnProcessFire(this);
                // Ending right after the source handles the fire means this launch lasts only
                // until its fire moment.
                base.OnProcessEnd();
            }
        }
    }
}

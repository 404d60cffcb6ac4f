/*
 * Carries the data of a super-slot equipment's area launch: extra damage entries, buff ids, a list
 * of target ids, and an energy cost for the targets that is either a flat amount or a percentage.
 * Both constructors and Initilize fix the slot to ShipEquipSlotType_Super, the group index to 0
 * and the destination target to null. When the equipment fires, OnEquipFire hands the whole
 * process to its launch source through OnProcessFire and then ends the process, so the source
 * reads the stored fields during that call. ClearProcess drops the buff and target lists, zeroes
 * the cost and empties the damage list in place.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LBSpaceProcessSuperEquipAoeLaunch : LBSpaceProcessEquipLaunchWithDamageBase
    {
        protected List<LBBulletDamageInfo> m_extraDamageInfoList;

        public List<int> m_bufIdList;

        public List<uint> m_targetList;

        /// <summary>
        /// Read together with m_isTargetEnergyCostByPercent, which tells whether this is a
        /// percentage or a flat amount.
        /// </summary>
        public float m_targetEnergyCost;

        public bool m_isTargetEnergyCostByPercent;

        public LBSpaceProcessSuperEquipAoeLaunch(uint startTime, uint instanceId, LBSpaceProcessType processType,
            ILBSpaceTarget srcTarget = null, 
            EquipType equipType = EquipType.EquipType_Max, ILBSpaceProcessEquipLaunchSource processSource = null)
            : base(startTime, instanceId, processType, srcTarget, null,ShipEquipSlotType.ShipEquipSlotType_Super,0,equipType, processSource)
        { }

        public LBSpaceProcessSuperEquipAoeLaunch() : base(0, 0, LBSpaceProcessType.SuperEquipAoeLaunch, null, null, ShipEquipSlotType.ShipEquipSlotType_Super, 0, EquipType.EquipType_Max, null)
        {
            
        }

        public void Initilize(uint startTime, uint instanceId, LBSpaceProcessType processType,
              ILBSpaceTarget srcTarget = null, 
              EquipType equipType = EquipType.EquipType_Max, ILBSpaceProcessEquipLaunchSource processSource = null)
        {
            // Forwards to the base overload with the same fixed super slot, group 0 and null
            // destination that the constructors use.
            Initilize(startTime, instanceId, processType, srcTarget, null, ShipEquipSlotType.ShipEquipSlotType_Super, 0, equipType, processSource);
        }

        public void SetDamageInfoList(List<LBBulletDamageInfo> damageInfoList)
        {
            // A null list is ignored, so the list already held stays in place.
            if (damageInfoList != null)
            {
                m_extraDamageInfoList = damageInfoList;
            }
        }
        
        public List<LBBulletDamageInfo> GetDamageInfoList()
        {
            return m_extraDamageInfoList;
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            m_bufIdList = null;
            m_targetList = null;
            m_targetEnergyCost = 0;
            m_isTargetEnergyCostByPercent = false;
            // The list is emptied rather than dropped, so anyone holding the list from
            // GetDamageInfoList sees it emptied.
            if (m_extraDamageInfoList != null)
            {
                m_extraDamageInfoList.Clear();
            }
        }


        public void SetBufId(List<int> bufIdList)
        {
            m_bufIdList = bufIdList;
        }
        public void SetTargetCostEnergy(float energy,bool isCostByPercent)
        {
            m_targetEnergyCost = energy;
            m_isTargetEnergyCostByPercent = isCostByPercent;
        }

        public void SetTargetList(List<uint> targetList)
        {
            // Copies the ids into a new list, so later changes to the caller's list do not reach
            // this process.
            m_targetList = new List<uint>();
            m_targetList.AddRange(targetList);
        }

        public void AddTarget(uint target)
        {
            // The list is created on first use, because the constructors and ClearProcess leave it
            // null.
            if (m_targetList == null)
            {
                m_targetList = new List<uint>();
            }

            m_targetList.Add(target);
        }

        protected override void OnEquipFire(uint currTime)
        {
            ((ILBSpaceProcessEquipLaunchSource)m_processSource).OnProcessFire(this);
            // The process ends within the same call, right after the source has handled the fire.
            OnProcessEnd();
        }
    }


    /// <summary>
    /// Holds its own copy of a target id list, filled the same way SetTargetList fills the class
    /// field.
    /// </summary>
    public struct StructProcessSuperEquipAoeLaunch
    {
        public List<uint> m_targetList;

        public StructProcessSuperEquipAoeLaunch(List<uint> targetList)
        {
            m_targetList = new List<uint>();
            m_targetList.AddRange(targetList);
        }
    }
}

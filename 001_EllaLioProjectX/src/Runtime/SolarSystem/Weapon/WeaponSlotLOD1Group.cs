using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem.Weapon
{
    /// <summary>
    /// The weapon slots of one weapon group of a ship model: its logic slots, their real mounts
    /// (with the group's weapon model placed on them where the ship shows weapons), and where
    /// each unit of a volley launches from. Units are numbered wave by wave; within a wave they
    /// go round the used logic slots.
    /// </summary>
    public class WeaponSlotLOD1Group
    {
        protected int m_groupIndex;
        protected int m_usedSlotCount;
        protected int m_unitCount;
        protected int m_waveCount;
        protected List<LogicWeaponSlot> m_logicWeaponSlotList = new List<LogicWeaponSlot>();
        protected Transform m_weaponOwnerRoot;
        protected BulletTargetProviderWarpper m_traceTarget;

        public List<LogicWeaponSlot> LogicWeaponSlotList
        {
            get { return m_logicWeaponSlotList; }
        }

        public void SetWeaponOwnerRoot(Transform weaponOwnerRoot)
        {
            m_weaponOwnerRoot = weaponOwnerRoot;
        }

        public void SetTraceTarget(BulletTargetProviderWarpper traceTarget)
        {
            m_traceTarget = traceTarget;
        }

        /// <summary>
        /// Builds the group's logic slots from the ship's weapon group description. Where the ship
        /// shows the weapon, a copy of the group's weapon model is placed on each mount and added
        /// to weaponGoList.
        /// </summary>
        public virtual void Initial(WeaponSlotGroupConstructInfo creatorInfo, IWeaponOwnerProvider ownerProvider,
            List<GameObject> weaponGoList = null)
        {
            m_groupIndex = creatorInfo.GroupIndex;
            m_usedSlotCount = creatorInfo.UsedLogicWeaponSlotCount;
            m_unitCount = creatorInfo.UnitCount;
            m_waveCount = creatorInfo.WaveCount;
            if (m_weaponOwnerRoot == null)
            {
                m_weaponOwnerRoot = ownerProvider.GetWeaponOwnerRoot();
            }

            for (int i = 0; i < creatorInfo.UsedLogicWeaponSlotCount; i++)
            {
                int slotIndex = i + creatorInfo.StartLogicWeaponIndex;
                var logicSlot = new LogicWeaponSlot();
                logicSlot.LogicWeaponSlotIndex = slotIndex;
                m_logicWeaponSlotList.Add(logicSlot);
                if (!ownerProvider.IsLogicWeaponSlotWithIndexExist(m_groupIndex, slotIndex))
                {
                    continue;
                }
                bool isCreateVisibleObject;
                List<GameObject> realSlots = ownerProvider.GetRealSlotsByLogicWeaponSlotIndex(m_groupIndex, slotIndex, out isCreateVisibleObject);
                if (realSlots == null)
                {
                    continue;
                }
                foreach (GameObject slot in realSlots)
                {
                    if (slot == null)
                    {
                        continue;
                    }
                    GameObject mountRoot = slot;
                    PrefabWeaponDesc weaponDesc = null;
                    if (isCreateVisibleObject && creatorInfo.WeaponLODPrefab != null)
                    {
                        GameObject weaponObject = Object.Instantiate(creatorInfo.WeaponLODPrefab);
                        weaponObject.transform.SetParent(slot.transform, false);
                        weaponObject.transform.localScale = weaponObject.transform.localScale * ownerProvider.GetShipWeaponScale();
                        weaponObject.layer = slot.layer;
                        if (weaponGoList != null)
                        {
                            weaponGoList.Add(weaponObject);
                        }
                        weaponDesc = weaponObject.GetComponent<PrefabWeaponDesc>();
                        mountRoot = weaponObject;
                    }
                    var realSlot = new RealWeaponSlot();
                    realSlot.Initial(mountRoot, creatorInfo.UnitCount, weaponDesc);
                    logicSlot.RealWeaponSlotList.Add(realSlot);
                }
            }
        }

        /// <summary>
        /// Where the unit launches from: a launch point of its logic slot's mount facing the trace
        /// target, else the owner's root.
        /// </summary>
        public virtual Transform GetLaunchLocationGameObject(int unitIndex)
        {
            CalcSlotIndexInfoByUnitIndex(unitIndex, out var _, out var logicSlotIndex, out var realSlotIndex);
            if (m_logicWeaponSlotList == null || logicSlotIndex >= m_logicWeaponSlotList.Count)
            {
                return m_weaponOwnerRoot;
            }
            Vector3 targetLocation = m_traceTarget != null ? m_traceTarget.GetWorldTargetLocation() : Vector3.zero;
            Transform launchLocation = m_logicWeaponSlotList[logicSlotIndex].GetLaunchLocationGameObject(realSlotIndex, targetLocation);
            return launchLocation != null ? launchLocation : m_weaponOwnerRoot;
        }

        /// <summary>
        /// Splits a unit number into its wave, its logic slot (units of a wave go round the used
        /// slots) and the count of units of the wave fired from that slot before it. E.g. with 4
        /// units a wave and 2 used slots, unit 7 is wave 1, slot 1, shot 1.
        /// </summary>
        protected void CalcSlotIndexInfoByUnitIndex(int unitIndex, out int waveIndex, out int logicSlotIndex, out int realSlotIndex)
        {
            int unitCount = m_unitCount > 0 ? m_unitCount : 1;
            int slotCount = m_usedSlotCount > 0 ? m_usedSlotCount : 1;
            waveIndex = unitIndex / unitCount;
            int unitInWave = unitIndex % unitCount;
            logicSlotIndex = unitInWave % slotCount;
            realSlotIndex = unitInWave / slotCount;
        }
    }
}

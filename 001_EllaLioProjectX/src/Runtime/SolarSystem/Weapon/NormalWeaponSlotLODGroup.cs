/*
 * Builds the logic and real weapon slots of a normal weapon and finds the transform a given unit
 * fires from. Initial makes one LogicWeaponSlot per used slot and fills it with a RealWeaponSlot
 * for every non-null bone the owner returns. GetLaunchLocationGameObject uses the base class to
 * map a unit index to a logic and real slot, and falls back to the owner root whenever no
 * transform can be resolved.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem.Weapon
{
    public class NormalWeaponSlotLODGroup : WeaponSlotLOD1Group
    {
        public override void Initial(WeaponSlotGroupConstructInfo creatorInfo, IWeaponOwnerProvider ownerProvider,
            List<GameObject> weaponGoList = null)
        {
            m_usedSlotCount = creatorInfo.UsedLogicWeaponSlotCount;
            m_unitCount = creatorInfo.UnitCount;
            m_waveCount = creatorInfo.WaveCount;

            var normalWeaponDesc = ownerProvider.GetPrefabNormalWeaponDesc();

            // The counts above are stored even when there is no descriptor, but no slots are
            // created then.
            if (normalWeaponDesc == null)
            {
                return;
            }

            for (var i = 0; i < creatorInfo.UsedLogicWeaponSlotCount; i++)
            {
                var logicSlot = new LogicWeaponSlot();
                LogicWeaponSlotList.Add(logicSlot);
                // Indices are offset by StartLogicWeaponIndex, e.g. a start of 4 with 3 used slots
                // gives 4, 5 and 6, and these offset indices are what the owner is asked about.
                logicSlot.LogicWeaponSlotIndex = i + creatorInfo.StartLogicWeaponIndex;
                var realSlots = ownerProvider.GetRealSlotsByNormalWeaponSlotIndex(logicSlot.LogicWeaponSlotIndex);

                foreach (var slot in realSlots)
                {
                    if (slot != null)
                    {
                        var realSlot = new RealWeaponSlot();
                        logicSlot.RealWeaponSlotList.Add(realSlot);
                        realSlot.InitialNormalWeaponSlot(slot, creatorInfo.UnitCount, normalWeaponDesc);
                    }
                }
            }
        }

        public override Transform GetLaunchLocationGameObject(int unitIndex)
        {
            CalcSlotIndexInfoByUnitIndex(unitIndex, out var _, out var logicSlotIndex, out var realSlotIndex);

            // A missing slot list or an out-of-range logic index returns the owner root instead of
            // throwing.
            if (m_logicWeaponSlotList == null || logicSlotIndex >= m_logicWeaponSlotList.Count)
            {
                return m_weaponOwnerRoot;
            }

            var logicSlot = m_logicWeaponSlotList[logicSlotIndex];
            var launchLocationGameObject = logicSlot.GetLaunchLocationGameObject(realSlotIndex, m_traceTarget.GetWorldTargetLocation());

            if (launchLocationGameObject == null)
            {
                launchLocationGameObject = m_weaponOwnerRoot;
            }

            return launchLocationGameObject;
        }
    }
}

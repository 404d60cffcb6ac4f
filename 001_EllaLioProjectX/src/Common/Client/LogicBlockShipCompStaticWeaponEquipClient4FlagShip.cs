/*
 * Weapon-equipment component for a static flagship, whose equipment is removed through the guild
 * item store. Destroying equipment removes one unit per occupied low slot group from that store.
 * Every high, middle and low slot group is given a fake in-space group, each initialized as soon
 * as it is created.
 */
using System;
using UnityEngine;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    // 静态旗舰武备模块
    [Serializable]
    public class LogicBlockShipCompStaticWeaponEquipClient4FlagShip : LogicBlockShipCompStaticWeaponEquipClient
    {   
        public LogicBlockShipCompStaticWeaponEquipClient4FlagShip()
        {
        }

        /// <summary>
        /// Visits only the low slot groups and removes one unit from the guild store for each.
        /// </summary>
        public override void DestoryAllShipEquip(OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None)
        {
            foreach (var group in m_lowSlotGroupList)
            {
                int index = group.GetEquipedItemStoreIndex();
                // A negative index means the group holds no stored item, so nothing is removed for
                // it.
                if (index < 0)
                {
                    continue;
                }
                // The owner is cast to a flagship, and its guild store to the client
                // item-operation interface.
                var guildItemOperation = (m_ownerShip as ILBStaticFlagShip).GetGuildItemStore() as IGuildItemStoreItemOperationClient;
                guildItemOperation.RemoveGuildStoreItemByIndex(index, 1);
            }
        }

        protected override void InitFakeInSpaceWeaponEquipGroups()
        {
            foreach (var group in m_highSlotGroupList)
            {
                // Each group's fake in-space group is bound to the owner and to that group, then
                // initialized at once.
                group.InSpaceGroup = new LBFakeInspaceWeaponEquipGroup(m_ownerShip, group);
                group.InSpaceGroup.Initialize();
            }

            foreach (var group in m_middleSlotGroupList)
            {
                group.InSpaceGroup = new LBFakeInspaceWeaponEquipGroup(m_ownerShip, group);
                group.InSpaceGroup.Initialize();
            }

            foreach (var group in m_lowSlotGroupList)
            {
                group.InSpaceGroup = new LBFakeInspaceWeaponEquipGroup(m_ownerShip, group);
                group.InSpaceGroup.Initialize();
            }
        }
    }
}

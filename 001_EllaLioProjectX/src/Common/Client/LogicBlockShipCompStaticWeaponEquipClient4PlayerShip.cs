/*
 * Weapon-equipment component for a static player ship, whose fitted items sit in the player's item
 * store. Destroying equipment deletes the stored item of every slot group with a nonnegative store
 * index.
 */
using System;
using UnityEngine;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    // 静态游戏玩家舰船武备模块
    [Serializable]
    public class LogicBlockShipCompStaticWeaponEquipClient4PlayerShip : LogicBlockShipCompStaticWeaponEquipClient
    {
        public LogicBlockShipCompStaticWeaponEquipClient4PlayerShip()
        {
        }

        public override void DestoryAllShipEquip(OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None)
        {
            foreach (var group in m_allSlotGroupList)
            {
                int index = group.GetEquipedItemStoreIndex();
                if (index < 0)
                {
                    continue;
                }
                var itemStore = (m_ownerShip as ILBStaticPlayerShip).GetLBPlayerContext().GetLBItemStore();
                // The index is first resolved to its item, which is then removed directly and
                // logged with the given cause.
                itemStore.RemoveItemDirectly(itemStore.GetItemByIndex(index), operateLogCauseId, null);
            }
        }
    }
}

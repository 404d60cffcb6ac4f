/*
 * Client-side ammo handling for a player ship's weapon slot groups: loading ammo into a group from
 * the player's item store or from a plain ammo description, unloading it either back to that store
 * or into the ship's own item store, and moving a group's count toward a target. Both reload paths
 * first unload any ammo passed in as removed and return false if that unload fails, so a group is
 * not refilled while its old ammo could not be stored. Unloading stores the ammo before clearing
 * it from the group, so a failed store never reaches UnloadAmmoImpl. The inherited m_ownerShip
 * supplies the player context and the ship item store.
 */
using EllaLio.ConfigData;

using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Common.Client
{
    //运行在客户端的逻辑
    public class LogicBlockShipCompWeaponAmmoSetup4PlayerShipClient : LogicBlockShipCompWeaponAmmoSetup4PlayerShip
    {
        public LogicBlockShipCompWeaponAmmoSetup4PlayerShipClient()
        {
        }

        //从物质存储里为武器分组装填弹药
        public bool ReloadAmmoFromMSStore(LBStaticWeaponEquipSlotGroup group,
            LBStoreItem srcMSStoreItem, AmmoStoreItemInfo removedAmmo,int addAmmoCount, out int operationResult)
        {
            int errCode;

            // operationResult is 1 only when the whole source stack is taken (stack 50, adding 50
            // gives 1; adding 30 gives 0), and it is set before any unload, so it holds even when
            // the method then returns false.
            operationResult = srcMSStoreItem.GetItemCount() == addAmmoCount ? 1 : 0;

            //先把已有的弹药卸载
            if (removedAmmo != null)
            {
                // Ammo replaced during a reload always goes back to the player's item store, never
                // to the ship store.
                if (!RemoveAmmoFromSlotGroup(group, true, removedAmmo))
                {
                    return false;
                }
            }

            errCode = 0;
            // The implementation's errCode is not passed on; callers only see the bool.
            return ReloadAmmoFromMSStoreImpl(group, srcMSStoreItem, addAmmoCount, out errCode);
        }

        //从插槽组里卸下弹药，bCanUnloadToMS表示是否可卸载回物质仓库
        public bool RemoveAmmoFromSlotGroup(LBStaticWeaponEquipSlotGroup group,
            bool bCanUnloadToMS, AmmoStoreItemInfo ammoInfo)
        {
            LogicBlockItemStoreClient itemStore;

            itemStore = m_ownerShip.GetLBPlayerContext().GetLBItemStore() as
                LogicBlockItemStoreClient;

            //把装载着的弹药从舰船里卸载下来并存储在物质仓库里
            if (bCanUnloadToMS)
            {
                // The ammo returns under its recorded store index and instance id, with the count
                // taken from ammoInfo.
                if (!itemStore.AddItemInMSStoreAutoOverlay(ammoInfo.m_index, ammoInfo.m_instanceId,
                    ammoInfo.m_ammoType, ammoInfo.m_ammoConfigId, true,
                    ammoInfo.m_ammoCount, LogicBlockItemStoreClient.ItemUpdateReason.Default))
                {
                    return false;
                }
            }
            else
            {
                StoreItemType itemType;
                int ammoConfId;
                LBShipStoreItemClient shipItem;
                LogicBlockShipCompItemStoreClient shipItemStore;

                // In this branch type and config id come from the group, not from ammoInfo, so
                // they must be read before UnloadAmmoImpl resets the group.
                itemType = group.GetAmmoType();
                ammoConfId = group.GetAmmoConfId();
                shipItemStore = m_ownerShip.GetLBShipItemStore()
                    as LogicBlockShipCompItemStoreClient;
                if (!shipItemStore.AddItemAutoOverlay(itemType, ammoConfId,
                    ammoInfo.m_ammoCount, ammoInfo.m_index, true,ammoInfo.m_instanceId,out shipItem))
                {
                    return false;
                }
            }

            //重置装填的弹药
            UnloadAmmoImpl(group, ammoInfo.m_ammoCount);

            return true;
        }

        //从虚拟物品装填弹药到武器分组
        public bool ReloadAmmoFromAmmoInfo(LBStaticWeaponEquipSlotGroup group, 
            AmmoStoreItemInfo removedAmmo, AmmoInfo reloadAmmoInfo)
        {
            if (removedAmmo != null)
            {
                if (!RemoveAmmoFromSlotGroup(group, true, removedAmmo))
                {
                    return false;
                }
            }

            // Type, config id and count come straight from reloadAmmoInfo; no item store is read
            // or charged on this path.
            ReloadAmmoImplForWeaponGroup(group, reloadAmmoInfo.m_ammoType,
                reloadAmmoInfo.m_ammoConfigId, reloadAmmoInfo.m_ammoCount,
                OperateLogItemChangeType.None);

            return true;
        }

        //重置武器组弹药数量
        public bool ResetWeaponGroupAmmoCount(LBStaticWeaponEquipSlotGroup group,
            int resetToCount, bool bCanOperateMSItemStore, AmmoStoreItemInfo removeAmmoInfo)
        {
            ConfigDataWeaponInfo weaponConfInfo;
            int weaponAmmoMaxCount;
            int ammoConfId;
            int thresholdCount;
            int realReloadCount;

            weaponConfInfo = group.GetConfInfo<ConfigDataWeaponInfo>();
            // Despite its name, this holds the group's current ammo count.
            weaponAmmoMaxCount = group.GetAmmoCount();

            if (weaponAmmoMaxCount == resetToCount)
            {
                return true;
            }

            ammoConfId = group.GetAmmoConfId();
            // Lowering unloads removeAmmoInfo's count rather than current minus target, and no
            // reload up to resetToCount follows in this method.
            if(weaponAmmoMaxCount > resetToCount)
            {
                //先把已有的全部卸下来
                if (!RemoveAmmoFromSlotGroup(group, bCanOperateMSItemStore,
                    removeAmmoInfo))
                {
                    return false;
                }
            }
            else
            {
                // Raising fills only the gap: current 10, target 40 gives thresholdCount 30; the
                // actual loaded amount in realReloadCount is discarded.
                thresholdCount = resetToCount - weaponAmmoMaxCount;
                realReloadCount = 0;
                if (!ReloadWeaponGroupAmmoToCount(group, weaponConfInfo, ammoConfId,
                    thresholdCount, bCanOperateMSItemStore, out realReloadCount))
                {
                    return false;
                }
            }

            return true;
        }
    }
}

/*
 * Describes ship slot groups: high slots come as an array of group info with a parallel ammo
 * array, and middle and low slots as lists. Updates set a store item index per slot type and
 * group, or ammo type, config id and count.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface ISpaceWeaponEquipDataContainer
    {
        // 槽组相关
        ShipSlotGroupInfo[] GetHighSoltGroupItemList();
        AmmoInfo[] GetHighSoltAmmoList();
        System.Collections.Generic.List<ShipSlotGroupInfo> GetMiddleSlotItemList();
        System.Collections.Generic.List<ShipSlotGroupInfo> GetLowSlotItemList();
        void UpdateSlotGroupInfo(ShipEquipSlotType slotType, int groupIndex, int storeItemIndex);
        void UpdateSlotGroupAmmoInfo(int groupIndex, StoreItemType ammoType, int ammoConfigId, int ammoCount);
    }
}

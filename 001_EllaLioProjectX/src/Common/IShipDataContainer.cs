/*
 * Combines weapon-equip and item-store data with a ship's instance id, config id, name and owner
 * name. It adds get and update pairs for the current energy, shield and armor as floats.
 */
namespace EllaLio.ProjectX.Common
{
    public interface IShipDataContainer : ISpaceWeaponEquipDataContainer, IShipItemStoreDataContainer
    {
        ulong GetInstanceId();
        int GetShipConfId();
        string GetShipName();
        void UpdateShipName(string shipName);
        string GetOwnerName();

        // 当前血量、护盾、能量
        void UpdateCurrEnergy(float energy);
        void UpdateCurrShield(float shield);
        void UpdateCurrArmor(float armor);
        float GetCurrEnergy();
        float GetCurrShield();
        float GetCurrArmor();
    }
}

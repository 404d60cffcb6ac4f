/*
 * Flag ship data container joining the ship, weapon-equip and item-store containers, and adding
 * fuel as a double, flag ship config data and the current solar system id; also defines IFFState.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public enum IFFState
    {
        None,
        Friend,     // 友方
        Neutral,    // 中立
        Enemy,      // 敌方
    }

    /// <summary>
    /// 旗舰数据访问容器接口，ILClientFlagShip和ILBStaticFlagShip都需要实现本接口
    /// </summary>
    public interface IFlagShipDataContainer: IShipDataContainer, ISpaceWeaponEquipDataContainer, IShipItemStoreDataContainer
    {
        // 旗舰当前燃料
        void UpdateCurrShipFuel(double fuel);
        double GetCurrShipFuel();
        // 旗舰相关配置数据
        ConfigDataFlagShipRelativeData GetConfRelativeData();
        // 旗舰当前所属恒星系
        int GetSolarSystemId();
        void SetSolarSystemId(int solarSystemId);
    }
}

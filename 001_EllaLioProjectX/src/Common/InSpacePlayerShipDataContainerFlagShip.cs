/*
 * Adapts an in-space flagship to the shared ship data interface. It stores fuel and solar system
 * id on a flagship instance record, and it derives slot contents from configuration rather than
 * from stored items. Initialize must run first, since it sets the record that the fuel and solar
 * system accessors use, and it passes the same record to the base initialization. Weapon,
 * equipment and ammo lists are rebuilt on each call: the ship config id leads to the ship config,
 * which leads to the flagship relative data, which gives the per-slot weapon or equipment entries.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common
{
    [System.Serializable]
    public class InSpacePlayerShipDataContainerFlagShip : InSpacePlayerShipDataContainerDefault
        , IInSpaceFlagShipDataContainer
    {
        protected SolarSystemFlagShipInstanceInfo m_shipInfo;
        #region Implementation of IInSpacePlayerShipDataContainer

        public InSpacePlayerShipDataContainerFlagShip() : base()
        {
        }

        /// <summary>
        /// The record is kept locally before the base call, so the fuel and solar system accessors
        /// use it whatever the base initialization returns.
        /// </summary>
        public bool Initialize(SolarSystemFlagShipInstanceInfo info)
        {
            m_shipInfo = info;
            return base.Initialize(info);
        }

        public void UpdateCurrShipFuel(double fuel)
        {
            // Fuel is truncated to a whole number when stored, so 12.9 becomes 12 and
            // GetCurrShipFuel then returns 12.0.
            m_shipInfo.m_currFuel = (uint)fuel;
        }

        public double GetCurrShipFuel()
        {
            return m_shipInfo.m_currFuel;
        }

        /// <summary>
        /// 获取配置表中的相应战舰数据
        /// </summary>
        public ConfigDataFlagShipRelativeData GetConfRelativeData()
        {
            // The lookup takes two steps: the ship's config id gives the ship config, and its
            // RelativeFlagShipDataId selects the flagship relative data. A missing ship config
            // yields null.
            var shipConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(
                GetShipConfId());

            if (shipConfig == null)
            {
                return null;
            }
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataFlagShipRelativeData(
                shipConfig.RelativeFlagShipDataId);
        }

        public int GetSolarSystemId()
        {
            return m_shipInfo.m_solarSystemId;
        }

        public void SetSolarSystemId(int solarSystemId)
        {
            m_shipInfo.m_solarSystemId = solarSystemId;
        }

        #region Override IShipDataContainer

        public override ShipSlotGroupInfo[] GetHighSoltGroupItemList()
        {
            // The array is fixed at three entries, and positions past the configured weapon count
            // stay null. An unknown weapon id leaves null at its index, so each filled entry keeps
            // the index of its config position.
            var itemList = new ShipSlotGroupInfo[3];
            var relativeConf = GetConfRelativeData();
            for (var i = 0; i < relativeConf.HighSlotWeaponInfo.Count; i++)
            {
                var weaponConfId = relativeConf.HighSlotWeaponInfo[i];
                var weaponconfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(
                    weaponConfId);
                if (weaponconfInfo != null)
                {
                    // The entry is built from config data with store index -1 rather than a
                    // position in the ship's item store, and it is neither bound nor freezing.
                    itemList[i] = new ShipSlotGroupInfo
                    {
                        m_configId = weaponConfId,
                        m_itemIsBind = false,
                        m_itemIsFreezing = false,
                        m_itemType = StoreItemType.StoreItemType_Weapon,
                        m_storeIndex = -1,
                    };
                }
                else
                {
                    itemList[i] = null;
                }
            }
            return itemList;
        }

        public override List<ShipSlotGroupInfo> GetMiddleSlotItemList()
        {
            var itemlist = new List<ShipSlotGroupInfo>();
            var relativeConf = GetConfRelativeData();
            foreach (var equipConfId in relativeConf.MiddleSlotEquipInfo)
            {
                var equipconfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(
                    equipConfId);
                if (equipconfInfo != null)
                {
                    itemlist.Add(new ShipSlotGroupInfo
                    {
                        m_configId = equipConfId,
                        m_itemIsBind = false,
                        m_itemIsFreezing = false,
                        m_itemType = StoreItemType.StoreItemType_Equip,
                        m_storeIndex = -1,
                    });
                }
                else
                {
                    // A null placeholder keeps list positions in step with MiddleSlotEquipInfo.
                    itemlist.Add(null);
                }
            }
            return itemlist;
        }

        public override AmmoInfo[] GetHighSoltAmmoList()
        {
            var infoList = new AmmoInfo[3];
            var relativeConf = GetConfRelativeData();
            for (var i = 0; i < relativeConf.HighSlotWeaponInfo.Count; i++)
            {
                var weaponConfId = relativeConf.HighSlotWeaponInfo[i];
                var weaponconfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(
                    weaponConfId);
                if (weaponconfInfo != null)
                {
                    var flagShipWeaponRelativeinfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFlagShipWeaponRelativeInfo(
                        weaponconfInfo.FlagShipWeaponRelativeId);
                    // The ammo id comes from the weapon's flagship weapon relative entry, and the
                    // count is set to int.MaxValue.
                    infoList[i] = new AmmoInfo
                    {
                        m_ammoConfigId = flagShipWeaponRelativeinfo.AmmoId,
                        m_ammoCount = int.MaxValue,
                        m_ammoType = CommonLogicUtil.GetAmmoTypeByWeaponConfInfo(weaponconfInfo),
                    };
                }
                else
                {
                    infoList[i] = null;
                }
            }
            return infoList;
        }

        /// <summary>
        /// The empty body means ammo updates are not kept, and GetHighSoltAmmoList rebuilds its
        /// values from config on every call.
        /// </summary>
        public override void UpdateSlotGroupAmmoInfo(int groupIndex,
            EllaLio.ConfigData.StoreItemType ammoType,
            int ammoConfigId,
            int ammoCount)
        {
        }

        #endregion Override IShipDataContainer
        #endregion
    }
}

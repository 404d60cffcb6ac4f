/*
 * Holds the client-side record of a flag ship, built from a space enter notification together with
 * the player's context, and serves it through the static flag ship container. Create fills the
 * ship's config id, name, instance id, state, armor, shield, energy, fuel, low slots and buffs
 * from the notification. From the context it takes the owner name, the guild fleet id, the
 * captain's basic properties and the captain's driving license level. The rest of the class reads
 * and updates these fields and the guild-side ones: the destroyed flag and time, the destroy
 * state, the registered captain, the offline buffs and the deleted flag.
 * GetReadOnlyShipInstanceInfo copies them into a new GuildStaticFlagShipInstanceInfo. The hangar
 * and store item indexes are always -1, the high slot and store lists are null, and the store and
 * ammo updates do nothing.
 */
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Common
{
    public class SolarSystemFlagShipInstanceInfoClient : SolarSystemFlagShipInstanceInfo, IStaticFlagShipDataContainer
    {
        public SolarSystemFlagShipInstanceInfoClient()
        {
        }
        
        /// <summary>
        /// Returns a new, fully filled record and does not change the notification or the context.
        /// </summary>
        public static SolarSystemFlagShipInstanceInfoClient Create(SpaceEnterNtf ntf, ILBPlayerContext playerContext)
        {
            SolarSystemFlagShipInstanceInfoClient shipInstanceInfoClient = new SolarSystemFlagShipInstanceInfoClient();
            shipInstanceInfoClient.m_shipConfId = ntf.FlagShipInfo.FlagShipConfId;
            shipInstanceInfoClient.m_shipName = ntf.FlagShipInfo.FlagShipName;
            shipInstanceInfoClient.m_ownerPlayerName = playerContext.GetLBCharacter().GetName();
            shipInstanceInfoClient.m_instanceId = ntf.ShipInstanceId;
            shipInstanceInfoClient.m_state = (ShipState)ntf.FlagShipInfo.FlagShipState;
            // The store item index of -1 is the same value that GetShipStoreItemIndex returns.
            shipInstanceInfoClient.m_storeItemIndex = -1;
            shipInstanceInfoClient.m_armorCurr = (uint)ntf.Armor;
            shipInstanceInfoClient.m_shieldCurr = (uint)ntf.Shield;
            shipInstanceInfoClient.m_energyCurr = (uint)ntf.Energy;
            shipInstanceInfoClient.m_currFuel = ntf.FlagShipInfo.FuelCurr;
            shipInstanceInfoClient.m_currGuildFleetId = playerContext.GetLBGuild().GetGuildFleetId();
            using (List<ProShipSlotGroupInfo>.Enumerator enumerator = ntf.FlagShipInfo.FlagShipLowSlotList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ProShipSlotGroupInfo current = enumerator.Current;
                    // An empty slot keeps its position as null, so the low slot indexes match the
                    // notification's; for example, slots [A, id 0, B] become [A, null, B].
                    if (current == null || current.ConfigId == 0)
                    {
                        shipInstanceInfoClient.m_lowSlotList.Add(null);
                    }
                    else
                    {
                        shipInstanceInfoClient.m_lowSlotList.Add(CommonLogicUtil.Convert2ShipSlotGroupInfo(current));
                    }
                }
            }
            shipInstanceInfoClient.m_staticBufList.AddRange(ntf.StaticBufList);
            using (List<ProBufInfo>.Enumerator enumerator = ntf.DynamicBufList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ProBufInfo current = enumerator.Current;
                    shipInstanceInfoClient.m_dynamicBufList.Add(current);
                }
            }
            // Each of the four property categories is read from the character and cast to int.
            LogicBlockCharacterBasicPropertiesBase characterBasicProperties = playerContext.GetLBCharacterBasicProperties();
            shipInstanceInfoClient.m_captainBasicPropertiesInfo = new BasicPropertiesInfo();
            shipInstanceInfoClient.m_captainBasicPropertiesInfo.m_propertyBasicAttack = (int)characterBasicProperties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Attack);
            shipInstanceInfoClient.m_captainBasicPropertiesInfo.m_propertyBasicDefence = (int)characterBasicProperties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Defence);
            shipInstanceInfoClient.m_captainBasicPropertiesInfo.m_propertyBasicElectron = (int)characterBasicProperties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Electron);
            shipInstanceInfoClient.m_captainBasicPropertiesInfo.m_propertyBasicDrive = (int)characterBasicProperties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Drive);
            ConfigDataSpaceShipInfo configDataSpaceShipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(shipInstanceInfoClient.m_shipConfId);
            // The license id is taken from the ship's config, and the captain's level for that
            // license is looked up; when the captain has no level for it, the level is set to 0.
            shipInstanceInfoClient.m_captainDrivingLicenseId = LBDrivingLicense.GetDrivingLicenseIdByShipConfig(configDataSpaceShipInfo);
            int? nullable = playerContext.GetLBCharacter().GetStaticCaptain().GetDrivingLicenseLevelById(shipInstanceInfoClient.m_captainDrivingLicenseId);
            shipInstanceInfoClient.m_captainDrivingLicenseLevel = !nullable.HasValue ? 0 : nullable.Value;
            return shipInstanceInfoClient;
        }

        /// <summary>
        /// The armor, energy and shield getters widen the stored uint values to float.
        /// </summary>
        public float GetCurrArmor()
        {
            return m_armorCurr;
        }

        public float GetCurrEnergy()
        {
            return m_energyCurr;
        }

        public float GetCurrShield()
        {
            return m_shieldCurr;
        }

        public double GetCurrShipFuel()
        {
            return m_currFuel;
        }

        public AmmoInfo[] GetHighSoltAmmoList()
        {
            return null;
        }

        public ShipSlotGroupInfo[] GetHighSoltGroupItemList()
        {
            return null;
        }

        public ulong GetInstanceId()
        {
            return m_instanceId;
        }

        /// <summary>
        /// Returns the live list, including its null entries for empty slots, so any change a
        /// caller makes also changes this record.
        /// </summary>
        public List<ShipSlotGroupInfo> GetLowSlotItemList()
        {
            return m_lowSlotList;
        }

        public string GetOwnerName()
        {
            return m_ownerPlayerName;
        }

        public int GetShipConfId()
        {
            return m_shipConfId;
        }

        public int GetShipHangarIndex()
        {
            return -1;
        }

        public string GetShipName()
        {
            return m_shipName;
        }

        public ShipState GetShipState()
        {
            return m_state;
        }

        public int GetShipStoreItemIndex()
        {
            return -1;
        }

        public List<ShipStoreItemInfo> GetShipStoreItemList()
        {
            return null;
        }

        public int GetSolarSystemId()
        {
            return m_solarSystemId;
        }

        public void RemoveShipStoreItem(ShipStoreItemInfo shipItemInfo)
        {
        }

        public void SetSolarSystemId(int solarSystemId)
        {
            m_solarSystemId = solarSystemId;
        }

        public void UpdataShipStoreItem(ShipStoreItemInfo shipItemInfo, int count, bool isFreezing = false)
        {
        }

        /// <summary>
        /// As with energy, shield and fuel, the cast to uint drops the fraction: an armor of 80.7
        /// is stored as 80.
        /// </summary>
        public void UpdateCurrArmor(float armor)
        {
            m_armorCurr = (uint)armor;
        }

        public void UpdateCurrEnergy(float energy)
        {
            m_energyCurr = (uint)energy;
        }

        public void UpdateCurrShield(float shield)
        {
            m_shieldCurr = (uint)shield;
        }

        public void UpdateCurrShipFuel(double fuel)
        {
            m_currFuel = (uint)fuel;
        }

        public void UpdateShipName(string shipName)
        {
            m_shipName = shipName;
        }

        public void UpdateShipState(ShipState state)
        {
            m_state = state;
        }
        /// <summary>
        /// Does nothing, like the other ammo and slot updates here, so the slot data stays as
        /// Create built it.
        /// </summary>
        public void UpdateSlotGroupAmmoInfo(int groupIndex, StoreItemType ammoType, int ammoConfigId, int ammoCount)
        {
        }

        public void UpdateSlotGroupInfo(ShipEquipSlotType slotType, int groupIndex, int storeItemIndex)
        {
        }

        private bool m_isFlagShipDestroyed;
        private System.DateTime m_flagShipDestroyedTime;
        /// <summary>
        /// Starts as None and changes only through UpdateShipDestroyState; it is kept apart from
        /// the destroyed flag and the destroyed time.
        /// </summary>
        private ShipDestroyState m_shipDestroyState = ShipDestroyState.None;
        private PlayerSimplestInfo m_flagShipCaptainInfo;
        private List<OffLineBufInfo> m_offLineBufList = new List<OffLineBufInfo>();
        // The space entry carries no unpack time, so as a new guild ship record it has none.
        private System.DateTime m_unpackTime = System.DateTime.MinValue;
        private bool m_isDeleted;

        public bool IsFlagShipDestroyed()
        {
            return m_isFlagShipDestroyed;
        }

        /// <summary>
        /// Sets only the flag; the destroyed time and the destroy state each need their own update.
        /// </summary>
        public void UpdateFlagShipDestroyed(bool isDestroyed)
        {
            m_isFlagShipDestroyed = isDestroyed;
        }

        public void UpdateFlagShipDestroyedTime(System.DateTime time)
        {
            m_flagShipDestroyedTime = time;
        }

        public void RegisterFlagShipCaptain(PlayerSimplestInfo captainInfo)
        {
            m_flagShipCaptainInfo = captainInfo;
        }

        /// <summary>
        /// After this, GetFlagShipCaptainInfo and the m_captainInfo of any info built later are
        /// null.
        /// </summary>
        public void UnregisterFlagShipCaptain()
        {
            m_flagShipCaptainInfo = null;
        }

        public PlayerSimplestInfo GetFlagShipCaptainInfo()
        {
            return m_flagShipCaptainInfo;
        }

        /// <summary>
        /// The record seen as a guild hangar ship: a new instance info filled from this record on
        /// each call; the low slots become store indexes, -1 for an empty slot.
        /// </summary>
        public GuildStaticFlagShipInstanceInfo GetReadOnlyShipInstanceInfo()
        {
            var info = new GuildStaticFlagShipInstanceInfo();
            info.m_instanceId = m_instanceId;
            info.m_shipConfId = m_shipConfId;
            info.m_shipName = m_shipName;
            info.m_isDestroyed = m_isFlagShipDestroyed;
            info.m_currFuel = m_currFuel;
            foreach (var slot in m_lowSlotList)
            {
                // A slot whose store index is 5 becomes 5, and a null slot becomes -1, so
                // [slot(5), null] gives [5, -1].
                info.m_moduleSlotList.Add(slot != null ? slot.m_storeIndex : -1);
            }
            info.m_armorCurr = m_armorCurr;
            info.m_shieldCurr = m_shieldCurr;
            // This is always -1, because GetShipHangarIndex returns -1.
            info.m_shipHangarIndex = GetShipHangarIndex();
            info.m_isDeleted = m_isDeleted;
            info.m_unpackTime = m_unpackTime;
            info.m_storeItemIndex = m_storeItemIndex;
            info.m_captainInfo = m_flagShipCaptainInfo;
            info.m_solarSystemId = m_solarSystemId;
            info.m_shipState = m_state;
            info.m_shipDestroyedTime = m_flagShipDestroyedTime;
            // The buffs are added to the info's own list, so a later UpdateOffLineBufList on this
            // record does not change that list's contents.
            info.m_offLineBufList.AddRange(m_offLineBufList);
            return info;
        }

        /// <summary>
        /// Replaces the buffs and does not merge them: any old entries are cleared first, and a
        /// null argument leaves the list empty.
        /// </summary>
        public void UpdateOffLineBufList(List<OffLineBufInfo> offLineBufList)
        {
            m_offLineBufList.Clear();
            if (offLineBufList != null)
            {
                m_offLineBufList.AddRange(offLineBufList);
            }
        }

        /// <summary>
        /// Returns the live list, so a change made by the caller shows up here and in any info
        /// built after it.
        /// </summary>
        public List<OffLineBufInfo> GetOffLineBufList()
        {
            return m_offLineBufList;
        }

        public ShipDestroyState GetShipDestroyState()
        {
            return m_shipDestroyState;
        }

        public void UpdateShipDestroyState(ShipDestroyState state)
        {
            m_shipDestroyState = state;
        }

        /// <summary>
        /// Returns DateTime.MinValue, because the field starts at that value and no method here
        /// sets it.
        /// </summary>
        public System.DateTime GetUnpackTime()
        {
            return m_unpackTime;
        }

        public bool IsDeleted()
        {
            return m_isDeleted;
        }

        /// <summary>
        /// The ship config names the flag ship data; null when the ship config id has no entry.
        /// </summary>
        public ConfigDataFlagShipRelativeData GetConfRelativeData()
        {
            ConfigDataSpaceShipInfo confSpaceShipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(m_shipConfId);
            if (confSpaceShipInfo == null)
            {
                return null;
            }
            return ConfigDataLoader.GetConfigDataFlagShipRelativeData(confSpaceShipInfo.RelativeFlagShipDataId);
        }

        /// <summary>
        /// The middle slots the record keeps; a flag ship's come from its config
        /// (GetConfRelativeData), so Create leaves this list empty.
        /// </summary>
        public List<ShipSlotGroupInfo> GetMiddleSlotItemList()
        {
            return m_middleSlotList;
        }

        /// <summary>
        /// The record keeps no hold (GetShipStoreItemList answers null), so as the other store
        /// updates, adding an item leaves it unchanged.
        /// </summary>
        public void AddShipStoreItem(ShipStoreItemInfo shipItemInfo)
        {
        }
    }
}

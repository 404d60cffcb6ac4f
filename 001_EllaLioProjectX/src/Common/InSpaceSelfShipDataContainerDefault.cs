/*
 * Serves a player's own ship data while in space by combining two sources given to Initialize: a
 * static ship data container and the space enter notification. Ship identity, slot contents,
 * stored items and all writes are forwarded to the static container. Current energy, shield and
 * armor, weapon timers, bufs, wing ship data and hate data are read from the enter notification.
 * Initialize has to be called before the accessors, since they dereference these two fields.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common
{
    [System.Serializable]
    public class InSpaceSelfShipDataContainerDefault : IInSpacePlayerShipDataContainer
    {
        #region Implementation of IInSpaceShipDataContainer
        protected IStaticPlayerShipDataContainer m_shipInfo;
        protected SpaceEnterNtf m_enterMsg;

        /// <summary>
        /// Stores both references and returns true without checking them. Calling it again replaces
        /// both sources.
        /// </summary>
        public bool Initialize(
            IStaticPlayerShipDataContainer shipDC,
            SpaceEnterNtf enterMsg)
        {
            m_shipInfo = shipDC;
            m_enterMsg = enterMsg;
            return true;
        }

        #endregion Implementation of IInSpaceShipDataContainer
        #region Implementation of IInSpacePlayerShipDataContainer

        public InSpaceSelfShipDataContainerDefault()
        {
        }

        public int GetShipConfId()
        {
            return m_shipInfo.GetShipConfId();
        }

        public string GetShipName()
        {
            return m_shipInfo.GetShipName();
        }

        public void UpdateShipName(string shipName)
        {
            m_shipInfo.UpdateShipName(shipName);
        }

        public string GetOwnerName()
        {
            return m_shipInfo.GetOwnerName();
        }

        /// <summary>
        /// The write goes to the static container, while GetCurrEnergy reads the enter
        /// notification. So after an update, this class's getter still returns the value captured
        /// at entry.
        /// </summary>
        public virtual void UpdateCurrEnergy(float energy)
        {
            m_shipInfo.UpdateCurrEnergy(energy);
        }

        public void UpdateCurrShield(float shield)
        {
            m_shipInfo.UpdateCurrShield(shield);
        }

        public void UpdateCurrArmor(float armor)
        {
            m_shipInfo.UpdateCurrArmor(armor);
        }

        public void UpdateShipState(ShipState state)
        {
            m_shipInfo.UpdateShipState(state);
        }

        /// <summary>
        /// This getter is virtual, together with UpdateCurrEnergy, unlike the shield and armor
        /// pair.
        /// </summary>
        public virtual float GetCurrEnergy()
        {
            return m_enterMsg.Energy;
        }

        public float GetCurrShield()
        {
            return m_enterMsg.Shield;
        }

        public float GetCurrArmor()
        {
            return m_enterMsg.Armor;
        }

        public ulong GetGuildFleetId()
        {
            // No guild fleet is reported, so the id is 0 for every ship.
            return 0;
        }

        #endregion Implementation of IInSpacePlayerShipDataContainer
        #region Implementation of ISpaceWeaponEquipDataContainer

        public virtual ShipSlotGroupInfo[] GetHighSoltGroupItemList()
        {
            return m_shipInfo.GetHighSoltGroupItemList();
        }

        public virtual AmmoInfo[] GetHighSoltAmmoList()
        {
            return m_shipInfo.GetHighSoltAmmoList();
        }

        public virtual List<ShipSlotGroupInfo> GetMiddleSlotItemList()
        {
            return m_shipInfo.GetMiddleSlotItemList();
        }

        public List<ShipSlotGroupInfo> GetLowSlotItemList()
        {
            return m_shipInfo.GetLowSlotItemList();
        }

        public void UpdateSlotGroupInfo(ShipEquipSlotType slotType, int groupIndex, int storeItemIndex)
        {
            // Every call throws, so slot assignments cannot be changed through this container.
            throw new System.NotImplementedException(
                "UpdateSlotGroupInfo can't call in MapServer!");
        }

        public virtual void UpdateSlotGroupAmmoInfo(int groupIndex,
            StoreItemType ammoType,
            int ammoConfigId,
            int ammoCount)
        {
            // Ammo changes go to the static container, which is the same source
            // GetHighSoltAmmoList reads from.
            m_shipInfo.UpdateSlotGroupAmmoInfo(
                groupIndex, ammoType, ammoConfigId, ammoCount);
        }

        #endregion Implementation of ISpaceWeaponEquipDataContainer
        #region Implementation of IShipItemStoreDataContainer

        public virtual List<ShipStoreItemInfo> GetShipStoreItemList()
        {
            return m_shipInfo.GetShipStoreItemList();
        }

        public virtual void UpdataShipStoreItem(
            ShipStoreItemInfo shipItemInfo,
            int count,
            bool isFreezing = false)
        {
            m_shipInfo.UpdataShipStoreItem(
                shipItemInfo, count, isFreezing);
        }

        public virtual void AddShipStoreItem(ShipStoreItemInfo shipItemInfo)
        {
            m_shipInfo.AddShipStoreItem(shipItemInfo);
        }

        public virtual void RemoveShipStoreItem(ShipStoreItemInfo shipItemInfo)
        {
            m_shipInfo.RemoveShipStoreItem(shipItemInfo);
        }

        public ulong GetInstanceId()
        {
            return m_shipInfo.GetInstanceId();
        }

        public ShipState GetShipState()
        {
            return m_shipInfo.GetShipState();
        }

        public int GetShipStoreItemIndex()
        {
            return m_shipInfo.GetShipStoreItemIndex();
        }

        public System.Collections.Generic.List<uint> GetHigSlotWeaponReadyForLaunchTime()
        {
            // Launch timers come from the enter notification as captured at entry, and nothing in
            // this class updates them.
            return m_enterMsg.HighSlotWeaponReadyForLaunchTime;
        }

        public List<uint> GetEquipGroupReadyForLaunchTime()
        {
            return m_enterMsg.EquipGroupReadyForLaunchTime;
        }

        public bool IsAutoFight()
        {
            return m_enterMsg.IsAutoFight;
        }

        public float GetSuperWeaponEnergy()
        {
            return m_enterMsg.SuperWeaponEnergy;
        }

        public System.Collections.Generic.List<int> GetStaticBufList()
        {
            return m_enterMsg.StaticBufList;
        }

        public System.Collections.Generic.List<object> GetDynamicBufList()
        {
            // Each dynamic buf is copied into a new list of object on every call. Callers adding
            // or removing entries therefore leave the enter notification's list unchanged.
            var list = new List<object>();
            foreach (var buf in m_enterMsg.DynamicBufList)
            { 
                list.Add(buf);
            }
            return list;
        }

        /// <summary>
        /// The body is empty, so guild solar system bufs passed here are not stored, and
        /// GetStaticBufList keeps returning the enter notification's list.
        /// </summary>
        public void AddGuildSolarSystemBuf(System.Collections.Generic.List<int> bufList)
        { 
        }

        public bool IsWingShipEnable()
        {
            return m_enterMsg.IsWingShipEnable;
        }

        public uint GetLastWingShipOpTime()
        {
            return m_enterMsg.LastWingShipOpTime;
        }

        public uint GetCurrWingShipObjId()
        {
            return m_enterMsg.CurrWingShipObjId;
        }

        public IEnumerable<KeyValuePair<uint, uint>> GetHateTagetInitInfoList()
        {
            // This is an iterator, so the enter notification is read only when the result is
            // enumerated. Each hate target becomes a pair of its target object id and its initial
            // value.
            foreach (var info in m_enterMsg.HateTargetInitInfoList)
            { 
                yield return new KeyValuePair<uint, uint>(
                    info.TargetObjId,
                    info.InitThreadValue);
            }
        }

        /// <summary>
        /// Converts the item entries carried by the enter notification. This is a separate source
        /// from GetShipStoreItemList, which asks the static container. A new list is built on every
        /// call.
        /// </summary>
        public List<ShipStoreItemInfo> GetInSpaceShipStoreItemList()
        {
            var list = new List<ShipStoreItemInfo>();
            foreach(var itemInfo in m_enterMsg.ShipStoreItem)
            {
                list.Add(CommonLogicUtil.Convert2ShipStoreItemInfo(itemInfo));
            }
            return list;
        }

        #endregion Implementation of IShipItemStoreDataContainer
    }
}

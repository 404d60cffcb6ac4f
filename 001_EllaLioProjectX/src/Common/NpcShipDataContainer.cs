/*
 * Wraps a SolarSystemNpcShipInstanceInfo so NPC ships can be read and updated through the ship,
 * weapon, store and buff accessor methods, and builds that info from configuration tables. Getters
 * return fields, or new objects made from slot and store entries, while update methods write
 * straight into the wrapped object, so every holder of the same info sees the changes.
 * CreateNpcSpaceShipInstanceInfoByNpcShipId chains monster, NPC ship and template lookups, fills
 * slots, stats and buffs, and uses the static level-range helpers to pick the template, drop and
 * buff entries. StaticHiredCaptainShipDataContainerDefault reuses that builder at level 0 for
 * captain ships and fails construction when it yields nothing.
 */
using System;
using System.Collections.Generic;
using IL;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class NpcShipDataContainerBase : INpcShipDataContainer
    {
        /// <summary>
        /// Every accessor reads or writes this one object. It is held by reference, so updates
        /// change the instance the caller passed in.
        /// </summary>
        protected SolarSystemNpcShipInstanceInfo m_shipInfo;

        /// <summary>
        /// This leaves m_shipInfo null, and every accessor would throw until a subclass assigns it,
        /// as StaticHiredCaptainShipDataContainerDefault does in its constructor.
        /// </summary>
        public NpcShipDataContainerBase()
        {
        }

        public NpcShipDataContainerBase(SolarSystemNpcShipInstanceInfo info)
        {
            m_shipInfo = info;
        }

        //====ISpaceShipDataContaince====
        public virtual int GetNpcShipConfigId()
        {
            return m_shipInfo.m_npcShipConfId;
        }

        public virtual int GetNpcMonsterConfigId()
        {
            return m_shipInfo.m_npcMonsterConfId;
        }

        public virtual int GetNPCMonsterLevel()
        {
            return m_shipInfo.m_monsterLevel;
        }

        public virtual int GetNPCShipTemplateId()
        {
            return m_shipInfo.m_npcShipTemplateId;
        }

        public virtual int GetNpcMonsterLevelDropConfId()
        {
            return m_shipInfo.m_npcMonsterLevelDropConfId;
        }

        public virtual int GetNpcMonsterLevelBufConfId()
        {
            return m_shipInfo.m_npcMonsterLevelBufConfId;
        }

        //====ISpaceShipDataContainer====
        /// <summary>
        /// NPC ships are not kept in a hangar and carry no instance id; 0 means none, as
        /// LogicBlockShipCompStaticBasicCtx.GetShipInstanceId reads it.
        /// </summary>
        public virtual ulong GetInstanceId()
        {
            return 0UL;
        }

        public virtual int GetShipConfId()
        {
            return m_shipInfo.m_shipConfId;
        }

        public virtual string GetShipName()
        {
            return m_shipInfo.m_shipName;
        }

        public virtual void UpdateShipName(string shipName)
        {
            m_shipInfo.m_shipName = shipName;
        }

        public virtual string GetOwnerName()
        {
            return m_shipInfo.m_ownerPlayerName;
        }

        public virtual void UpdateCurrEnergy(float energy)
        {
            // The float-to-uint cast drops the fraction, so 12.9 is stored as 12 and GetCurrEnergy
            // then returns 12. Shield and armor below behave the same way.
            m_shipInfo.m_energyCurr = (uint)energy;
        }

        public virtual void UpdateCurrShield(float shield)
        {
            m_shipInfo.m_shieldCurr = (uint)shield;
        }

        public virtual void UpdateCurrArmor(float armor)
        {
            m_shipInfo.m_armorCurr = (uint)armor;
        }

        public virtual float GetCurrEnergy()
        {
            return m_shipInfo.m_energyCurr;
        }

        public virtual float GetCurrShield()
        {
            return m_shipInfo.m_shieldCurr;
        }

        public virtual float GetCurrArmor()
        {
            return m_shipInfo.m_armorCurr;
        }

        //====ISpaceWeaponEquipDataContainer====
        public virtual ShipSlotGroupInfo[] GetHighSoltGroupItemList()
        {
            // The result always has three entries. The stored high-slot list must not hold more
            // than three groups, or the index would run past the array.
            ShipSlotGroupInfo[] ret = new ShipSlotGroupInfo[3];

            for (int index = 0; index < m_shipInfo.m_highSlotList.Length; index++)
            {
                ShipSlotGroupInfo info = m_shipInfo.m_highSlotList[index];
                if (info != null)
                {
                    // Callers get new objects built by the copy constructor, not the stored
                    // entries, so reassigning fields on them does not touch the ship.
                    ret[index] = new ShipSlotGroupInfo(info);
                }
                else
                {
                    // Empty groups stay null in the result, so each array index still matches its
                    // slot position.
                    ret[index] = null;
                }
            }

            return ret;
        }

        public virtual AmmoInfo[] GetHighSoltAmmoList()
        {
            // Follows the same three-entry, position-preserving rule as GetHighSoltGroupItemList,
            // but for the ammo loaded in each high-slot group.
            AmmoInfo[] ret = new AmmoInfo[3];
            for (int index = 0; index < m_shipInfo.m_highSlotAmmoList.Length; index++)
            {
                AmmoInfo info = m_shipInfo.m_highSlotAmmoList[index];
                if (info != null)
                {
                    ret[index] = new AmmoInfo(info);
                }
                else
                {
                    ret[index] = null;
                }
            }

            return ret;
        }

        public virtual List<ShipSlotGroupInfo> GetMiddleSlotItemList()
        {
            // The result has one entry per stored slot, with null kept for empty slots, so indices
            // line up with slot positions.
            List<ShipSlotGroupInfo> ret = new List<ShipSlotGroupInfo>();
            foreach (ShipSlotGroupInfo info in m_shipInfo.m_middleSlotList)
            {
                if (info == null)
                {
                    ret.Add(null);
                }
                else
                {
                    ret.Add(new ShipSlotGroupInfo(info));
                }
            }

            return ret;
        }

        public virtual List<ShipSlotGroupInfo> GetLowSlotItemList()
        {
            // Follows the same position-preserving copy as GetMiddleSlotItemList, for low slots.
            List<ShipSlotGroupInfo> ret = new List<ShipSlotGroupInfo>();
            foreach (ShipSlotGroupInfo info in m_shipInfo.m_lowSlotList)
            {
                if (info == null)
                {
                    ret.Add(null);
                }
                else
                {
                    ret.Add(new ShipSlotGroupInfo(info));
                }
            }

            return ret;
        }

        public virtual void UpdateSlotGroupInfo(ShipEquipSlotType slotType, int groupIndex, int storeItemIndex)
        {
            // NPC slot contents are fixed when the ship info is built, and any call here always
            // throws.
            throw new NotImplementedException("UpdateSlotGroupInfo can't call in NpcShip!");
        }

        /// <summary>
        /// groupIndex must be a valid index into m_highSlotAmmoList. An empty entry is created on
        /// demand, then all three fields are overwritten.
        /// </summary>
        public virtual void UpdateSlotGroupAmmoInfo(int groupIndex, StoreItemType ammoType, int ammoConfigId, int ammoCount)
        {
            AmmoInfo ammoInfo = m_shipInfo.m_highSlotAmmoList[groupIndex];
            if (ammoInfo == null)
            {
                ammoInfo = new AmmoInfo();
                m_shipInfo.m_highSlotAmmoList[groupIndex] = ammoInfo;
            }

            ammoInfo.m_ammoType = ammoType;
            ammoInfo.m_ammoConfigId = ammoConfigId;
            ammoInfo.m_ammoCount = ammoCount;
            // A group with no ammo id and no count goes back to null. For example, (2, anyType, 0,
            // 0) leaves index 2 null, whatever ammoType was passed.
            if (ammoInfo.m_ammoCount <= 0 &&
                ammoInfo.m_ammoConfigId == 0)
            {
                m_shipInfo.m_highSlotAmmoList[groupIndex] = null;
            }
        }

        //====IShipItemStoreDataContainer====
        public virtual List<ShipStoreItemInfo> GetShipStoreItemList()
        {
            // Unlike the slot getters, null entries are skipped here, so the result can be shorter
            // than the stored list and its indices need not match.
            List<ShipStoreItemInfo> ret = new List<ShipStoreItemInfo>();
            foreach(ShipStoreItemInfo info in m_shipInfo.m_shipStoreItemList)
            {
                if (info == null)
                    continue;

                ret.Add(new ShipStoreItemInfo(info));
            }

            return ret;
        }

        /// <summary>
        /// Only the first stored entry that IsContainSameItem matches is changed, and nothing
        /// happens when none matches. The count is set, not added, and leaving out isFreezing
        /// resets the freeze flag to false.
        /// </summary>
        public virtual void UpdataShipStoreItem(ShipStoreItemInfo shipItemInfo, int count, bool isFreezing = false)
        {
            foreach (ShipStoreItemInfo info in m_shipInfo.m_shipStoreItemList)
            {
                if (info == null || info.m_itemInfo == null)
                    continue;

                if(info.IsContainSameItem(shipItemInfo))
                {
                    info.m_itemInfo.m_count = count;
                    info.m_isFreezing = isFreezing;
                    break;
                }
            }
        }

        public virtual void AddShipStoreItem(ShipStoreItemInfo shipItemInfo)
        {
            // The item is appended as a new object with no merge, so adding an item already
            // present leaves two matching entries.
            m_shipInfo.m_shipStoreItemList.Add(new ShipStoreItemInfo(shipItemInfo));
        }

        public void RemoveShipStoreItem(ShipStoreItemInfo shipItemInfo)
        {
            // This removes only the first matching entry. The break right after Remove ends the
            // loop before the enumerator resumes over the changed collection, which for a List
            // would throw.
            foreach (ShipStoreItemInfo info in m_shipInfo.m_shipStoreItemList)
            {
                if (info == null || info.m_itemInfo == null)
                    continue;

                if (info.IsContainSameItem(shipItemInfo))
                {
                    m_shipInfo.m_shipStoreItemList.Remove(info);
                    break;
                }
            }
        }

        public virtual List<int> GetStaticBufList()
        {
            // This returns the stored list itself, so changes made by the caller alter the ship's
            // buffs. The same holds for GetDynamicBufList.
            return m_shipInfo.m_staticBufList;
        }

        public virtual List<object> GetDynamicBufList()
        {
            return m_shipInfo.m_dynamicBufList;
        }

        public void AddGuildSolarSystemBuf(List<int> bufList)
        {
            // The ids are appended with no duplicate check, so calling this twice with the same
            // list adds each buff twice.
            m_shipInfo.m_staticBufList.AddRange(bufList);
        }
        
        /// <summary>
        /// The result is built in dependency order: monster config, then NPC ship config, then the
        /// template chosen by level, then the template's slots. Each missing link logs an error and
        /// returns null. The level-based drop and buff ids are optional and stay unset when no
        /// level range matches.
        /// </summary>
        public static SolarSystemNpcShipInstanceInfo CreateNpcSpaceShipInstanceInfoByNpcShipId(
            int npcMonsterConfId, int monsterLevel, bool isCaptainShip, string customShipName = null)
        {
            //这个函数有着上下文依据,建议不要拆分

            ConfigDataNpcMonsterInfo npcMonsterInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcMonsterInfo(npcMonsterConfId);
            if (npcMonsterInfo == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, "ServerSpaceScene::GetNpcSpaceShipInstanceInfo " +
                    "ConfId={0} error. monsterLevel={1}", npcMonsterConfId, monsterLevel);
                return null;
            }

            ConfigDataNpcShipInfo npcShipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShipInfo(npcMonsterInfo.NpcShipID);
            if (npcShipInfo == null || npcShipInfo.ShipTemplateInfo.Count == 0)
            {
                CommonLogHelper.LogImp.ErrorLog(false, "ServerSpaceScene::GetNpcSpaceShipInstanceInfo " +
                    "ConfId={0} error. monsterLevel={1}", npcMonsterInfo.NpcShipID, monsterLevel);
                return null;
            }

            SolarSystemNpcShipInstanceInfo ret = new SolarSystemNpcShipInstanceInfo();
            // 0 means no template level range contains monsterLevel, and it is treated as failure
            // below.
            ret.m_npcShipTemplateId = GetNpcShipTemplateIdByMonsterLevel(npcShipInfo, monsterLevel);
            if (ret.m_npcShipTemplateId == 0)
            {
                CommonLogHelper.LogImp.ErrorLog(false, "ServerSpaceScene::GetNpcSpaceShipInstanceInfo NpcShipTemplateId error monsterLevel={0}",
                    monsterLevel);
                return null;
            }

            // 这里设置物种属性
            ConfigDataNpcShipTemplateInfo shipTempInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShipTemplateInfo(ret.m_npcShipTemplateId);
            ret.m_shipConfId = shipTempInfo.ShipConfId;
            ConfigDataSpaceShipInfo shipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipTempInfo.ShipConfId);
            // When no custom name is given, the name is an empty string rather than null.
            ret.m_shipName = string.IsNullOrEmpty(customShipName) ? string.Empty : customShipName; //刷怪点刷怪时，怪物船名为空

            // 先填充武器装备信息
            #region equip

            int i = 0;
            // i moves forward for every template entry, including empty ones marked
            // StoreItemType_Max. This keeps each group at the same index as its template entry and
            // leaves the skipped ones null.
            foreach (ConfHighSlotInfo item in shipTempInfo.HighSlotInfo)
            {
                if (item.ItemType != StoreItemType.StoreItemType_Max)
                {
                    ret.m_highSlotList[i] = new ShipSlotGroupInfo()
                    {
                        m_itemType = item.ItemType,
                        m_configId = item.ItemId,
                        m_storeIndex = -1,
                    };

                    ret.m_highSlotAmmoList[i] = new AmmoInfo()
                    {
                        m_ammoType = item.AmmoItemType,
                        m_ammoConfigId = item.AmmoItemId
                    };
                }

                i++;
            }

            // A config id of 0 adds a null placeholder so slot positions are kept. Any non-zero id
            // becomes an equipment group.
            foreach (int item in shipTempInfo.MiddleSlotInfo)
            {
                if (item != 0)
                {
                    ret.m_middleSlotList.Add(new ShipSlotGroupInfo()
                    {
                        m_itemType = StoreItemType.StoreItemType_Equip,
                        m_configId = item
                    });
                }
                else
                {
                    ret.m_middleSlotList.Add(null);
                }
            }

            foreach (int item in shipTempInfo.LowSlot)
            {
                if (item != 0)
                {
                    ret.m_lowSlotList.Add(new ShipSlotGroupInfo()
                    {
                        m_itemType = StoreItemType.StoreItemType_Equip,
                        m_configId = item
                    });
                }
                else
                {
                    ret.m_lowSlotList.Add(null);
                }
            }

            ret.m_npcShipConfId = npcShipInfo.ID;
            ret.m_npcMonsterConfId = npcMonsterInfo.ID;
            ret.m_armorCurr = npcMonsterInfo.InitArmor;
            ret.m_shieldCurr = npcMonsterInfo.InitShield;
            ret.m_energyCurr = npcMonsterInfo.InitEnergy;
            // The per-level base buffs go in first, and the level-range buffs chosen below are
            // appended after them.
            ret.m_staticBufList.AddRange(npcMonsterInfo.BufIdForEveryLevel);

            #endregion

            // 填充吨度等级属性
            ret.m_monsterLevel = monsterLevel;

            ConfigDataNpcMonsterLevelDropInfo npcMonsterDropInfo = GetNpcMonsterLevelDropInfoByShipConfigAndLevel(
                npcMonsterInfo.MonsterLevelDropInfoId, monsterLevel);
            // When no drop range covers the level, m_npcMonsterLevelDropConfId keeps its default
            // value.
            if (npcMonsterDropInfo != null)
            {
                ret.m_npcMonsterLevelDropConfId = npcMonsterDropInfo.ID;
            }

            ConfigDataNpcMonsterLevelBufInfo npcMonsterBufInfo = GetNpcMonsterLevelBufInfoByShipConfigAndLevel(
                npcMonsterInfo.MonsterLevelBufInfoId, monsterLevel);
            if (npcMonsterBufInfo != null)
            {
                ret.m_npcMonsterLevelBufConfId = npcMonsterBufInfo.ID;
                if (!isCaptainShip) //旗舰buff在上级函数中填充
                {
                    ret.m_staticBufList.AddRange(npcMonsterBufInfo.BufList);
                }
            }

            return ret;
        }

        /// <summary>
        /// The first template whose inclusive [LvMin, LvMax] contains the level wins. With ranges
        /// [1,10] and [11,20], level 10 picks the first one, level 11 picks the second, and level
        /// 25 returns 0.
        /// </summary>
        public static int GetNpcShipTemplateIdByMonsterLevel(ConfigDataNpcShipInfo npcShipConf, int monsterLevel)
        {
            if (npcShipConf == null ||
                npcShipConf.ShipTemplateInfo.Count == 0)
            {
                return 0;
            }

            foreach (NpcShipInfoShipTemplateInfo item in npcShipConf.ShipTemplateInfo)
            {
                if (item.LvMin <= monsterLevel && monsterLevel <= item.LvMax)
                {
                    return item.ShipTemplateId;
                }
            }

            return 0;
        }

        /// <summary>
        /// This returns the first drop entry in LevelDropInfoList whose inclusive
        /// StartLevel..EndLevel covers monsterLevel. It returns null when the list config is
        /// missing or no range matches. Each listed id must resolve to a config entry, because
        /// inner_info is read without a null check.
        /// </summary>
        public static ConfigDataNpcMonsterLevelDropInfo GetNpcMonsterLevelDropInfoByShipConfigAndLevel(int npcMonsterLevelDropId, int monsterLevel)
        {
            ConfigDataNpcMonsterLevelDropListInfo info = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcMonsterLevelDropListInfo(npcMonsterLevelDropId);
            if (info == null)
            {
                return null;
            }
            foreach (int id in info.LevelDropInfoList)
            {
                ConfigDataNpcMonsterLevelDropInfo inner_info = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcMonsterLevelDropInfo(id);
                if (monsterLevel >= inner_info.StartLevel &&
                    monsterLevel <= inner_info.EndLevel)
                {
                    return inner_info;
                }
            }

            return null;
        }

        /// <summary>
        /// Mirrors the drop lookup for the level buff list: the first inclusive level range that
        /// covers monsterLevel wins, and null is returned when the list is missing or nothing
        /// matches.
        /// </summary>
        public static ConfigDataNpcMonsterLevelBufInfo GetNpcMonsterLevelBufInfoByShipConfigAndLevel(int npcMonsterLevelBufId, int monsterLevel)
        {
            ConfigDataNpcMonsterLevelBufListInfo info = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcMonsterLevelBufListInfo(npcMonsterLevelBufId);
            if (info == null)
            {
                return null;
            }
            foreach (int id in info.LevelBufInfoList)
            {
                ConfigDataNpcMonsterLevelBufInfo inner_info = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcMonsterLevelBufInfo(id);
                if (monsterLevel >= inner_info.StartLevel &&
                    monsterLevel <= inner_info.EndLevel)
                {
                    return inner_info;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Builds its ship info from a captain-ship config instead of taking one from the caller, and
    /// records a repair flag fixed at construction.
    /// </summary>
    [Serializable]
    public class StaticHiredCaptainShipDataContainerDefault : NpcShipDataContainerBase, IStaticHiredCaptainShipDataContainer
    {
        bool m_needRepair;

        /// <summary>
        /// The base default constructor runs first and leaves m_shipInfo null. It is filled here,
        /// and construction throws rather than leave the container with no ship info.
        /// </summary>
        public StaticHiredCaptainShipDataContainerDefault(int npcCaptainShipId, bool needRepair) 
        {
            m_shipInfo = CreateNpcSpaceShipInstanceInfoByNpcCaptainShipId(npcCaptainShipId);
            if (m_shipInfo == null)
            {
                throw new System.ArgumentException("NpcShipDataContainerBase npcCaptainShipId is not valid!");
            }

            m_needRepair = needRepair;
        }

        public bool IsNeedRepire()
        {
            return m_needRepair;
        }

        private SolarSystemNpcShipInstanceInfo CreateNpcSpaceShipInstanceInfoByNpcCaptainShipId(int npcCaptainShipId)
        {
            ConfigDataNpcCaptainShipInfo captainShipConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainShipInfo(npcCaptainShipId);
            if (captainShipConfInfo != null)
            {
                // Captain ships are built at level 0 with isCaptainShip true. The NPC ship config
                // therefore needs a template range that includes 0, or the builder returns null
                // and the constructor throws ArgumentException.
                return CreateNpcSpaceShipInstanceInfoByNpcShipId(captainShipConfInfo.NpcMonsterConfId, 0, true);
            }
            return null;
        }
    }
}

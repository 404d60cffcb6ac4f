/*
 * Validates player-made ship loadout templates and checks whether one can be applied to a hangared
 * ship. Player templates come from a per-player data container. Predefined templates are built
 * once from config into a static dictionary shared by every instance, keyed by ship config id.
 * Initialize must run before PostInitialize, which fills that dictionary under a lock. The apply
 * check resolves a template and compares it with the ship's current fit. It then totals the items
 * the template needs and splits any shortfall into bind-money purchases and items that have no
 * bind-money price, reporting the first failure as a negative error code.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EllaLio.InvalidCharacterFilter;
using EllaLio.SensitiveWords;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockShipCustomTemplateBase
    {
        
        protected ILBPlayerContext m_playerCtx;
        protected LogicBlockItemStoreBase m_lbItemStore;
        protected LogicBlockShipHangarsBase m_lbHangars;
        protected IShipCustomTemplateDataContainer m_dc;

        /// <summary>
        /// A player may hold at most 100 templates. Names are limited to 50 bytes of UTF-16, which
        /// is 25 basic characters.
        /// </summary>
        private const int ShipCustomTeamplateCountMax = 100;
        private const int ShipCustomTeamplateNameLenMax = 50;

        /// <summary>
        /// Re-reads the data container on every access, so it reflects adds and removes made
        /// through m_dc.
        /// </summary>
        protected List<ShipCustomTemplateInfo> m_customTemplateList
        {
            get
            {
                return m_dc.GetTemplateList();
            }
        }

        /// <summary>
        /// Shared by all instances and keyed by ship config id; each list holds that ship's
        /// predefined templates with m_canBeDelete false.
        /// </summary>
        protected static Dictionary<int, List<ShipCustomTemplateInfo>> s_preCustomTemplateList = new Dictionary<int, List<ShipCustomTemplateInfo>>();

        public LogicBlockShipCustomTemplateBase()
        {
        }

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_playerCtx = lbPlayerCtx;
            m_dc = m_playerCtx.GetShipCustomTemplateDC();
            m_lbItemStore = m_playerCtx.GetLBItemStore();            
            m_lbHangars = m_playerCtx.GetLBShipHangars();
            return true;
        }

        /// <summary>
        /// The lock serialises the one-time build; InitPreCustomTemplateInfoDic returns at once if
        /// the dictionary already has entries, so later calls add nothing.
        /// </summary>
        public virtual bool PostInitialize()
        {
            lock (s_preCustomTemplateList)
                InitPreCustomTemplateInfoDic();
            return true;
        }

        /// <summary>
        /// Searches only the player's own templates; predefined templates are not considered.
        /// </summary>
        public bool HasTemplate4Ship(int shipId)
        {
            foreach(var item in m_customTemplateList)
            {
                if (item.m_shipConfId != shipId)
                    continue;
                return true;
            }
            return false;
        }

        public List<ShipCustomTemplateInfo> GetTemplateList()
        {
            return m_dc.GetTemplateList();
        }

        /// <summary>
        /// Hands out the shared static dictionary itself rather than a copy.
        /// </summary>
        public Dictionary<int, List<ShipCustomTemplateInfo>> GetPreCustomTemplateDic()
        {
            return s_preCustomTemplateList;
        }

        protected ShipCustomTemplateInfo GetTemplateByIndex(int templateIndex)
        {
            return m_dc.GetTemplateByIndex(templateIndex);
        }

        /// <summary>
        /// Rejects a template flagged as undeletable (-1504), which is how predefined templates are
        /// marked. It then enforces the 100-template cap (-1505) before the content checks.
        /// </summary>
        public bool CheckShipCustomTemplateAdd(ShipCustomTemplateInfo info, out int errCode)
        {
            errCode = 0;
            var canBeDelete = info.m_canBeDelete;
            if (!canBeDelete)
            {
                errCode = -1504;
                return false;
            }
            if (m_customTemplateList.Count >= ShipCustomTeamplateCountMax)
            {
                errCode = -1505;
                return false;
            }
            if (!CheckShipCustomTemplateInfo(info, out errCode))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A missing index gives -1508; an undeletable template gives -1509.
        /// </summary>
        public bool CheckShipCustomTemplateRemove(int index, out int errCode)
        {
            errCode = 0;
            var templateInfo = GetTemplateByIndex(index);
            if (templateInfo == null)
            {
                errCode = -1508;
                return false;
            }
            if (!templateInfo.m_canBeDelete)
            {
                errCode = -1509;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies the same name rules as CheckShipCustomTemplateInfo, but uses -1511 for an
        /// undeletable template.
        /// </summary>
        public bool CheckShipCustomTemplateUpdate(int index, string name, out int errCode)
        {
            errCode = 0;
            var templateInfo = GetTemplateByIndex(index);
            if (templateInfo == null)
            {
                errCode = -1508;
                return false;
            }
            if (!templateInfo.m_canBeDelete)
            {
                errCode = -1511;
                return false;
            }
            if (string.IsNullOrEmpty(name)
                || Encoding.Unicode.GetByteCount(name) > ShipCustomTeamplateNameLenMax
            )
            {
                errCode = -1502;
                return false;
            }
            if (!InvalidCharacterFilterBase.Instance.CharacterValidCheck(name))
            {
                errCode = -1503;
                return false;
            }
            if (SensitiveWords.SensitiveWords.IsSensitiveWord(name))
            {
                errCode = -1503;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks run in this order: slot counts against the ship config (-1501), name length
        /// (-1502), invalid characters or sensitive words (-1503), unknown equipment (-1506),
        /// unknown ammo (-1507). A null or zero slot entry means the slot is empty and is skipped.
        /// </summary>
        protected bool CheckShipCustomTemplateInfo(ShipCustomTemplateInfo info, out int errCode)
        {
            errCode = 0;
            var shipConfId = info.m_shipConfId;
            var shipConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipConfId);
            // The high-slot count must equal the length of the config's HighSlotDesc, while middle
            // and low slots are compared with plain counts.
            if(info.m_highSlot.Count != shipConfInfo.HighSlotDesc.Count)
            {
                errCode = -1501;
                return false;
            }
            if(info.m_middleSlot.Count != shipConfInfo.MiddleSlotCount)
            {
                errCode = -1501;
                return false;
            }
            if(info.m_lowSlot.Count != shipConfInfo.LowSlotCount)
            {
                errCode = -1501;
                return false;
            }
            if(string.IsNullOrEmpty(info.m_name) 
                || System.Text.Encoding.Unicode.GetByteCount(info.m_name) > ShipCustomTeamplateNameLenMax
            )
            {
                errCode = -1502;
                return false;
            }
            if (!InvalidCharacterFilterBase.Instance.CharacterValidCheck(info.m_name))
            {
                errCode = -1503;
                return false;
            }
            if (SensitiveWords.SensitiveWords.IsSensitiveWord(info.m_name))
            {
                errCode = -1503;
                return false;
            }
            foreach (var item in info.m_highSlot)
            {
                if (item == null)
                    continue;                
                if (item.ItemId == 0)
                    continue;
                var weaponCfg = LBStoreItem.GetStoreItemConfigData(item.ItemId, item.ItemType);
                if (weaponCfg == null)
                {
                    errCode = -1506;
                    return false;
                }
                // Ammo is checked only for a slot that has a weapon, because an empty weapon slot
                // continues before this point.
                if (item.AmmoItemId == 0)
                    continue;
                var ammoCfg = LBStoreItem.GetStoreItemConfigData(item.AmmoItemId, item.AmmoItemType);
                if (ammoCfg == null)
                {
                    errCode = -1507;
                    return false;
                }
            }
            foreach(var item in info.m_middleSlot)
            {                
                if (item == 0)
                    continue;
                var equipCfg = LBStoreItem.GetStoreItemConfigData(item, StoreItemType.StoreItemType_Equip);
                if (equipCfg == null)
                {
                    errCode = -1506;
                    return false;
                }
            }
            foreach(var item in info.m_lowSlot)
            {                
                if (item == 0)
                    continue;
                var equipCfg = LBStoreItem.GetStoreItemConfigData(item, StoreItemType.StoreItemType_Equip);
                if (equipCfg == null)
                {
                    errCode = -1506;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// All out values are set first, so callers get defined values on every early return. Both
        /// item lists stay null if the check fails before the shortage stage.
        /// </summary>
        public bool CheckShipCustomTemplateApply(bool isPredefineTemplate, int templateIndex, ulong shipInstanceId, out ShipCustomTemplateInfo template, out List<ItemInfo> lackBindMoneyBuyableItemList, out double needBindMoney, out List<ItemInfo> lackAuctionItemList, out int errCode)
        {
            template = null;
            errCode = 0;
            lackBindMoneyBuyableItemList = null;
            lackAuctionItemList = null;
            needBindMoney = 0;
            var shipAgent = m_lbHangars.GetILBStaticPlayerShipByInstanceId(shipInstanceId, false);
            if (shipAgent == null)
            {
                errCode = -1512;
                return false;
            }
            // The ship must exist and be in the hangar; either failure gives -1512.
            if (shipAgent.GetLBStaticBasicCtx().GetShipState() != ShipState.InHangar)
            {
                errCode = -1512;
                return false;
            }
            var shipId = shipAgent.GetShipConfInfo().ID;
            // Player templates are looked up by list position, and predefined ones by their
            // m_index within this ship's list. Either way, the template's ship config id must
            // match the ship, otherwise -1508 is returned.
            if (!isPredefineTemplate)
            {
                template = GetTemplateByIndex(templateIndex);
            }
            else
            {
                var preTemplateList = GetPreCustomTemplateInConf(shipId);
                if (preTemplateList != null)
                {
                    foreach (var item in preTemplateList)
                    {
                        if (item.m_index == templateIndex)
                        {
                            template = item;
                            break;
                        }
                    }
                }
            }
            if (template == null || template.m_shipConfId != shipId)
            {
                errCode = -1508;
                return false;
            }
            // Any nonzero code from the equipment setup means the current fit cannot be stripped,
            // and that code is returned unchanged.
            errCode = shipAgent.GetLBWeaponEquipSetup().CheckRemoveAllItemFromSlotGroup();
            if (errCode != 0)
            {
                return false;
            }
            if(IsShipSameWithCustomTemplate(template, shipAgent))
            {
                errCode = -1513;
                return false;
            }
            var templateItemList = GetItemList4Template(template);
            lackBindMoneyBuyableItemList = new List<ItemInfo>();
            lackAuctionItemList = new List<ItemInfo>();
            foreach (var item in templateItemList)
            {
                if (item.m_configId == 0)
                    continue;
                var ownCount = m_lbItemStore.GetMSStoreItemCountById(item.m_type, item.m_configId);
                // Items already fitted on this ship count as owned, since applying the template
                // can reuse them.
                var equipedCount = shipAgent.GetLBWeaponEquipSetupEnv().GetItemEquipedCount(item.m_type, item.m_configId);
                var totalCount = ownCount + equipedCount;
                // Worked case: the template needs 3 of an item, the store holds 1 and 1 is fitted,
                // so the lack is 1.
                if(totalCount < item.m_count)
                {
                    var lackCount = item.m_count - totalCount;
                    var lackItemInfo = new ItemInfo
                    {
                        m_configId = item.m_configId,
                        m_type = item.m_type,
                        m_count = lackCount
                    };
                    // The price covers the whole lacking count, not one unit. A price of 0 means
                    // the item cannot be bought with bind money, so it goes to the auction list.
                    var oneCost = LBStoreItem.CalcBindMoneyBuyPrice(item.m_configId, item.m_type, lackCount);
                    if (oneCost == 0)
                    {
                        lackAuctionItemList.Add(lackItemInfo);
                    }
                    else
                    {
                        lackItemInfo.m_isBind = true;
                        lackBindMoneyBuyableItemList.Add(lackItemInfo);
                        needBindMoney += oneCost;
                    }
                }
            }
            if(m_playerCtx.GetLBCharacter().GetBindMoney() < needBindMoney)
            {
                errCode = -1514;
                return false;
            }
            // Fails when every entry of the template list lacks an auction-only item. An empty
            // template also fails here, because 0 equals 0.
            if(lackAuctionItemList.Count == templateItemList.Count)
            {
                errCode = -1515;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the item list a template requires. Each filled high slot needs one weapon plus a
        /// full clip of its ammo, and ammo is added only for weapon-type items. Each filled middle
        /// or low slot needs one equipment item, but only if that slot is unlocked for the player.
        /// </summary>
        public List<ItemInfo> GetItemList4Template(ShipCustomTemplateInfo template)
        {
            var ret = new List<ItemInfo>();
            foreach (var item in template.m_highSlot)
            {
                if (item == null)
                    continue;
                if (item.ItemId == 0)
                    continue;
                CommonLogicUtil.AddItemInfo2ItemList(ret, new ItemInfo
                {
                    m_configId = item.ItemId,
                    m_type = item.ItemType,
                    m_count = 1
                });
                if (item.AmmoItemId == 0)
                    continue;
                var ammoClipSize = 0;
                if (item.ItemType == StoreItemType.StoreItemType_Weapon)
                {
                    ammoClipSize = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(item.ItemId).AmmoClipSize;
                    CommonLogicUtil.AddItemInfo2ItemList(ret, new ItemInfo
                    {
                        m_configId = item.AmmoItemId,
                        m_type = item.AmmoItemType,
                        m_count = ammoClipSize
                    });
                }
            }
            for (var i = 0; i < template.m_middleSlot.Count; ++i)
            {
                var item = template.m_middleSlot[i];
                if (item == 0)
                    continue;
                if (!IsShipCustomTemplateEquipSlotAvaiable(template.m_shipConfId, ShipEquipSlotType.ShipEquipSlotType_Middle, i))
                    continue;
                CommonLogicUtil.AddItemInfo2ItemList(ret, new ItemInfo
                {
                    m_configId = item,
                    m_type = StoreItemType.StoreItemType_Equip,
                    m_count = 1
                });
            }
            for(var i = 0; i < template.m_lowSlot.Count; ++i)
            {
                var item = template.m_lowSlot[i];
                if (item == 0)
                    continue;
                if (!IsShipCustomTemplateEquipSlotAvaiable(template.m_shipConfId, ShipEquipSlotType.ShipEquipSlotType_Low, i))
                    continue;
                CommonLogicUtil.AddItemInfo2ItemList(ret, new ItemInfo
                {
                    m_configId = item,
                    m_type = StoreItemType.StoreItemType_Equip,
                    m_count = 1
                });
            }
            return ret;
        }

        /// <summary>
        /// Only middle and low slots can be locked. A ship flagged to fly without a driving license
        /// unlocks everything, and a missing license config locks the slot. An empty unlock list,
        /// or an index past its end, means the slot is unlocked. Otherwise the listed level must be
        /// 0 or no higher than the player's license level. Example: with the list [0, 0, 3], index
        /// 2 needs level 3, so a level-2 license gives false.
        /// </summary>
        public bool IsShipCustomTemplateEquipSlotAvaiable(int shipConfId, ShipEquipSlotType slotType, int slotIndex)
        {
            if (slotType != ShipEquipSlotType.ShipEquipSlotType_Middle 
                && slotType != ShipEquipSlotType.ShipEquipSlotType_Low)
                return true;
            var shipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipConfId);
            if((shipInfo.Flag & (int)ShipFlag.ShipFlag_StrikeWithoutDrivingLicense) != 0)
            {
                return true;
            }
            var dlId = LBDrivingLicense.GetDrivingLicenseIdByShipConfig(
                ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipConfId));
            var dl = m_playerCtx.GetLBDrivingLicense().GetDrivingLicense(dlId);
            var dlInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDrivingLicenseInfo(dlId);
            if(dlInfo == null)
            {
                return false;
            }
            List<int> lst = null;
            if(slotType == ShipEquipSlotType.ShipEquipSlotType_Middle)
            {
                lst = dlInfo.MiddleSlotUnlockList;
            }
            else
            {
                lst = dlInfo.LowSlotUnlockList;
            }
            if (lst.Count == 0)
                return true;
            if (lst.Count <= slotIndex)
                return true;
            var levelNeeded = lst[slotIndex];
            if (levelNeeded == 0 || (dl != null && dl.GetLevel() >= levelNeeded))
                return true;
            return false;
        }

        /// <summary>
        /// Returns the stored list itself, or null when the ship has no predefined templates.
        /// </summary>
        public List<ShipCustomTemplateInfo> GetPreCustomTemplateInConf(int shipId)
        {
            var ret = (List<ShipCustomTemplateInfo>)null;
            if (s_preCustomTemplateList.TryGetValue(shipId, out ret))
            {
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Each config entry becomes a template whose m_index is its config key. High slots are
        /// padded with empty entries up to the fixed high-slot dimension. Middle and low slots are
        /// padded with 0 up to the ship's slot counts. Config entries beyond those counts are
        /// dropped, and the templates are grouped by ship config id.
        /// </summary>
        private static void InitPreCustomTemplateInfoDic()
        {
            if (s_preCustomTemplateList.Count != 0)
                return;
            foreach (var kvp in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataShipPreCustomTemplateInfo())
            {
                var conf = kvp.Value;
                var info = new ShipCustomTemplateInfo
                {
                    m_shipConfId = conf.ShipConfId,
                    m_name = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(conf.NameStrKey),
                    m_canBeDelete = false,
                    m_index = kvp.Key
                };
                var shipConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(conf.ShipConfId);

                for (var i = 0; i < (int)ShipEquipSlotDimension.ShipEquipSlotDimension_High; ++i)
                {
                    if (i < conf.HighSlotInfo.Count)
                    {
                        info.m_highSlot.Add(conf.HighSlotInfo[i]);
                    }
                    else
                    {
                        info.m_highSlot.Add(new ConfHighSlotInfo());
                    }
                }
                for (var i = 0; i < shipConfInfo.MiddleSlotCount; ++i)
                {
                    if (i < conf.MiddleSlotInfo.Count)
                    {
                        info.m_middleSlot.Add(conf.MiddleSlotInfo[i]);
                    }
                    else
                    {
                        info.m_middleSlot.Add(0);
                    }
                }
                for (var i = 0; i < shipConfInfo.LowSlotCount; ++i)
                {
                    if (i < conf.LowSlot.Count)
                    {
                        info.m_lowSlot.Add(conf.LowSlot[i]);
                    }
                    else
                    {
                        info.m_lowSlot.Add(0);
                    }
                }
                var list = (List<ShipCustomTemplateInfo>)null;
                if (!s_preCustomTemplateList.TryGetValue(conf.ShipConfId, out list))
                {
                    list = new List<ShipCustomTemplateInfo>();
                    s_preCustomTemplateList.Add(conf.ShipConfId, list);
                }
                list.Add(info);
            }
        }

        /// <summary>
        /// Walks only the ship's own slot groups and returns false at the first difference. A
        /// template slot with no matching group on the ship is never compared.
        /// </summary>
        public bool IsShipSameWithCustomTemplate(ShipCustomTemplateInfo info, ILBStaticPlayerShip ship)
        {
            foreach (var slotGroup in ship.GetLBWeaponEquip().GetAllWeaponEquipSlotGroups())
            {
                var slotType = slotGroup.GetSlotType();
                var groupIndex = slotGroup.GetGroupIndex();
                var weaponConfId = slotGroup.GetItemConfId();
                var storeItemType = slotGroup.GetItemType();
                switch (slotType)
                {
                    case ShipEquipSlotType.ShipEquipSlotType_High:
                        // A group index beyond the template's high-slot list counts as a
                        // difference.
                        if (groupIndex >= info.m_highSlot.Count)
                        {
                            return false;
                        }
                        var slotInfo = info.m_highSlot[groupIndex];
                        // An empty ship group matches only a null template slot or one with item id 0.
                        if (slotGroup.IsGroupEmpty())
                        {
                            if (slotInfo != null && slotInfo.ItemId != 0)
                                return false;
                        }
                        else
                        {
                            if (slotInfo == null
                                || weaponConfId != slotInfo.ItemId
                                || storeItemType != slotInfo.ItemType)
                            {
                                return false;
                            }
                            if (slotGroup.GetAmmoType() != slotInfo.AmmoItemType
                                || slotGroup.GetAmmoConfId() != slotInfo.AmmoItemId)
                            {
                                return false;
                            }
                        }
                        break;
                    // Middle and low groups are compared by item config id alone.
                    case ShipEquipSlotType.ShipEquipSlotType_Middle:
                        if (groupIndex >= info.m_middleSlot.Count)
                        {
                            return false;
                        }
                        var slotId = info.m_middleSlot[groupIndex];
                        if(weaponConfId != slotId)
                        {
                            return false;
                        }
                        break;
                    case ShipEquipSlotType.ShipEquipSlotType_Low:
                        if(groupIndex >= info.m_lowSlot.Count)
                        {
                            return false;
                        }
                        var slotId2 = info.m_lowSlot[groupIndex];
                        if (weaponConfId != slotId2)
                        {
                            return false;
                        }
                        break;
                    default:
                        break;
                }
            }
            return true;
        }

        protected void LogAllItemStoreItems()
        {
            m_lbItemStore.LogAllItemStoreItems();
        }
    }
}

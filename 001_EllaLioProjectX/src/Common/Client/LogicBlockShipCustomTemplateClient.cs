/*
 * Ship fit templates: the player can add, rename and remove saved templates, snapshot a ship's
 * current fit into a new template, check a proposed name, and apply a saved or predefined template
 * to a ship. Applying follows a fixed order: clear the ship's slot groups, apply the currency
 * change, add the listed store items, then equip high, middle and low slots from entries in
 * item2SlotGroupList. GetCustomTemplateByShip records empty slots as zero ids, which are the same
 * values the apply loops skip, so slot positions line up between the two.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using System.Text;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockShipCustomTemplateClient : LogicBlockShipCustomTemplateBase
    {
        public LogicBlockShipCustomTemplateClient()
        {

        }

        public void ShipCustomTemplateAdd(ShipCustomTemplateInfo info)
        {
            m_dc.AddTemplate(info);
        }

        public void ShipCustomTemplateRemove(int index)
        {
            m_dc.RemoveTemplate(index);
        }

        public void ShipCustomTemplateUpdate(int index, string name)
        {
            m_dc.UpdateTemplateName(index, name);
        }

        /// <summary>
        /// A user template is fetched by list index, while a predefined one is matched on its
        /// m_index among the ship config's presets. If nothing matches, templateInfoUsed stays
        /// null, all slot loops are skipped and true is still returned. False is returned only when
        /// clearing the slot groups fails, and that happens before any currency or store change.
        /// </summary>
        public bool ShipCustomTemplateApply(
            bool isPredefineTemplate,
            int templateIndex,
            ulong shipInstanceId,
            List<StoreItemTransformInfo> resumedItemInfoList,
            List<AmmoStoreItemInfo> resumedAmmoInfoList,
            List<StoreItemInfo> storeItemAddList,
            CurrencyUpdateInfo currencyUpdate,
            List<StoreItemTransformInfo> item2SlotGroupList)
        {
            ILBStaticPlayerShip currShip = m_lbHangars.GetILBStaticPlayerShipByInstanceId(shipInstanceId, false);
            int currShipConfId = currShip.GetShipConfInfo().ID;
            ShipCustomTemplateInfo templateInfoUsed = null;
            if (!isPredefineTemplate)
            {
                templateInfoUsed = GetTemplateByIndex(templateIndex);
            }
            else
            {
                foreach (var templateInfo in GetPreCustomTemplateInConf(currShipConfId))
                {
                    if (templateInfo.m_index == templateIndex)
                    {
                        templateInfoUsed = templateInfo;
                        break;
                    }
                }
            }

            var lbWeaponEquipSetup = currShip.GetLBWeaponEquipSetup() as LogicBlockShipCompWeaponEquipSetupClient4PlayerShip;
            if (lbWeaponEquipSetup != null)
            {
                // Clearing runs first, so a failed clear leaves currency and store untouched.
                if (!lbWeaponEquipSetup.RemoveAllItemFromSlotGroup(resumedItemInfoList, resumedAmmoInfoList))
                {
                    return false;
                }
            }


            // Only a non-zero change is passed on to the character.
            if (currencyUpdate.m_changeValue != 0)
            {
                var lbCharacter = ((LogicBlockCharacterClient)m_playerCtx.GetLBCharacter());
                lbCharacter.OnUpdateCurrencyInfo(currencyUpdate);
            }


            // Items are added before the equip loops, which look items up by store index.
            foreach (var storeItemAdd in storeItemAddList)
            {
                var lbitemStore = ((LogicBlockItemStoreClient)m_lbItemStore);
                lbitemStore.AddItemInMSStoreAutoOverlay(storeItemAdd.m_index, storeItemAdd.m_itemInfo.m_instanceId,
                    storeItemAdd.m_itemInfo.m_type, storeItemAdd.m_itemInfo.m_configId, storeItemAdd.m_itemInfo.m_isBind, storeItemAdd.m_itemInfo.m_count,
                    LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
            }

            var lbitemStoreEquip = currShip.GetLBWeaponEquip() as LogicBlockShipCompStaticWeaponEquipClient4PlayerShip;
            // currIndex walks item2SlotGroupList across all three loops in the order high, middle,
            // low. It advances only for non-empty template slots when both equip components exist,
            // so the list needs one entry per such slot, in that order. Example: high [A, empty,
            // B], middle [0, M], low [] use entry 0 for A, entry 1 for B and entry 2 for M.
            int currIndex = 0;
            if (templateInfoUsed != null)
            {
                for (int i = 0; i < templateInfoUsed.m_highSlot.Count; ++i)
                {
                    var highSlot = templateInfoUsed.m_highSlot[i];
                    // Empty high slots, either null or with ItemId 0, consume no list entry.
                    if (highSlot == null || highSlot.ItemId == 0)
                    {
                        continue;
                    }
                    if (lbitemStoreEquip != null && lbWeaponEquipSetup != null)
                    {
                        LBStaticWeaponEquipSlotGroup slot = lbitemStoreEquip.GetHighSlotGroup(i);
                        // Only high slots carry ammo, so the template's ammo id and type go along
                        // with the weapon.
                        SimpleItemInfo ammo = new SimpleItemInfo() { m_id = highSlot.AmmoItemId, m_itemType = highSlot.AmmoItemType };
                        var item2SlotGroup = item2SlotGroupList[currIndex++];
                        // An entry with m_fromIndex -1 is consumed but equips nothing, and so is
                        // one whose store index holds no item.
                        if (item2SlotGroup.m_fromIndex == -1)
                        {
                            continue;
                        }

                        var item = m_lbItemStore.GetItemByIndex(item2SlotGroup.m_fromIndex);
                        if (item == null)
                        {
                            continue;
                        }
                        lbWeaponEquipSetup.SetItem2SlotGroup(slot, item,
                            ammo, null,
                            item2SlotGroup.m_toIndex,
                            item2SlotGroup.m_toInstanceId,
                            out LBStoreItem fromItemNew, out int toIndex);
                    }
                }
            }

            if (templateInfoUsed != null)
            {
                for (int i = 0; i < templateInfoUsed.m_middleSlot.Count; ++i)
                {
                    var itemConfId = templateInfoUsed.m_middleSlot[i];
                    if (itemConfId == 0)
                    {
                        continue;
                    }
                    if (lbitemStoreEquip != null && lbWeaponEquipSetup != null)
                    {
                        LBStaticWeaponEquipSlotGroup slot = lbitemStoreEquip.GetMiddleSlotGroup(i);
                        var item2SlotGroup = item2SlotGroupList[currIndex++];
                        if (item2SlotGroup.m_fromIndex == -1)
                        {
                            continue;
                        }

                        var item = m_lbItemStore.GetItemByIndex(item2SlotGroup.m_fromIndex);
                        if (item == null)
                        {
                            continue;
                        }
                        // Middle slots hold only an item conf id in the template, so an empty ammo
                        // value is passed.
                        lbWeaponEquipSetup.SetItem2SlotGroup(slot, item,
                            new SimpleItemInfo(), null,
                            item2SlotGroup.m_toIndex,
                            item2SlotGroup.m_toInstanceId,
                            out LBStoreItem fromItemNew, out int toIndex);
                    }
                }
            }

            if (templateInfoUsed != null)
            {
                for (int i = 0; i < templateInfoUsed.m_lowSlot.Count; ++i)
                {
                    var itemConfId = templateInfoUsed.m_lowSlot[i];
                    if (itemConfId == 0)
                    {
                        continue;
                    }
                    if (lbitemStoreEquip != null && lbWeaponEquipSetup != null)
                    {
                        LBStaticWeaponEquipSlotGroup slot = lbitemStoreEquip.GetLowSlotGroup(i);
                        var item2SlotGroup = item2SlotGroupList[currIndex++];
                        if (item2SlotGroup.m_fromIndex == -1)
                        {
                            continue;
                        }

                        var item = m_lbItemStore.GetItemByIndex(item2SlotGroup.m_fromIndex);
                        if (item == null)
                        {
                            continue;
                        }
                        lbWeaponEquipSetup.SetItem2SlotGroup(slot, item,
                            default(SimpleItemInfo), null,
                            item2SlotGroup.m_toIndex,
                            item2SlotGroup.m_toInstanceId,
                            out LBStoreItem fromItemNew, out int toIndex);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The limit is in UTF-16 bytes, not characters: 20 bytes is 10 characters from the Basic
        /// Multilingual Plane, or fewer if surrogate pairs are used.
        /// </summary>
        protected const int ShipCustomTemplateInfoNameLengthMax = 20;

        /// <summary>
        /// Builds a new, unsaved template from the ship's current fit, with m_index -1 and
        /// deletable. templateNameCreator names it from the ship's localized name and a
        /// temporary-name string.
        /// </summary>
        public ShipCustomTemplateInfo GetCustomTemplateByShip(ILBStaticPlayerShip ship, Func<string, string, string> templateNameCreator)
        {
            var current = new ShipCustomTemplateInfo();
            current.m_shipConfId = ship.GetShipConfInfo().ID;
            current.m_canBeDelete = true;
            var confSpaceShip = ship.GetShipConfInfo();
            var shipName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(confSpaceShip.NameStrKey);
            var tempNameKey = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_ShipCustomTemplateInfoTemporaryName);
            var temp = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(tempNameKey);
            var templateName = templateNameCreator(shipName, temp);
            current.m_name = templateName;

            var templat = GetTemplateList();
            if (templat != null)
            {
                // A counter is appended until the name is unique. The scan restarts from the first
                // template after each rename, and count keeps growing: with existing names N and
                // N1, the name goes N, then N1, then N2.
                var count = 1;
                int i = 0;
                while (templat.Count > i)
                {
                    if (templat[i].m_name == current.m_name)
                    {
                        current.m_name = templateName + count;
                        count++;
                        i = 0;
                    }
                    else
                    {
                        i++;
                    }
                }
            }


            current.m_index = -1;
            // Every high slot group adds an entry, using an empty ConfHighSlotInfo when nothing is
            // equipped, so position i matches slot group i when the template is applied.
            current.m_highSlot = new List<ConfHighSlotInfo>();
            var lbEquip = ship.GetLBWeaponEquip();
            for (int i = 0; i < lbEquip.GetHighSlotGroupCount(); ++i)
            {
                var slotGroup = lbEquip.GetHighSlotGroup(i);
                if (slotGroup.GetItemConfId() != 0)
                {
                    var highslot = new ConfHighSlotInfo
                    {
                        ItemId = slotGroup.GetItemConfId(),
                        ItemType = slotGroup.GetItemType(),
                        AmmoItemId = slotGroup.GetAmmoConfId(),
                        AmmoItemType = slotGroup.GetAmmoType(),
                        AmmoCount = slotGroup.GetAmmoCount()
                    };
                    current.m_highSlot.Add(highslot);
                }
                else
                {
                    current.m_highSlot.Add(new ConfHighSlotInfo());
                }
            }

            // Middle and low slots store only the item conf id, with 0 when empty, which the apply
            // loops skip.
            current.m_middleSlot = new List<int>();
            for (int i = 0; i < lbEquip.GetMiddleSlotGroupCount(); ++i)
            {
                var slotGroup = lbEquip.GetMiddleSlotGroup(i);
                current.m_middleSlot.Add(slotGroup.GetItemConfId());
            }

            current.m_lowSlot = new List<int>();
            for (int i = 0; i < lbEquip.GetLowSlotGroupCount(); ++i)
            {
                var slotGroup = lbEquip.GetLowSlotGroup(i);
                current.m_lowSlot.Add(slotGroup.GetItemConfId());
            }
            return current;
        }

        /// <summary>
        /// The checks run in order: length, then characters, then sensitive words. errCode is 0 on
        /// success, -1502 for a null, empty or over-long name, and -1503 for either content check.
        /// </summary>
        public bool CheckShipCustomTemplateInfoNameValid(string name, out int errCode)
        {
            errCode = 0;
            // A 10-character name is 20 bytes and passes; an 11-character name is 22 bytes and
            // fails.
            if (string.IsNullOrEmpty(name) || Encoding.Unicode.GetByteCount(name) > ShipCustomTemplateInfoNameLengthMax)
            {
                errCode = -1502;
                return false;
            }
            if (!EllaLio.InvalidCharacterFilter.InvalidCharacterFilterBase.Instance.CharacterValidCheck(name))
            {
                errCode = -1503;
                return false;
            }
            if (EllaLio.SensitiveWords.SensitiveWords.IsSensitiveWord(name))
            {
                errCode = -1503;
                return false;
            }
            return true;
        }
    }
}

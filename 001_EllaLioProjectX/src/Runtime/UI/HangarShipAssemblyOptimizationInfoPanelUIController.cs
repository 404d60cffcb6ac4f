/*
 * Turns a ship's assembly analysis into a list of info cards and displays them.
 * UpdatePanelInformation reads the ship-type optimization config and the ship's weapon and
 * equipment slots. It then builds up to three ItemSupportInfo cards in a fixed order: unsuitable
 * weapons, unsuitable equipment, and incomplete assembly. UpdateAllItemInformation shows those
 * cards by reusing a growing pool of item controllers cloned from a template and hiding the unused
 * ones. OnBindFiledsCompleted must run before any update, because it sets up the template's
 * controllers that the clones are looked up by and then hides the template.
 */
using UnityEngine;
using System;
using EllaLio.ZendaNex.Runtime.UI;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipAssemblyOptimizationInfoPanelUIController :
        UIControllerBase
    {
        /// <summary>
        /// Selects the row style in the item controller. With None, no item rows are shown and only
        /// descriptions appear.
        /// </summary>
        public enum AssemblyOptimizationInfoType
        {
            None,
            WeaponItem,
            EquipItem,
        }

        /// <summary>
        /// Data for one card: a title, localized item names and description lines. The constructor
        /// starts both lists empty, so callers can Add straight away and Count checks never see
        /// null.
        /// </summary>
        public class ItemSupportInfo
        {
            public string m_titleText;
            public AssemblyOptimizationInfoType m_type;
            public List<string> m_itemTextList;
            public List<string> m_descTextList;
            public ItemSupportInfo()
            {
                m_itemTextList = new List<string>();
                m_descTextList = new List<string>();
            }
        }

        [AutoBind("./FrameImage/InfoItemGroup",
            AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_infoItemGroup;
        [AutoBind("./FrameImage/InfoItemGroup/InfoElement",
            AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_infoElement;
        [AutoBind("./BackGroundButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_backGroundButton;

        /// <summary>
        /// Card pool; card i shows infos[i]. It only grows, and surplus cards are hidden.
        /// </summary>
        private List<HangarShipAssemblyOptimizationInfoItemUIController> m_itemInfoUICtrlList =
            new List<HangarShipAssemblyOptimizationInfoItemUIController>();

        public void UpdatePanelInformation(
            ILBStaticPlayerShip playerShip,
            ShipHangarUITask.ShipAssemblyOptimizationInfo optimizationInfo)
        {
            // playerShip must be an LBStaticPlayerShipClient. Any other implementation makes the
            // as-cast null, and this call then throws NullReferenceException.
            var shipType = (playerShip as LBStaticPlayerShipClient).GetShipType();
            // The config row is keyed by the ship type as an int. It supplies WeaponStrKey and
            // EquipStrKey, the single description line used on each of the first two cards.
            var optimInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipAssemblyOptimizingInfo((int)shipType);
            var evaInfo = playerShip.GetLBWeaponEquip();
            List<ItemSupportInfo> allInfoList = new List<ItemSupportInfo>();
            // Weapon card: one localized weapon name per listed high-slot index, plus one
            // description. For example, indices [0, 2] give two name lines and one description
            // line.
            if (optimizationInfo.m_unreasonableHightSlotIndexList.Count != 0)
            {
                var itemInfo = new ItemSupportInfo();
                allInfoList.Add(itemInfo);
                itemInfo.m_type = AssemblyOptimizationInfoType.WeaponItem;
                itemInfo.m_titleText = StringFormatUtil.
                    GetStringInStringTableWithId(StringTableId.StringTableId_ShipAssemblyOptimizationTitle_UnreasonableWeaponSize);
                foreach (var itemIndex in optimizationInfo.m_unreasonableHightSlotIndexList)
                {
                    // Each index selects a high slot group, and the group's weapon config supplies
                    // the NameStrKey that is looked up in the default string table.
                    var slotGroup = evaInfo.GetHighSlotGroup(itemIndex);
                    var confInfo = slotGroup.GetConfInfo<ConfigDataWeaponInfo>();
                    itemInfo.m_itemTextList.Add(
                        GameManager.Instance.StringTableManager.
                        GetStringInDefaultStringTable(confInfo.NameStrKey));
                }
                itemInfo.m_descTextList.Add(
                    GameManager.Instance.StringTableManager.
                    GetStringInDefaultStringTable(optimInfo.WeaponStrKey));
            }
            // Equipment card: mirrors the weapon card for mid-slot indices, using equipment config
            // and EquipStrKey.
            if (optimizationInfo.m_unreasonableMidSlotIndexList.Count != 0)
            {
                var itemInfo = new ItemSupportInfo();
                allInfoList.Add(itemInfo);
                itemInfo.m_type = AssemblyOptimizationInfoType.EquipItem;
                itemInfo.m_titleText = StringFormatUtil.
                    GetStringInStringTableWithId(StringTableId.StringTableId_ShipAssemblyOptimizationTitle_UnreasonableEquipSize);
                foreach (var itemIndex in optimizationInfo.m_unreasonableMidSlotIndexList)
                {
                    var slotGroup = evaInfo.GetMiddleSlotGroup(itemIndex);
                    var confInfo = slotGroup.GetConfInfo<ConfigDataShipEquipInfo>();
                    itemInfo.m_itemTextList.Add(
                        GameManager.Instance.StringTableManager.
                        GetStringInDefaultStringTable(confInfo.NameStrKey));
                }
                itemInfo.m_descTextList.Add(
                    GameManager.Instance.StringTableManager.
                    GetStringInDefaultStringTable(optimInfo.EquipStrKey));
            }
            // Incomplete-assembly card: created when any shortfall flag or list is set. m_type
            // stays at its default None and no item texts are added, so the item controller hides
            // its item group and shows only descriptions.
            if(optimizationInfo.m_emptyHightSlotIndexList.Count != 0
                || optimizationInfo.m_emptyMidSlotIndexList.Count != 0
                || optimizationInfo.m_lowSlotGroupContainsEmptySlot
                || optimizationInfo.m_lowPowerUtilization)
            {
                var itemInfo = new ItemSupportInfo();
                allInfoList.Add(itemInfo);
                itemInfo.m_titleText = StringFormatUtil.
                    GetStringInStringTableWithId(StringTableId.StringTableId_ShipAssemblyOptimizationTitle_InsufficientAssembly);
                if(optimizationInfo.m_emptyHightSlotIndexList.Count != 0)
                {
                    itemInfo.m_descTextList.Add(
                        StringFormatUtil.GetStringInStringTableWithId(
                            StringTableId.StringTableId_ShipAssemblyOptimization_EmptyWeaponSlot));
                }
                // Empty mid slots and empty low slots share one message, so both being true still
                // adds a single line. Empty high slots with low power utilization gives two lines.
                if(optimizationInfo.m_emptyMidSlotIndexList.Count != 0
                || optimizationInfo.m_lowSlotGroupContainsEmptySlot)
                {
                    itemInfo.m_descTextList.Add(
                        StringFormatUtil.GetStringInStringTableWithId(
                            StringTableId.StringTableId_ShipAssemblyOptimization_EmptyNoneWeaponSlot));
                }
                if (optimizationInfo.m_lowPowerUtilization)
                {
                    itemInfo.m_descTextList.Add(
                        StringFormatUtil.GetStringInStringTableWithId(
                            StringTableId.StringTableId_ShipAssemblyOptimization_LowPowerUtilizationRate));
                }
            }

            // List order sets display order: weapons, equipment, then incomplete assembly. An
            // empty list hides every card.
            UpdateAllItemInformation(allInfoList);
        }

        private void UpdateAllItemInformation(
            List<ItemSupportInfo> infos)
        {
            // Grows the pool to the card count. With 1 existing controller and 3 infos, two clones
            // are added.
            if (infos.Count > m_itemInfoUICtrlList.Count)
            {
                for(int i=m_itemInfoUICtrlList.Count;i<infos.Count;i++)
                {
                    // The clone is parented under the group with worldPositionStays false; it
                    // inherits the template's inactive state.
                    GameObject newElement = GameObject.Instantiate
                        (m_infoElement, m_infoItemGroup, false);
                    HangarShipAssemblyOptimizationInfoItemUIController itemController =
                        newElement.GetComponent<HangarShipAssemblyOptimizationInfoItemUIController>();
                    m_itemInfoUICtrlList.Add(itemController);
                }
            }
            // Covers the whole pool so surplus cards are turned off. Each card is activated before
            // UpdateItemInformation fills it.
            for(int i=0;i<m_itemInfoUICtrlList.Count;i++)
            {
                if(i < infos.Count)
                {
                    UnityUtil.SetGameObjectActive(m_itemInfoUICtrlList[i].gameObject, true);
                    m_itemInfoUICtrlList[i].UpdateItemInformation(infos[i]);
                }
                else
                {
                    UnityUtil.SetGameObjectActive(m_itemInfoUICtrlList[i].gameObject, false);
                }
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Sets up controllers on the template so that clones made in UpdateAllItemInformation
            // can fetch the item controller with GetComponent. The template is then hidden so it
            // never shows as a card.
            PrefabControllerCreater.CreateAllControllers(m_infoElement);
            UnityUtil.SetGameObjectActive(m_infoElement, false);
        }
    }
}

/*
 * Fills a reward panel in two regions: fixed child slots under MoneyGroup for currency-like
 * values, and item icon slots from the base controller for items. SetQuestRewardInfo sorts quest
 * rewards into these regions, keeping one running slot index. It passes that index by reference to
 * SetGuildMineralInfo, so mineral icons follow the items, and then hides the unused slots. Icons
 * are looked up in resDict by resource path, and a missing entry leaves the slot's icon unset. The
 * item-only entry points hide MoneyGroup before delegating to the base class.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using EllaLio.ConfigData;
using UnityEngine;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonRewardMoneyItemsUIController : CommonRewardUIController
    {
        [AutoBind("./MoneyGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject MoneyGroup;

        /// <summary>
        /// Hex colour strings passed to ConvertStrToColorStr: green when enough commit items are
        /// owned, red when short.
        /// </summary>
        private const string m_redColor = "BE3E37FF";
        private const string m_greenColor = "7CB544FF";

        /// <summary>
        /// State names applied to each money slot's CommonUIStateController. Green means the reward
        /// is above the comparison value, Red below, Normal equal or not compared.
        /// </summary>
        public const string StateRed = "Red";
        public const string StateGreen = "Green";
        public const string StateNormal = "Normal";

        /// <summary>
        /// configRewardList, when given, is read with the same index as rewardList, so it must line
        /// up entry for entry. idList supplies the mineral ids for SolarSystemGuildMineral rewards.
        /// </summary>
        public void SetQuestRewardInfo(List<QuestRewardInfo> rewardList,
            Dictionary<string, Object> resDict,
            List<QuestRewardInfo> configRewardList = null,
            List<EllaLio.ProjectX.Common.IdWeightInfo> idList = null)
        {
            var haveDifferentComparison = configRewardList != null;

            var itemData = new List<QuestRewardInfo>();
            var moneyData = new List<QuestRewardInfo>();
            var moneyCompareData = new List<QuestRewardInfo>();

            // Only item, bind-item and the five money-like types are sorted here. Guild mineral
            // rewards are skipped in this loop and shown later by SetGuildMineralInfo.
            for (int i = 0; i < rewardList.Count; ++i)
            {
                var questRewardInfo = rewardList[i];
                if (questRewardInfo.RewardType == QuestRewardType.QuestRewardType_Item ||
                    questRewardInfo.RewardType == QuestRewardType.QuestRewardType_BindItem)
                {
                    itemData.Add(questRewardInfo);
                }
                else if (questRewardInfo.RewardType == QuestRewardType.QuestRewardType_Currency ||
                    questRewardInfo.RewardType == QuestRewardType.QuestRewardType_Exp ||
                    questRewardInfo.RewardType == QuestRewardType.QuestRewardType_GuildTradeMoney ||
                    questRewardInfo.RewardType == QuestRewardType.QuestRewardType_FactionCredit ||
                    questRewardInfo.RewardType == QuestRewardType.QuestRewardType_SolarSystemFlourish)
                {
                    if (haveDifferentComparison)
                        moneyCompareData.Add(configRewardList[i]);
                    moneyData.Add(questRewardInfo);
                }
            }

            // MoneyGroup's active state changes only when it differs from what the money count
            // needs.
            if (moneyData.Count != 0 && !MoneyGroup.activeSelf)
            {
                MoneyGroup.SetActive(true);
            }
            else if (moneyData.Count == 0 && MoneyGroup.activeSelf)
            {
                MoneyGroup.SetActive(false);
            }

            // The number of money slots is fixed by MoneyGroup's children. With 3 children and 2
            // money entries the third child is hidden; with 4 entries the fourth is not shown.
            for (int i = 0; i < MoneyGroup.transform.childCount; ++i)
            {
                var moneyObj = MoneyGroup.transform.GetChild(i);
                if (i >= moneyData.Count)
                {
                    moneyObj.gameObject.SetActive(false);
                    continue;
                }

                moneyObj.gameObject.SetActive(true);
                var resPath = QuestUIHelper.GetQuestRewardIconResPathWithInfo(moneyData[i]);
                Object iconPrefab;
                // When no icon is found, the slot's Image keeps whatever sprite it already had.
                if (!string.IsNullOrEmpty(resPath) && resDict.TryGetValue(resPath, out iconPrefab))
                {
                    var icon = moneyObj.transform.Find("IconImage").gameObject.GetComponent<Image>();
                    icon.sprite = iconPrefab as Sprite;
                }

                var text = moneyObj.transform.Find("ValueText").gameObject.GetComponent<Text>();
                text.text = QuestUIHelper.GetRewardValueWithInfo(moneyData[i]);

                var ctrl = moneyObj.gameObject.GetComponent<ZendaNex.Runtime.UI.CommonUIStateController>();
                if (ctrl != null)
                {
                    if(haveDifferentComparison) 
                    {
                        // Example: a current currency reward with P2 of 120 against a configured
                        // 100 gives a difference of 20, which selects Green. Types without a case
                        // here, such as guild trade money, stay at 0 and get Normal.
                        var difference = 0;
                        switch (moneyData[i].RewardType)
                        {
                            case QuestRewardType.QuestRewardType_Currency:
                                difference = moneyData[i].P2 - moneyCompareData[i].P2;
                                break;

                            case QuestRewardType.QuestRewardType_FactionCredit:
                                var curFactionCredit = QuestUIHelper.GetFactionCreditValByRewadInfo(moneyData[i]);
                                var compFactionCredit = QuestUIHelper.GetFactionCreditValByRewadInfo(moneyCompareData[i]);
                                difference = curFactionCredit - compFactionCredit;
                                break;

                            case QuestRewardType.QuestRewardType_Exp:
                                difference = moneyData[i].P1 - moneyCompareData[i].P1;
                                break;
                        }
                        ctrl.SetToUIStateExtra(difference > 0 ? StateGreen : (difference < 0 ? StateRed : StateNormal), false, true); 
                    }
                    else
                        ctrl.SetToUIStateExtra(StateNormal, false, true);
                }
            }
            // index counts the item slots used so far. It continues into the mineral step and
            // finally marks where the surplus slots start.
            int index = 0;
            for (; index < itemData.Count; ++index)
            {
                // index advances for every item whether or not its icon was found. A slot whose
                // icon is missing is counted but not refreshed.
                var ctrl = GetChildCommonItemIconUIController(index);
                var rewardInfo = itemData[index];
                var resPath = EllaLio.ProjectX.Common.Client.ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)rewardInfo.P1, rewardInfo.P2);
                Object iconPrefab;
                if (!string.IsNullOrEmpty(resPath) && resDict.TryGetValue(resPath, out iconPrefab))
                {
                    // The slot records the reward's position in the full rewardList, the first
                    // matching entry, not its position among items.
                    ctrl.SetItemIndex(rewardList.IndexOf(rewardInfo));
                    var type = (StoreItemType)rewardInfo.P1;
                    var item = GenerateStoreItem(type, rewardInfo.P2, rewardInfo.P3, rewardInfo.RewardType);                    
                    ctrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, item);

                    CommonItemIconUICtrlHelper
                        .UpdateCommonItemIconWithItem(new FakeLBStoreItem(item), ctrl, resDict, showDesc: true);
                }
                else
                {
                    Debug.LogWarning("Quest reward item icon resource not loaded!");
                }
            }

            // Mineral icons take the slots right after the items, and idx comes back advanced by
            // the number shown.
            SetGuildMineralInfo(rewardList, idList, ref index, resDict);

            HideSurplusItemActive(index);
            // The item group is shown only when at least one slot was filled by items or minerals.
            UnityUtil.SetGameObjectActive(RewardItemGroup, (index > 0));
        }

        /// <summary>
        /// Lists the items a quest requires to be committed, reading them from its CommitItem
        /// completion conditions. Each slot shows the owned count over the required count.
        /// </summary>
        public void SetCommitItemInfo(EllaLio.ConfigData.ConfigDataQuestInfo confQuestInfo, 
            UnityEngine.GameObject NeedsTextTitleGroup, Dictionary<string, Object> resDict)
        {
            int index = 0;
            foreach (var condInfo in confQuestInfo.CompleteCondList)
            {
                if (condInfo.CondType == QuestCompleteCondType.QuestCompleteCondType_CommitItem)
                {
                    var ctrl = GetChildCommonItemIconUIController(index);

                    StoreItemType type = (StoreItemType)condInfo.P1;

                    var item = GenerateStoreItem(type, condInfo.P2, condInfo.P3, 
                        QuestRewardType.QuestRewardType_Item);

                    ctrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, item);

                    string prefix = null;
                    //根据拥有数量判断显示红色还是绿色
                    int currentCount = StoreItemUIHelper.GetCurrentItemCountInItemStore(type, condInfo.P2);
                    // Example: owning 3 of a required 5 gives a red "3" and the text "3/5". Owning
                    // 5 or more turns the owned part green.
                    prefix = CommonUIUtil.ConvertStrToColorStr(StringFormatUtil.ConvertCountToUnitString(currentCount,
                    DigitFormatUtil.DigitFormatType.Abbreviation), currentCount >= condInfo.P3
                    ? m_greenColor : m_redColor);

                    string countText = string.Format("{0}/{1}", prefix,
                        StringFormatUtil.ConvertCountToUnitString(condInfo.P3, DigitFormatUtil.DigitFormatType.Abbreviation));

                    var itemConfig = EllaLio.ProjectX.Common.Client.ClientStoreItemBaseHelper.GetItemConfigData(type, condInfo.P2);
                    CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(type, itemConfig, false, false, ctrl, resDict, countText);

                    ++index;
                }
            }
            // The panel and its title group are hidden together when the quest has no commit-item
            // conditions.
            this.gameObject.SetActive((index > 0));
            NeedsTextTitleGroup.SetActive((index > 0));

            HideSurplusItemActive(index);
        }

        /// <summary>
        /// Each guild mineral reward is split evenly across the ids in idList, one slot per
        /// mineral. The slot index is shared with the caller through idx.
        /// </summary>
        public void SetGuildMineralInfo(List<QuestRewardInfo> rewardList, List<EllaLio.ProjectX.Common.IdWeightInfo> idList, 
            ref int idx, Dictionary<string, Object> resDict)
        {
            foreach (var info in rewardList)
            {
                // 行星目标产出矿石
                if (info.RewardType == QuestRewardType.QuestRewardType_SolarSystemGuildMineral)
                {
                    // A null idList logs an error and stops the whole method, so later rewards in
                    // the list are not processed either.
                    if (idList == null)
                    {
                        Debug.LogError("GDBSolarSystemSimpleInfo SpecialMineralList 配置错误");
                        return;
                    }

                    // Integer division: a P1 of 10 over 3 minerals gives 3 each. An empty idList
                    // keeps the full amount, but the loop below then shows nothing.
                    var itemNum = idList.Count > 0 ? info.P1 / idList.Count : info.P1;
                    foreach (var mineral in idList)
                    {
                        var ctrl = GetChildCommonItemIconUIController(idx);
                        var resPath = EllaLio.ProjectX.Common.Client.ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Normal, mineral.Id);

                        Object iconPrefab;
                        if (!string.IsNullOrEmpty(resPath) && resDict.TryGetValue(resPath, out iconPrefab))
                        {
                            ctrl.SetItemIndex(rewardList.IndexOf(info));
                            var type = StoreItemType.StoreItemType_Normal;
                            var item = GenerateStoreItem(type, mineral.Id, itemNum, info.RewardType);
                            ctrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, item);

                            CommonItemIconUICtrlHelper
                                .UpdateCommonItemIconWithItem(new FakeLBStoreItem(item), ctrl, resDict, showDesc: true);
                            // Unlike the item loop, the slot index advances only when the icon was
                            // found, so a missing icon does not leave a gap.
                            ++idx;
                        }
                        else
                        {
                            Debug.LogWarning("Quest reward item icon resource not loaded!");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The bind flag is set only for BindItem rewards. Every other reward type, including
        /// minerals, produces an unbound item.
        /// </summary>
        private ItemInfo GenerateStoreItem(StoreItemType type, int id, int count, QuestRewardType rewardType)
        {
            return new ItemInfo
            {
                m_type = type,
                m_configId = id,
                m_count = count,
                m_isBind = rewardType == QuestRewardType.QuestRewardType_BindItem
            };
        }

        public void SetItemDropInfo(ConfigDataItemDropInfo dropInfo, bool showProbability, Dictionary<string, Object> resDict)
        {
            MoneyGroup.SetActive(false);
            this.SetItemDropInfoByDropConfig(dropInfo, resDict, showProbability);
        }

        /// <summary>
        /// An index at or past the end of the slot list yields zero instead of throwing.
        /// </summary>
        public new UnityEngine.Vector2 GetRewardItemSizeByIndex(int index)
        {
            if (index >= this.m_rewardItemCtrlList.Count)
            {
                return UnityEngine.Vector3.zero;
            }
            return CommonUIUtil.GetRectTransformWorldSize(this.m_rewardItemCtrlList[index].transform as RectTransform);
        }

        public new UnityEngine.Vector3 GetRewardItemPositionByIndex(int index)
        {
            if (index >= this.m_rewardItemCtrlList.Count)
            {
                return UnityEngine.Vector2.zero;
            }
            return this.m_rewardItemCtrlList[index].transform.position;
        }

        /// <summary>
        /// Currency drops go into the money slots, and every other drop type is passed to the base
        /// controller as an item.
        /// </summary>
        public override void SetMonsterDropInfo(List<SignalInfoMonsterDropInfo> monDropInfoList, Dictionary<string, Object> resDict)
        {
            var monsterDropInfo = new List<SignalInfoMonsterDropInfo>();
            var moneyInfo = new List<SignalInfoMonsterDropInfo>();
            foreach (var monsterDrop in monDropInfoList)
            {
                if (monsterDrop.Type != StoreItemType.StoreItemType_Currency)
                {
                    monsterDropInfo.Add(monsterDrop);
                }
                else 
                {
                    moneyInfo.Add(monsterDrop);
                }
            }

            if(moneyInfo.Count!=0 && !MoneyGroup.activeSelf)
            {
                MoneyGroup.SetActive(true);
            }
            else if(moneyInfo.Count ==0 && MoneyGroup.activeSelf)
            {
                MoneyGroup.SetActive(false);
            }

            for (int i = 0; i < MoneyGroup.transform.childCount; ++i)
            {
                var moneyObj = MoneyGroup.transform.GetChild(i);
                if (i >= moneyInfo.Count)
                {
                    moneyObj.gameObject.SetActive(false);
                    continue;
                }

                moneyObj.gameObject.SetActive(true);

                var resPath = EllaLio.ProjectX.Common.Client.ClientStoreItemBaseHelper.GetItemIconResFullPath(moneyInfo[i].Type, moneyInfo[i].Id);
                Object iconPrefab;
                if (!string.IsNullOrEmpty(resPath) && resDict.TryGetValue(resPath, out iconPrefab))
                {
                    var icon = moneyObj.transform.Find("IconImage").gameObject.GetComponent<Image>();
                    icon.sprite = iconPrefab as Sprite;
                }

                var text = moneyObj.transform.Find("ValueText").gameObject.GetComponent<Text>();
                // The raw drop count is shown, without the abbreviation or state colouring used
                // for quest rewards.
                text.text = moneyInfo[i].Count.ToString();
            }
            base.SetMonsterDropInfo(monsterDropInfo, resDict);
        }

        /// <summary>
        /// Mineral rewards have no money part, so the money slots are hidden before the base
        /// controller fills the items.
        /// </summary>
        public override void SetMineralRewardInfo(ConfigDataMineralTypeInfo mineInfo, int mineCount, Dictionary<string, Object> resDict)
        {
            MoneyGroup.SetActive(false);
            base.SetMineralRewardInfo(mineInfo, mineCount, resDict);
        }

        /// <summary>
        /// Drop-config rewards are shown as items only, so MoneyGroup is hidden first.
        /// </summary>
        public override void SetItemDropInfoByDropConfig(ConfigDataItemDropInfo dropInfo, Dictionary<string, Object> resDict, bool showProbability = false)
        {
            MoneyGroup.SetActive(false);
            base.SetItemDropInfoByDropConfig(dropInfo, resDict, showProbability);
        }

    }
}

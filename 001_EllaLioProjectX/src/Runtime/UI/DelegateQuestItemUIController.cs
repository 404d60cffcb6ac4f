/*
 * Shows one finished delegate mission as a row in a scrolling list and turns clicks on that row
 * into events that carry the row's index. When its fields are bound, it takes the sibling
 * ScrollItemBaseUIController and builds a captain icon under CommonCaptainDummy. Init then wires
 * the share button, the row click and the condition-text link clicks to three int events, each
 * passing ScrollItemCtrl.ItemIndex. Each UpdateItemInfo call fills every text from a
 * DelegateMissionInfo, using the captain icon built at bind time, and chooses string-table
 * templates by mission state, invasion count, reward total and loss total.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DelegateQuestItemUIController : UIControllerBase
    {
        /// <summary>
        /// Filled from this same GameObject in OnBindFiledsCompleted; its ItemIndex is the value
        /// every outgoing event reports.
        /// </summary>
        public ScrollItemBaseUIController ScrollItemCtrl;
        /// <summary>
        /// Only assigned when the asset container holds the CaptainIconItem asset; UpdateItemInfo
        /// calls it on every refresh.
        /// </summary>
        public CommonCaptainIconUIController CaptainIconCtrl;

        [AutoBind("./ShareButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button ShareButton;

        /// <summary>
        /// Warning image under the task name; SetPvpInfoTip shows it whenever at least one invasion
        /// is recorded.
        /// </summary>
        [AutoBind("./TaskNameText/WarningImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PvpInfoObj;

        [AutoBind("./CommonCaptainDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CommonCaptainDummy;

        [AutoBind("./TaskNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text QuestNameAndResultText;

        /// <summary>
        /// Link clicks on this text are routed to OnPlayerNameClick by Init.
        /// </summary>
        [AutoBind("./ConditionText", AutoBindAttribute.InitState.NotInit, false)]
        public TextExpand PvpInfoText;

        [AutoBind("./ResultText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RewardText;

        [AutoBind("./GalaxyNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SolarSystemNameText;

        [AutoBind("./GalaxyTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;

        /// <summary>
        /// Stored by Init.
        /// </summary>
        public TinyCorutineHelper m_corutineHelper;
        private const string CaptainIconItemAssetName = "CaptainIconItem";

        /// <summary>
        /// Runs after the AutoBind fields are resolved, so CommonCaptainDummy is available for
        /// parenting the new captain icon.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the flag is already in place when the base binding step
            // runs.
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            ScrollItemCtrl = base.GetComponent<ScrollItemBaseUIController>();
            UnityEngine.Object @object = base.GetAssetInContainer("CaptainIconItem");
            if (@object != null)
            {
                GameObject captainIconObj = UnityEngine.Object.Instantiate(@object) as GameObject;
                // Passing false keeps the prefab's local position and scale relative to the dummy,
                // so the icon sits where the dummy is laid out.
                captainIconObj.transform.SetParent(this.CommonCaptainDummy.transform, false);
                // Controllers are created on the new instance first, so the GetComponent call
                // below can find the CommonCaptainIconUIController.
                PrefabControllerCreater.CreateAllControllers(captainIconObj, null);
                this.CaptainIconCtrl = captainIconObj.GetComponent<CommonCaptainIconUIController>();
                this.CaptainIconCtrl.SetToCommanderUIState();
            }
        }

        /// <summary>
        /// Share and row-click handlers are added without clearing earlier ones, so each extra call
        /// adds another subscription; only the link listener is cleared before being re-added.
        /// </summary>
        public void Init(TinyCorutineHelper corutineHelper)
        {
            this.m_corutineHelper = corutineHelper;
            this.ShareButton.onClick.AddListener(new UnityAction(this.OnShareButtonClick));
            this.ScrollItemCtrl.EventOnUIItemClick += new Action<UIControllerBase>(this.OnItemClick);
            this.PvpInfoText.onLinkClick.RemoveAllListeners();
            this.PvpInfoText.onLinkClick.AddListener(new UnityAction<string>(this.OnPlayerNameClick));
        }

        /// <summary>
        /// Refreshes every text in the row for one mission; showCaptainInfo and resDict go only to
        /// the captain icon.
        /// </summary>
        public void UpdateItemInfo(DelegateMissionInfo itemInfo, NpcCaptainInfo showCaptainInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Reactivates a row that was hidden, so reused list items become visible again when
            // given data.
            if (!base.gameObject.activeInHierarchy)
            {
                base.gameObject.SetActive(true);
            }
            // The mission name comes from the signal config looked up by the source signal's
            // config id, not from the mission itself.
            ConfigDataSignalInfo configDataSignalInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSignalInfo(itemInfo.m_sourceSignal.m_configId);
            string stringInDefaultStringTable = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataSignalInfo.NameStrKey);
            this.SetItemNameAndResult(stringInDefaultStringTable, itemInfo.m_state);
            this.CaptainIconCtrl.SetCaptainInfo(showCaptainInfo.m_staticInfo, showCaptainInfo.m_dynamicInfo.m_level, false, resDict, false);
            this.SetPvpInfoTip(itemInfo.m_invadeInfoList);
            this.SetPvpInfoText(itemInfo);
            this.SetRewardInfo(itemInfo);
            this.TimeText.text = StringFormatUtil.GetTimeAndDateStringFromDateTimeWithoutSec(itemInfo.m_completeTime);
            // The solar system name is resolved from the source signal's solar system id.
            GDBSolarSystemSimpleInfo gDBSolarSystemSimpleInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(itemInfo.m_sourceSignal.m_solarSystemId);
            string solarSystemName = StarMapUIHelper.GetSolarSystemName(gDBSolarSystemSimpleInfo);
            this.SolarSystemNameText.text = solarSystemName;
        }

        /// <summary>
        /// Joins name and result with a hyphen, e.g. a signal named Alpha in state Complete gives
        /// "Alpha-" followed by the success string; any other state leaves the result empty, giving
        /// "Alpha-".
        /// </summary>
        private void SetItemNameAndResult(string name, DelegateMissionState resultState)
        {
            string resultText = string.Empty;
            switch (resultState)
            {
                case DelegateMissionState.Complete:
                    resultText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateQuest_Success, new object[0]);
                    break;
                case DelegateMissionState.Cancel:
                    resultText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateQuest_Fail, new object[0]);
                    break;
                case DelegateMissionState.CancelByPlayer:
                    resultText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateQuest_Cancel, new object[0]);
                    break;
            }
            this.QuestNameAndResultText.text = string.Format("{0}-{1}", name, resultText);
        }

        /// <summary>
        /// A null or empty list hides the warning image; any entry shows it.
        /// </summary>
        private void SetPvpInfoTip(List<DelegateMissionInvadeInfo> pvpInfoList)
        {
            this.PvpInfoObj.SetActive(pvpInfoList != null && pvpInfoList.Count != 0);
        }

        /// <summary>
        /// Picks one of five templates: no invasion; Complete or CancelByPlayer with one or several
        /// invaders (the Fail templates); any other state with one or several invaders (the Success
        /// templates). The invader's full name fills {0}.
        /// </summary>
        private void SetPvpInfoText(DelegateMissionInfo info)
        {
            List<DelegateMissionInvadeInfo> invadeInfoList = info.m_invadeInfoList;
            bool isComplete = info.m_state == DelegateMissionState.Complete;
            bool isCancelByPlayer = info.m_state == DelegateMissionState.CancelByPlayer;
            bool hasInvader = invadeInfoList != null && invadeInfoList.Count > 0;
            string infoText = string.Empty;
            string invaderName = string.Empty;
            if (!hasInvader)
            {
                infoText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateSimpleItem_NoInvade, new object[0]);
            }
            else if (isComplete || isCancelByPlayer)
            {
                if (invadeInfoList.Count == 1)
                {
                    PlayerSimpleInfo playerInfo = invadeInfoList[0].m_playerInfo;
                    invaderName = CharacterUIHelper.GetPlayerFullName(playerInfo.m_playerName, playerInfo.m_guildCodeName);
                    infoText = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateSimpleItem_BeInvadedFailWithSingleShip, new object[0]), invaderName);
                }
                else
                {
                    // With several invaders only the last list entry is named, e.g. three
                    // invasions name the player of the third.
                    PlayerSimpleInfo lastPlayerInfo = invadeInfoList[invadeInfoList.Count - 1].m_playerInfo;
                    invaderName = CharacterUIHelper.GetPlayerFullName(lastPlayerInfo.m_playerName, lastPlayerInfo.m_guildCodeName);
                    infoText = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateSimpleItem_BeInvadedFailWithMoreShip, new object[0]), invaderName);
                }
            }
            else if (invadeInfoList.Count == 1)
            {
                PlayerSimpleInfo playerInfo = invadeInfoList[0].m_playerInfo;
                invaderName = CharacterUIHelper.GetPlayerFullName(playerInfo.m_playerName, playerInfo.m_guildCodeName);
                infoText = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateSimpleItem_BeInvadedSuccessWithSingleShip, new object[0]), invaderName);
            }
            else
            {
                // Same last-invader rule as above, for states other than Complete and
                // CancelByPlayer.
                PlayerSimpleInfo lastPlayerInfo = invadeInfoList[invadeInfoList.Count - 1].m_playerInfo;
                invaderName = CharacterUIHelper.GetPlayerFullName(lastPlayerInfo.m_playerName, lastPlayerInfo.m_guildCodeName);
                infoText = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateSimpleItem_BeInvadedSucessWithMoreShip, new object[0]), invaderName);
            }
            this.PvpInfoText.text = infoText;
        }

        /// <summary>
        /// Chooses the reward line. Example: no invasion, rewards of one type with counts 5 and 3,
        /// state Complete gives the CompleteWithReward template with {0}=name and {1}=8; a reward
        /// total of 0 always gives a no-reward template, whatever the state.
        /// </summary>
        private void SetRewardInfo(DelegateMissionInfo info)
        {
            List<DelegateMissionInvadeInfo> invadeInfoList = info.m_invadeInfoList;
            bool isComplete = info.m_state == DelegateMissionState.Complete;
            bool hasInvader = invadeInfoList != null && invadeInfoList.Count > 0;
            string rewardText = string.Empty;
            if (!hasInvader)
            {
                string name = string.Empty;
                int rewardCount = 0;
                this.GetRewardItemNameAndCount(info, out name, out rewardCount);
                if (rewardCount == 0)
                {
                    rewardText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateSimpleItem_NoInvade_NoReward, new object[0]);
                }
                else if (isComplete)
                {
                    rewardText = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateSimpleItem_NoInvade_CompleteWithReward, new object[0]), name, rewardCount);
                }
                else
                {
                    rewardText = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateSimpleItem_NoInvade_NormalReward, new object[0]), name, rewardCount);
                }
            }
            else
            {
                // With invasions, both reward and loss totals are gathered before a template is
                // chosen.
                string rewardName = string.Empty;
                int rewardCount = 0;
                this.GetRewardItemNameAndCount(info, out rewardName, out rewardCount);
                string lossName = string.Empty;
                int lossCount = 0;
                this.GetLossItemNameAndCount(info, out lossName, out lossCount);
                // A zero reward total uses LossAndNoReward even when the loss total is also 0.
                if (rewardCount == 0)
                {
                    rewardText = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateSimpleItem_Invade_LossAndNoReward, new object[0]), lossName, lossCount);
                }
                else if (isComplete)
                {
                    if (lossCount == 0)
                    {
                        rewardText = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateSimpleItem_Invade_CompleteWithRewardAndNoLoss, new object[0]), rewardName, rewardCount);
                    }
                    else
                    {
                        // Four-argument form: {0} reward name, {1} reward count, {2} loss name,
                        // {3} loss count.
                        rewardText = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateSimpleItem_Invade_CompleteWithRewardAndLoss, new object[0]), new object[]
                        {
                            rewardName,
                            rewardCount,
                            lossName,
                            lossCount
                        });
                    }
                }
                else if (lossCount == 0)
                {
                    rewardText = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateSimpleItem_Invade_RewardAndNoLoss, new object[0]), rewardName, rewardCount);
                }
                else
                {
                    rewardText = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateSimpleItem_Invade_RewardAndLoss, new object[0]), new object[]
                    {
                        rewardName,
                        rewardCount,
                        lossName,
                        lossCount
                    });
                }
            }
            this.RewardText.text = rewardText;
        }

        /// <summary>
        /// Names the first reward entry and sums the counts of every entry sharing its m_type;
        /// config ids are not compared, so entries of the same type with different ids add up.
        /// Example: [(A,id1,5),(A,id2,3),(B,id3,4)] gives id1's name and 8. Empty or null list
        /// gives an empty name and 0.
        /// </summary>
        private void GetRewardItemNameAndCount(DelegateMissionInfo info, out string name, out int count)
        {
            name = string.Empty;
            count = 0;
            if (info.m_processRewardList != null && info.m_processRewardList.Count != 0)
            {
                ItemInfo itemInfo = info.m_processRewardList[0];
                // The first entry's type and config id choose the item-name key, so the first item
                // sets the displayed name.
                string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(itemInfo.m_type, itemInfo.m_configId);
                name = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
                using (List<ItemInfo>.Enumerator enumerator = info.m_processRewardList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ItemInfo current = enumerator.Current;
                        if (current.m_type == itemInfo.m_type)
                        {
                            count += current.m_count;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The name comes from the first lost item of the first invasion; the count sums that item
        /// type across all invasions. If the first invasion lost nothing, the result is empty and 0
        /// even when later invasions lost items.
        /// </summary>
        private void GetLossItemNameAndCount(DelegateMissionInfo info, out string name, out int count)
        {
            name = string.Empty;
            count = 0;
            if (info.m_invadeInfoList != null && info.m_invadeInfoList.Count != 0)
            {
                List<SimpleItemInfoWithCount> lostDelegateItemList = info.m_invadeInfoList[0].m_lostDelegateItemList;
                if (lostDelegateItemList != null && lostDelegateItemList.Count != 0)
                {
                    SimpleItemInfoWithCount simpleItemInfoWithCount = lostDelegateItemList[0];
                    string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(simpleItemInfoWithCount.m_itemType, simpleItemInfoWithCount.m_id);
                    name = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
                    using (List<DelegateMissionInvadeInfo>.Enumerator enumerator = info.m_invadeInfoList.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            // Invasions with a null or empty lost list are skipped, not treated as
                            // errors.
                            List<SimpleItemInfoWithCount> raidLostItemList = enumerator.Current.m_lostDelegateItemList;
                            if (raidLostItemList != null && raidLostItemList.Count != 0)
                            {
                                using (List<SimpleItemInfoWithCount>.Enumerator enumerator2 = raidLostItemList.GetEnumerator())
                                {
                                    while (enumerator2.MoveNext())
                                    {
                                        SimpleItemInfoWithCount current = enumerator2.Current;
                                        // Only the item type is compared, matching how reward
                                        // counts are totalled.
                                        if (current.m_itemType == simpleItemInfoWithCount.m_itemType)
                                        {
                                            count += current.m_count;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The clicked controller argument is ignored; the row index from ScrollItemCtrl identifies
        /// the item.
        /// </summary>
        private void OnItemClick(UIControllerBase ctrl)
        {
            if (this.EventOnItemClick != null)
            {
                this.EventOnItemClick(this.ScrollItemCtrl.ItemIndex);
            }
        }

        private void OnShareButtonClick()
        {
            if (this.EventOnShareButtonClick != null)
            {
                this.EventOnShareButtonClick(this.ScrollItemCtrl.ItemIndex);
            }
        }

        /// <summary>
        /// The link string from the text is ignored; listeners get only the row index.
        /// </summary>
        private void OnPlayerNameClick(string typeStr)
        {
            if (this.EventOnPlayerNameButtonClick != null)
            {
                this.EventOnPlayerNameButtonClick(this.ScrollItemCtrl.ItemIndex);
            }
        }

        /// <summary>
        /// Raised with the row's ItemIndex when the row itself is clicked.
        /// </summary>
        public event Action<int> EventOnItemClick;

        /// <summary>
        /// Raised with the row's ItemIndex when the share button is clicked.
        /// </summary>
        public event Action<int> EventOnShareButtonClick;

        /// <summary>
        /// Raised with the row's ItemIndex when a link in the condition text is clicked.
        /// </summary>
        public event Action<int> EventOnPlayerNameButtonClick;
    }
}

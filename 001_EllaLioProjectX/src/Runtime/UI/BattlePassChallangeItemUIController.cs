/*
 * Renders one battle pass challenge row in a scrolling list. UpdateView takes a week index and a
 * quest config id and sorts the quest into one display state through GetQuestStateByConfId. It
 * switches the panel to the UI state of that name, then fills the progress bar, the
 * "current/total" text, the description and the experience reward. Progress comes from the
 * player's first in-progress quest instance with that config id. The total is summed from the
 * quest's completion conditions in config data. Click and fill events and the item index are
 * delegated to the ScrollItemBaseUIController bound on the same object.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using ProjectX.PlayerContext;
    using static EllaLio.ProjectX.Common.ConfigDataHelper;
    using EllaLio.ProjectX.Common;

    public class BattlePassChallangeItemUIController : UIControllerBase, IClickableScrollItem, IClickable, IScrollItem
    {
        /// <summary>
        /// Written by UpdateView and read by SetItemStateByAck, so the acknowledgement view always
        /// uses the quest this row was last filled with.
        /// </summary>
        public int m_QuestConfigId;
        /// <summary>
        /// Set only when an in-progress instance exists; it is not cleared otherwise, so a reused
        /// row keeps the id from an earlier fill.
        /// </summary>
        public int m_QuestInstanceId;
        /// <summary>
        /// The "." path binds components found on this item's own root object.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelUIState;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollItemBaseUIController ScrollItemCtrl;
        [AutoBind("./ChallengeNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ChallengeNameText;
        [AutoBind("./TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;
        [AutoBind("./ExText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ExText;
        [AutoBind("./BarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image BarImage;
        [AutoBind("./GetButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GetButton;
        /// <summary>
        /// Holds one of "Go", "Get", "Accomplish", "Overdue" or "Lock" once GetQuestStateByConfId
        /// has run, and the same string is used as the panel's UI state name; it stays empty before
        /// the first fill.
        /// </summary>
        public string CurrLockState = string.Empty;
        [AutoBind("./AccomplishGetButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AccomplishGetButton;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Hands this item to the scroll item controller; isCareItemClick is passed through
        /// unchanged.
        /// </summary>
        public void Init(bool isCareItemClick)
        {
            this.ScrollItemCtrl.Init(this, isCareItemClick);
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            this.ScrollItemCtrl.EventOnUIItemClick += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            this.ScrollItemCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            this.ScrollItemCtrl.EventOnUIItemClick -= action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            this.ScrollItemCtrl.EventOnUIItemNeedFill -= action;
        }

        /// <summary>
        /// Stores the config id, decides the state first and then the progress, because a "Get" or
        /// "Accomplish" state overrides whatever the live instance reports.
        /// </summary>
        public void UpdateView(int curWeekIndex, int questId, Dictionary<string, UnityEngine.Object> resData)
        {
            this.m_QuestConfigId = questId;
            LBProcessingQuestBase firstProcessingQuestByConfigId = this.PlayerCtx.GetLBQuest().GetFirstProcessingQuestByConfigId(questId);
            int challangeQuestGroupIndex = this.PlayerCtx.GetBattlePassDC().GetChallangeQuestGroupIndex();
            // Also writes CurrLockState as a side effect; the assignment here stores the same
            // value again.
            this.CurrLockState = this.GetQuestStateByConfId(questId, curWeekIndex);
            this.PanelUIState.SetToUIStateExtra(this.CurrLockState, false, true, null);
            int currProgress = 0;
            int questRequireTotalCount = this.GetQuestRequireTotalCount(questId);
            if (firstProcessingQuestByConfigId != null)
            {
                this.m_QuestInstanceId = firstProcessingQuestByConfigId.GetInstanceId();
                // Only the first parameter of the completion list is read as the current count;
                // without an instance or list, progress stays 0.
                if (firstProcessingQuestByConfigId.GetCompleteCondParamList() != null)
                {
                    currProgress = firstProcessingQuestByConfigId.GetCompleteCondParamList()[0];
                }
            }
            // Finished quests always show a full bar, e.g. with a total of 5 the text reads "5/5"
            // even if no instance is left to read from.
            if (this.CurrLockState.Equals("Get") || this.CurrLockState.Equals("Accomplish"))
            {
                currProgress = questRequireTotalCount;
            }
            // The float cast keeps the division from truncating (3 of 5 gives 0.6, not 0), and
            // Clamp01 caps overshoot, e.g. 7 of 5 gives 1.4, drawn as 1.
            this.BarImage.fillAmount = Mathf.Clamp01(currProgress / ((float) questRequireTotalCount));
            // Both numbers go through the abbreviation formatter, unlike SetItemStateByAck, which
            // prints plain integers.
            this.TimeText.text = string.Format("{0}/{1}", StringFormatUtil.ConvertCountToUnitString(currProgress, DigitFormatUtil.DigitFormatType.Abbreviation), StringFormatUtil.ConvertCountToUnitString(questRequireTotalCount, DigitFormatUtil.DigitFormatType.Abbreviation));
            ConfigDataQuestInfo configDataQuestInfo = ConfigDataLoader.GetConfigDataQuestInfo(questId);
            this.ChallengeNameText.text = QuestUIHelper.QuestDescParamReplaceByTypeInfo(configDataQuestInfo);
            this.ExText.text = this.GetQuestAwardExp(questId).ToString();
        }

        /// <summary>
        /// Weeks after the player's current challenge group index are "Lock". Inside that range, an
        /// instance waiting for confirmation is "Get", any other instance is "Go", no instance but
        /// a recorded completion is "Accomplish", and otherwise "Overdue". Example: week 3 with
        /// group index 2 gives "Lock"; week 2 with a completed and claimed quest gives
        /// "Accomplish".
        /// </summary>
        public string GetQuestStateByConfId(int questId, int curWeekIndex)
        {
            LBProcessingQuestBase firstProcessingQuestByConfigId = this.PlayerCtx.GetLBQuest().GetFirstProcessingQuestByConfigId(questId);
            int challangeQuestGroupIndex = this.PlayerCtx.GetBattlePassDC().GetChallangeQuestGroupIndex();
            // The comparison is inclusive, so the current group's own week is already open.
            if (curWeekIndex <= challangeQuestGroupIndex)
            {
                if (firstProcessingQuestByConfigId != null)
                {
                    if (!firstProcessingQuestByConfigId.IsCompleteWaitConfirm())
                    {
                        this.CurrLockState = "Go";
                    }
                    else
                    {
                        this.CurrLockState = "Get";
                    }
                }
                else if (this.PlayerCtx.GetLBBattlePass().IsChallangeQuestCompleted(questId))
                {
                    this.CurrLockState = "Accomplish";
                }
                else
                {
                    this.CurrLockState = "Overdue";
                }
            }
            else
            {
                this.CurrLockState = "Lock";
            }
            return this.CurrLockState;
        }

        /// <summary>
        /// Shows the claimed look (full bar, "total/total" in plain digits, "Accomplish" panel
        /// state) without querying quest data; CurrLockState is not updated here.
        /// </summary>
        public void SetItemStateByAck()
        {
            int questRequireTotalCount = this.GetQuestRequireTotalCount(this.m_QuestConfigId);
            this.TimeText.text = string.Format("{0}/{1}", questRequireTotalCount.ToString(), questRequireTotalCount.ToString());
            this.BarImage.fillAmount = 1f;
            this.PanelUIState.SetToUIStateExtra("Accomplish", false, true, null);
        }

        /// <summary>
        /// Sums, per condition, the parameter that holds that type's target count (P1, P2 or P3
        /// depending on the type); any type not listed adds nothing. Example: a
        /// FreeSignalQuestComplete condition with P2 = 3 plus a WormholeComplete condition with P1
        /// = 2 gives 5.
        /// </summary>
        private int GetQuestRequireTotalCount(int questConfId)
        {
            ConfigDataQuestInfo configDataQuestInfo = ConfigDataLoader.GetConfigDataQuestInfo(questConfId);
            int totalCount = 0;
            List<QuestCompleteCondInfo>.Enumerator enumerator = configDataQuestInfo.CompleteCondList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                switch (enumerator.Current.CondType)
                {
                    case QuestCompleteCondType.QuestCompleteCondType_FreeSignalQuestComplete:
                        totalCount += enumerator.Current.P2;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_FreeSignalQuestCompleteByShip:
                        totalCount += enumerator.Current.P2;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_DelegateSignalWithCaptain:
                        totalCount += enumerator.Current.P2;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_SceneTypeEvent:
                        totalCount += enumerator.Current.P3;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_FactionQuestComplete:
                        totalCount += enumerator.Current.P2;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_WormholeComplete:
                        totalCount += enumerator.Current.P1;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_WormholeCompleteByShip:
                        totalCount += enumerator.Current.P2;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_KillMonsterInWormhole:
                        totalCount += enumerator.Current.P2;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_PickCrackBoxInWormhole:
                        totalCount += enumerator.Current.P1;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_EnterWormholeDarkRoom:
                        totalCount += enumerator.Current.P1;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_ScienceExploreQuestComplete:
                        totalCount += enumerator.Current.P2;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_TradeNpcSalePrice:
                        totalCount += enumerator.Current.P1;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_Navigation:
                        totalCount += enumerator.Current.P2;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_ProduceItemType:
                        totalCount += enumerator.Current.P2;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_AuctionSale:
                        totalCount += enumerator.Current.P2;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_CrackCompleteSubRank:
                        totalCount += enumerator.Current.P2;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_TechUpgradeSpeedUp:
                        totalCount += enumerator.Current.P1;
                        break;

                    case QuestCompleteCondType.QuestCompleteCondType_ActiveDays:
                        totalCount += enumerator.Current.P1;
                        break;
                }
            }
            // A total of 0 means no listed condition type matched; the first condition's type is
            // logged to identify it, and 0 is still returned.
            if (totalCount == 0)
            {
                Debug.LogError(string.Format(" GetQuestRequireTotalCount: {0}  {1} ", questConfId, configDataQuestInfo.CompleteCondList[0].CondType.ToString()));
            }
            return totalCount;
        }

        /// <summary>
        /// Reads P1 of the first BattlePassExp reward as the base experience. For an upgraded pass
        /// it scales this by (1 + bonus percent) and rounds up, e.g. P1 = 33 with a bonus const of
        /// 10 gives 33 × 1.1 = 36.3, shown as 37.
        /// </summary>
        private int GetQuestAwardExp(int questConfId)
        {
            ConfigDataQuestInfo configDataQuestInfo = ConfigDataLoader.GetConfigDataQuestInfo(questConfId);
            QuestRewardInfo info2 = configDataQuestInfo.RewardList.Find(item => item.RewardType == QuestRewardType.QuestRewardType_BattlePassExp);
            // A quest without this reward type logs an error and shows 0 experience.
            if (info2 == null)
            {
                Debug.LogError("No QuestRewardType_BattlePassExp " + configDataQuestInfo.ID);
                return 0;
            }
            int num = ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_BattlePassUpgradeExpBonus).Value;
            return (!this.PlayerCtx.GetLBBattlePass().IsUpgraded() ? info2.P1 : Mathf.CeilToInt((float) (info2.P1 * (1f + (num * 0.01f)))));
        }

        /// <summary>
        /// The index is kept on the scroll item controller rather than on this class.
        /// </summary>
        public int GetItemIndex()
        {
            return this.ScrollItemCtrl.ItemIndex;
        }

        public void SetItemIndex(int itemIndex)
        {
            this.ScrollItemCtrl.ItemIndex = itemIndex;
        }

        /// <summary>
        /// Looked up again on every access from the GameManager singleton's player context.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx =>
            (ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext);
    }
}

/*
 * Shows one accepted quest as a menu row: its name, level, icons, completion condition, the ship
 * classes allowed to take it, a loss warning and its rewards, including a bonus percentage summed
 * from the player's quest buffs. OnBindFiledsCompleted fetches the child reward and loss-warning
 * controllers, and RegistAllEvent subscribes to their events, which this row re-raises through its
 * own events. SetQuestInfo fills the header and detail from the quest and a resource dictionary
 * and stores the buff list; SetQuseItemInfo then fills both reward panels and the bonus line, so
 * it must come after SetQuestInfo. While a quest is set, Update refreshes the countdown every
 * frame, and Clear resets the quest state and drops this row's own subscribers.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using MarchingBytes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Row controller whose AutoBind fields are resolved by path from the row's own hierarchy
    /// before OnBindFiledsCompleted runs.
    /// </summary>
    public class QuestMenuItemUIController : MenuItemUIControllerBase
    {
        // ===字段 ===
        [AutoBind("./TargetInfo/Info/TextGroup/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_questNameText;
        [AutoBind("./TargetInfo/Info/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_questTimeText;
        [AutoBind("./TargetInfo/Info/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_iconImage;
        [AutoBind("./TargetInfo/Info/ShipTypeImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_shipTypeImage;
        [AutoBind("./TargetInfo/Info/TextGroup/LevelText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_questLevelText;
        /// <summary>
        /// Bound to the same object as m_questLevelText, so one node carries both the level text
        /// and the state controller that SetTaskLevelState switches.
        /// </summary>
        [AutoBind("./TargetInfo/Info/TextGroup/LevelText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_questLevelTextStateCtrl;
        [AutoBind("./Detail/MissionDetail/MissionText/DetailText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_questMissionDetail01;
        [AutoBind("./Detail/MissionDetail/MissionText2/DetailText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_questMissionDetail02;
        [AutoBind("./Detail/AllowInShipType/Frigate", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowInShipTypeFrigate;
        [AutoBind("./Detail/AllowInShipType/Destroyer", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowInShipTypeDestroyer;
        [AutoBind("./Detail/AllowInShipType/Cruiser", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowInShipTypeCruiser;
        [AutoBind("./Detail/AllowInShipType/BattleCruiser", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowInShipTypeBattleCruiser;
        [AutoBind("./Detail/AllowInShipType/BattleShip", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowInShipTypeBattleShip;
        [AutoBind("./Detail/AllowInShipType/IndustryShip", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowInShipTypeIndustryShip;
        [AutoBind("./Detail/AssignButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_assignButton;
        [AutoBind("./Detail/AssignButton/BGImage", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_assignRectButton;
        [AutoBind("./Detail/Reward", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_rewardObj;
        [AutoBind("./Detail/ExtraReward", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_extraRewardObj;
        [AutoBind("./Detail/Reward/TextTitle/RewardBonus", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_rewardBonusButton;
        /// <summary>
        /// Same object as m_rewardBonusButton; SetRewardBouus shows or hides it and picks its Green
        /// or Red state.
        /// </summary>
        [AutoBind("./Detail/Reward/TextTitle/RewardBonus", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_rewardBonusStateCtrl;
        [AutoBind("./Detail/Reward/TextTitle/RewardBonus/BonusText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_rewardBonusText;
        [AutoBind("./Detail/AllowInShipType", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_allowInShipTypeButton;
        [AutoBind("./Detail/LossWarningButton", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LossWarningButton;
        /// <summary>
        /// Its world position and size are what GetLossWarningButtonPos and
        /// GetLossWarningButtonSize report.
        /// </summary>
        [AutoBind("./Detail/LossWarningButton/SafetyButton", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform LossWarningPos;

        /// <summary>
        /// Quest currently shown; while null, Update returns at once.
        /// </summary>
        private LBProcessingQuestBase m_processingQuest;
        /// <summary>
        /// Resources keyed by full asset path; the indexer lookups in SetQuestInfo throw
        /// KeyNotFoundException if a needed path was not loaded into it.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_resDict;
        private CommonRewardMoneyItemsUIController m_questMoneyRewardCtrl;
        private CommonRewardMoneyItemsUIController m_questExtraMoneyRewardCtrl;
        /// <summary>
        /// Lazily filled by ShipLimitCtrlList; do not read it directly.
        /// </summary>
        private CommonUIStateController[] m_shipLimitCtrlList;
        /// <summary>
        /// Set once per SetQuestInfo so Update need not re-read the quest config every frame.
        /// </summary>
        private bool m_isQuestMustCompleteInTime;
        private LossWarningButtonUIController m_lossWarningButtonUICtrl;
        /// <summary>
        /// Starts empty, so SetRewardBouus computes zero and hides the bonus line if no buffs have
        /// been fetched.
        /// </summary>
        private List<VirtualBuffDesc> m_virtualBuffDescs = new List<VirtualBuffDesc>();
        /// <summary>
        /// UI state names passed to each ship-class controller.
        /// </summary>
        const string AllowInImageUIState_AllowIn = "AllowIn";
        const string AllowInImageUIState_NotAllowIn = "NotAllowIn";


        // ===事件 ===
        public event Action<CommonItemIconUIController> EventOnQuestRewardItemClick;
        public event Action<CommonItemIconUIController> EventOnQuestRewardItem3DTouch;
        /// <summary>
        /// Carries the danger flag together with this row, so a listener can tell which row was
        /// clicked.
        /// </summary>
        public event Action<bool, MenuItemUIControllerBase> EventOnLossWarningButtonClick;


        // ===初始化 ===
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The null checks keep already fetched controllers if binding completes again.
            if (m_questMoneyRewardCtrl == null)
            {
                m_questMoneyRewardCtrl = m_rewardObj.GetComponent<CommonRewardMoneyItemsUIController>();
            }
            if (m_questExtraMoneyRewardCtrl == null)
            {
                m_questExtraMoneyRewardCtrl = m_extraRewardObj.GetComponent<CommonRewardMoneyItemsUIController>();
            }
            if (m_lossWarningButtonUICtrl== null)
            {
                m_lossWarningButtonUICtrl = LossWarningButton.GetComponent<LossWarningButtonUIController>();
            }
        }


        /// <summary>
        /// Needs the controllers fetched in OnBindFiledsCompleted. Clear only nulls this row's own
        /// events; the handlers added here stay attached to the child controllers.
        /// </summary>
        public override void RegistAllEvent()
        {
            m_lossWarningButtonUICtrl.RegistAllEvent();
            m_questMoneyRewardCtrl.EventOnRewardItemClick += this.OnQuestRewardItemClick;
            m_questMoneyRewardCtrl.EventOnRewardItem3DTouch += this.OnQuestRewardItem3DTouch;
            m_questExtraMoneyRewardCtrl.EventOnRewardItemClick += this.OnQuestRewardItemClick;
            m_questExtraMoneyRewardCtrl.EventOnRewardItem3DTouch += this.OnQuestRewardItem3DTouch;
            m_lossWarningButtonUICtrl.EventOnLossWarningButtonClick += this.OnLossWarningButtonClick;
        }

        /// <summary>
        /// Own state and subscribers are reset first, then the three child controllers, and the
        /// base class last.
        /// </summary>
        public override void Clear()
        {
            m_processingQuest = null;
            m_isQuestMustCompleteInTime = false;
            this.EventOnLossWarningButtonClick = null;
            this.EventOnQuestRewardItem3DTouch = null;
            this.EventOnQuestRewardItemClick = null;
            m_questMoneyRewardCtrl.Clear();
            m_questExtraMoneyRewardCtrl.Clear();
            m_lossWarningButtonUICtrl.Clear();
            base.Clear();
        }


        public LBProcessingQuestBase GetLBQuest()
        {
            return m_processingQuest;
        }
        

        /// <summary>
        /// Both reward panels draw their item icons from the same pool.
        /// </summary>
        public void SetEasyPool(EasyObjectPool pool)
        {
            m_questMoneyRewardCtrl.SetEasyPool(pool);
            m_questExtraMoneyRewardCtrl.SetEasyPool(pool);
        }

        public void SetQuestInfo(LBProcessingQuestBase questInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            //获取影响任务的Buff

            m_virtualBuffDescs = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBQuest().GetVirtualBuffsInfluenceToAcceptedQuest(questInfo);
            m_processingQuest = questInfo;
            m_resDict = resDict;
            // The quest's instance id becomes the row's id.
            SetInstanceId((ulong)questInfo.GetInstanceId());
            m_isQuestMustCompleteInTime = QuestUIHelper.IsQuestMustCompleteInTime(m_processingQuest.GetConfInfo());
            // For a free-signal quest, its short name is prefixed to the localized quest name;
            // otherwise the prefix is empty and the name stands alone.
            string freeSignalName = (questInfo.IsFreeSignalQuest() ? QuestUIHelper.GetFreeSignalQuestSimpleName(questInfo.GetConfInfo()) : string.Empty);
            string questName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(questInfo.GetConfInfo().NameStrKey);
            m_questNameText.text = freeSignalName + questName;
            m_questLevelText.text = "Lv." + questInfo.GetShowLevel();
            CharacterUIHelper.SetTaskLevelState(m_questLevelTextStateCtrl, questInfo.GetShowLevel());
            
            // With no icon path configured, the sprite is left as it was, not cleared.
            if (!string.IsNullOrEmpty(questInfo.GetConfInfo().IconResPath))
            {
                string realPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/", questInfo.GetConfInfo().IconResPath);
                m_iconImage.sprite = resDict[realPath] as Sprite;
            }
            
            string iconPath = QuestUIHelper.GetQuestRecommendShipIconResPath(questInfo.GetConfInfo());
            // Unlike the quest icon, the ship type image is set to null when no recommended ship
            // icon exists.
            if (!string.IsNullOrEmpty(iconPath))
            {
                m_shipTypeImage.sprite = resDict[iconPath] as Sprite;
            }
            else
            {
                m_shipTypeImage.sprite = null;
            }
            // Only the first detail text is filled; m_questMissionDetail02 is not touched here.
            m_questMissionDetail01.text = QuestUIHelper.GetProcessingQuestCompCondString(questInfo, null);
            // The controller at index i is checked against (ShipType)(i + 1), so the array order
            // in ShipLimitCtrlList is matched to ShipType values 1 to 6: index 0, the frigate
            // entry, is tested against value 1 and index 5, the industry ship entry, against value
            // 6.
            for (int i = 0; i < ShipLimitCtrlList.Length; ++i)
            {
                ShipLimitCtrlList[i].SetToUIStateExtra(CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(questInfo.GetValidShipTypeList(), (ShipType)(i + 1)) ? AllowInImageUIState_AllowIn : AllowInImageUIState_NotAllowIn, false, true, null);
            }
            // The warning button state depends on the quest config and on whether the quest has
            // already failed.
            m_lossWarningButtonUICtrl.UpdateLossWarningButtonState(questInfo.GetConfInfo(), questInfo.IsQuestFail());
        }

        /// <summary>
        /// Reads m_processingQuest and m_resDict, so SetQuestInfo must have been called first.
        /// </summary>
        public void SetQuseItemInfo()
        {
            m_questMoneyRewardCtrl.SetQuestRewardInfo(QuestUIHelper.GetAcceptQuestRealReward(m_processingQuest), m_resDict,m_processingQuest.GetReward(), null);
            SetRewardBouus();
            int randomDropId = m_processingQuest.GetRandomDropId();
            // A drop id with no config entry hides the extra reward panel entirely instead of
            // showing it empty.
            ConfigDataItemDropInfo randomDropInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataItemDropInfo(randomDropId);
            if (randomDropInfo == null)
            {
                m_extraRewardObj.SetActive(false);
            }
            else
            {
                m_extraRewardObj.SetActive(true);
                m_questExtraMoneyRewardCtrl.SetItemDropInfo(randomDropInfo, true, m_resDict);
            }

        }

        public override string GetMenuItemName()
        {
            // Returns the displayed text, including any free-signal prefix.
            return m_questNameText.text;
        }

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.Quest;
        }
        public List<VirtualBuffDesc> GetQuestVirtualBuff()
        {
            return m_virtualBuffDescs;
        }
        public override Vector3 GetLossWarningButtonPos()
        {
            return LossWarningPos.position;
        }
        public override Vector2 GetLossWarningButtonSize()
        {
            return CommonUIUtil.GetRectTransformWorldSize(LossWarningPos);
        }
        // ===响应函数 ===
        void Update()
        {
            if (m_processingQuest == null)
            {
                return;
            }
            if (m_isQuestMustCompleteInTime)
            {
                m_questTimeText.gameObject.SetActive(true);
                string timeoutInfo = null;
                float remainingTime = 0;
                if (QuestUIHelper.IsProcessingQuestTimeout(m_processingQuest, out timeoutInfo, out remainingTime))
                {
                    m_assignButton.enabled = false;
                }
                else
                {
                    m_assignButton.enabled = true;
                    m_questTimeText.text = timeoutInfo;
                }
            }
            else
            {
                // Checking activeSelf first avoids calling SetActive on every frame for quests
                // without a time limit.
                if (m_questTimeText.gameObject.activeSelf)
                {
                    m_questTimeText.gameObject.SetActive(false);
                }
            }
        }

        void OnQuestRewardItemClick(CommonItemIconUIController ctrl)
        {
            // Raises the event only when someone is subscribed; clicks from either reward panel
            // end up here.
            if (this.EventOnQuestRewardItemClick != null)
            {
                this.EventOnQuestRewardItemClick(ctrl);
            }
        }

        void OnQuestRewardItem3DTouch(CommonItemIconUIController ctrl)
        {
            if (this.EventOnQuestRewardItem3DTouch != null)
            {
                this.EventOnQuestRewardItem3DTouch(ctrl);
            }
        }

        /// <summary>
        /// Adds this row to the danger flag so listeners can place the warning relative to it.
        /// </summary>
        protected void OnLossWarningButtonClick(bool isDanger)
        {
            if(this.EventOnLossWarningButtonClick != null)
            {
                this.EventOnLossWarningButtonClick(isDanger, this);
            }
        }

        // ===私有方法 ===
        void SetRewardBouus()
        {
            // Sums the bonus of each quest-related buff; buff types other than the three cases
            // below add nothing. Example: a SpecialQuest buff with values 0.2, 0.15, 0.1 adds 0.1,
            // and a QuestPoolCount buff with 0.05, 0.3 adds 0.05, so val is 0.15 and the green
            // bonus line is shown.
            float val = 0;
            foreach (var item in m_virtualBuffDescs)
            {
                //根据Buff type判断是否属于任务的Buff
                switch (item.m_bufType)
                {
                    case VirtualBufType.SpecialQuest:
                    case VirtualBufType.DailyExtraRewardQuest:
                    {
                        //对于特殊任务 以及 每日额外奖励任务 以当前任务显示buff效果为准
                        //buff 有三个参数，取三者中的最小值做为累计参数
                        float diffVal= Math.Min(item.m_bufEffectValueList[0], item.m_bufEffectValueList[1]);
                        val += Math.Min(diffVal, (item.m_bufEffectValueList[2]));
                    }
                    break;
                    case VirtualBufType.QuestPoolCount:
                    {
                        //对于所有任务来说
                        //最终效果=min(引导做任务次数/总需要做任务次数，x%)
                        val += Math.Min(item.m_bufEffectValueList[0], item.m_bufEffectValueList[1]);
                    }
                    break;
                }
            }
            // Totals within 0.01 of zero, for example 0.004, hide the bonus line; a positive total
            // gets a plus sign in the text, a negative one gets none added.
            if(val >= 0.01f)
            {
                m_rewardBonusStateCtrl.gameObject.SetActive(true);
                m_rewardBonusStateCtrl.SetToUIStateExtra("Green", false, false, null);
                m_rewardBonusText.text = string.Format("{0}+{1}", StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RewardBonus), StringFormatUtil.ConvertFloatToPercentageString(val));
            }
            else if(val <= -0.01f)
            {
                m_rewardBonusStateCtrl.gameObject.SetActive(true);
                m_rewardBonusStateCtrl.SetToUIStateExtra("Red", false, false, null);
                m_rewardBonusText.text = string.Format("{0}{1}", StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RewardBonus), StringFormatUtil.ConvertFloatToPercentageString(val));
            }
            else
            {
                m_rewardBonusStateCtrl.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Builds the six-element array on first use and reuses it afterwards; its order fixes
        /// which ShipType each controller is checked against in SetQuestInfo.
        /// </summary>
        CommonUIStateController[] ShipLimitCtrlList
        {
            get
            {
                if (m_shipLimitCtrlList == null)
                {
                    m_shipLimitCtrlList = new CommonUIStateController[]
                    {
                        m_allowInShipTypeFrigate,
                        m_allowInShipTypeDestroyer,
                        m_allowInShipTypeCruiser,
                        m_allowInShipTypeBattleCruiser,
                        m_allowInShipTypeBattleShip,
                        m_allowInShipTypeIndustryShip,
                    };
                }

                return m_shipLimitCtrlList;
            }
        }



    }
}

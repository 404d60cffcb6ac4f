/*
 * Fills a quest detail panel from a quest config entry: name, level label, icon, completion
 * condition, fixed rewards, an optional random-drop extra reward and a reward bonus percentage.
 * OnBindFiledsCompleted must run before any update call: it creates the controllers under the two
 * reward groups, subscribes to their item click and 3D-touch events and gives both the shared
 * object pool. Clicks and touches on reward icons are re-raised through this controller's own two
 * events, so outside code never subscribes to the reward controllers directly. Sprites are read
 * from the caller's resDict, so icon assets must be loaded under their full paths beforehand.
 * Showing and closing the panel both go through PanelUIStateCtrl, either at once with a callback
 * or as a process the caller runs.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using MarchingBytes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{

    /// <summary>
    /// 任务信息面板及UI
    /// </summary>
    public class QuestDetailUIController : UIControllerBase
    {
        //控制整个界面的显示关闭动画
        [AutoBind(".")]
        public CommonUIStateController PanelUIStateCtrl;

        /// <summary>
        /// 物品信息展示面板位置
        /// </summary>
        [AutoBind("./ItemSimpleInfoPanel/ItemSimpleInfoPanelDummy")]
        public GameObject ItemSimpleInfoPanelDummy;

        /// <summary>
        /// 任务名称
        /// </summary>
        [AutoBind("./QuestItem/TargetInfo/Info/TextGroup/NameText")]
        public Text QuestNameText;
        /// <summary>
        /// 级别
        /// </summary>
        [AutoBind("./QuestItem/TargetInfo/Info/TextGroup/LevelText")]
        public Text QuestLevelText;

        /// <summary>
        /// Bound to the same node as QuestLevelText; it drives the level label's visual state
        /// through SetTaskLevelState.
        /// </summary>
        [AutoBind("./QuestItem/TargetInfo/Info/TextGroup/LevelText")]
        public CommonUIStateController m_questLevelTextStateCtrl;

        /// <summary>
        /// 任务适用标识符
        /// </summary>
        [AutoBind("./QuestItem/TargetInfo/Info/ShipTypeImage")]
        public Image ShipTypeImage;
        /// <summary>
        /// 任务类型图标
        /// </summary>
        [AutoBind("./QuestItem/TargetInfo/Info/IconImage")]
        public Image QuestIconImage;
        /// <summary>
        /// 任务完成条件
        /// </summary>
        [AutoBind("./QuestItem/ScrollView/Viewport/Detail/MissionDetail/MissionText/DetailText")]
        public Text QuestCompleteCondText;
        /// <summary>
        /// 任务奖励
        /// </summary>
        [AutoBind("./QuestItem/ScrollView/Viewport/Detail/Reward")]
        public GameObject QuestReward;
        /// <summary>
        /// 额外任务奖励 
        /// </summary>
        [AutoBind("./QuestItem/ScrollView/Viewport/Detail/ExtraReward")]
        public GameObject ExtraQuestReward;
        /// <summary>
        /// 奖励百分比，如果有奖励加成则显示，否则隐藏
        /// </summary>
        [AutoBind("./QuestItem/ScrollView/Viewport/Detail/Reward/TextTitle/RewardBonus")]
        public CommonUIStateController RewardBonusStateCtrl;
        [AutoBind("./QuestItem/ScrollView/Viewport/Detail/Reward/TextTitle/RewardBonus")]
        public Button RewardBonusButton;
        [AutoBind("./QuestItem/ScrollView/Viewport/Detail/Reward/TextTitle/RewardBonus/BonusText")]
        public Text RewardBonusText;

        /// <summary>
        /// Bound with NotInit; both reward controllers receive this pool before CreatePools is
        /// called on it.
        /// </summary>
        [AutoBind("./PoolParent", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_easyPool;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // Controllers under QuestReward have to be created first, or the GetComponent call
            // below finds no reward controller.
            PrefabControllerCreater.CreateAllControllers(QuestReward);

            m_questRewardCtrl = QuestReward.GetComponent<CommonRewardMoneyItemsUIController>();
            m_questRewardCtrl.EventOnRewardItemClick += OnRewardItemClick;
            m_questRewardCtrl.EventOnRewardItem3DTouch += OnRewardItem3DTouch;
            m_questRewardCtrl.SetEasyPool(m_easyPool);

            PrefabControllerCreater.CreateAllControllers(ExtraQuestReward);
            m_extraQuestRewardCtrl = ExtraQuestReward.GetComponent<CommonRewardMoneyItemsUIController>();
            m_extraQuestRewardCtrl.EventOnRewardItemClick += OnRewardItemClick;
            m_extraQuestRewardCtrl.EventOnRewardItem3DTouch += OnRewardItem3DTouch;
            m_extraQuestRewardCtrl.SetEasyPool(m_easyPool);

            // CreatePools is called only after both reward controllers have been handed the pool.
            m_easyPool.CreatePools();
            // 根据裁剪比例调整为全显示
            GraphicSettingHelper.MarginAdjustHorizontal(this.transform as RectTransform);
        }

        /// <summary>
        /// Removes the handlers added in OnBindFiledsCompleted, so the reward controllers stop
        /// calling back into this controller once it is cleared.
        /// </summary>
        public override void Clear()
        {
            m_questRewardCtrl.EventOnRewardItemClick -= OnRewardItemClick;
            m_questRewardCtrl.EventOnRewardItem3DTouch -= OnRewardItem3DTouch;
            m_extraQuestRewardCtrl.EventOnRewardItemClick -= OnRewardItemClick;
            m_extraQuestRewardCtrl.EventOnRewardItem3DTouch -= OnRewardItem3DTouch;
            m_questRewardCtrl.Clear();
            base.Clear();
        }

        /// <summary>
        /// 更新任务详情
        /// </summary>
        /// <param name="confQuestInfo"></param>
        public void UpdateQuestDetail(ConfigDataQuestInfo confQuestInfo, Dictionary<string, UnityEngine.Object> resDict, int level)
        {
            QuestNameText.text = Common.ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(confQuestInfo.NameStrKey);

            // Faction quests show "?" in place of a level, e.g. "Name Lv.?"; other quests show the
            // computed level, so a resolved level of 12 gives "Name Lv.12".
            if (confQuestInfo.QuestType == QuestType.QuestType_Faction)
            {
                QuestLevelText.text = string.Format("{0} Lv.{1}", QuestUIHelper.GetFreeSignalQuestSimpleName(confQuestInfo), "?");
            }
            else
            {
                QuestLevelText.text = string.Format("{0} Lv.{1}", QuestUIHelper.GetFreeSignalQuestSimpleName(confQuestInfo), QuestUIHelper.GetQuestShowLevelByQuestConf(confQuestInfo, level));
            }
            // The level state uses the computed level for every quest type, faction quests
            // included, even though their label shows "?".
            CharacterUIHelper.SetTaskLevelState(m_questLevelTextStateCtrl, QuestUIHelper.GetQuestShowLevelByQuestConf(confQuestInfo, level));

            // With an empty IconResPath the previous sprite is left in place; otherwise the full
            // path must be a key in resDict or the indexer throws, and a non-Sprite asset yields a
            // null sprite.
            if (!string.IsNullOrEmpty(confQuestInfo.IconResPath))
            {
                string iconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/", confQuestInfo.IconResPath);
                QuestIconImage.sprite = resDict[iconResPath] as Sprite;
            }
            QuestCompleteCondText.text = QuestUIHelper.GetQuestCompleteCondString(confQuestInfo);
            // Passing null for the buff list makes SetQuestReward fetch the buffs from the player
            // context.
            SetQuestReward(confQuestInfo, resDict, null, level);
            
            var randomDropInfoId = QuestUIHelper.GetQuestRandomRewardItemDropInfoId(confQuestInfo, level);
            ConfigDataItemDropInfo confRandomDropInfo = Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataItemDropInfo(randomDropInfoId);
            // The extra reward group is hidden when the drop info id resolves to no config entry,
            // and shown and filled with that drop info otherwise.
            if (confRandomDropInfo == null)
            {
                ExtraQuestReward.SetActive(false);
            }
            else
            {
                ExtraQuestReward.SetActive(true);
                m_extraQuestRewardCtrl.SetItemDropInfo(confRandomDropInfo, true, resDict);
            }
        }

        /// <summary>
        /// 更新任务的奖励显示
        /// </summary>
        /// <param name="confQuestInfo"></param>
        /// <param name="resDict"></param>
        /// <param name="virtualBuffList"></param>
        /// <param name="level"></param>
        public void SetQuestReward(ConfigDataQuestInfo confQuestInfo, Dictionary<string, UnityEngine.Object> resDict, List<VirtualBuffDesc> virtualBuffList, int level)
        {
            List<QuestRewardInfo> qstRewardInfoList;
            List<QuestRewardInfo> rctRewardInfoList;
            // The helper splits the quest's rewards into two lists for the given level; both are
            // forwarded to the reward controller.
            QuestUIHelper.GetQuestRewardInfoByQuestConf(confQuestInfo, out qstRewardInfoList, out rctRewardInfoList, level);
            m_questRewardCtrl.SetQuestRewardInfo(qstRewardInfoList, resDict, rctRewardInfoList, null);

            // 显示经验金钱百分比加成
            List<VirtualBuffDesc> bufferDescList = virtualBuffList ?? ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBQuest().GetVirtualBuffsInfluenceToUnacceptedQuest(confQuestInfo);
            float increaseCoefficient = 0f;
            // Each buff adds to one summed coefficient. SpecialQuest and DailyExtraRewardQuest add
            // the smallest of their first three values, and QuestPoolCount adds the smaller of its
            // first two; other types add nothing. Example: a SpecialQuest with values 0.3, 0.5,
            // 0.2 adds 0.2, and a QuestPoolCount with 0.1, 0.4 adds 0.1, for a total of 0.3.
            foreach (VirtualBuffDesc buff in bufferDescList)
            {
                float rewardMoneyPercentage;
                switch (buff.m_bufType)
                {
                    case VirtualBufType.SpecialQuest:
                    case VirtualBufType.DailyExtraRewardQuest:
                        // This case reads three entries from the value list, so those buffs must
                        // carry at least three values.
                        rewardMoneyPercentage = Math.Min(buff.m_bufEffectValueList[0], buff.m_bufEffectValueList[1]);
                        increaseCoefficient += Math.Min(rewardMoneyPercentage, buff.m_bufEffectValueList[2]);
                        break;
                    case VirtualBufType.QuestPoolCount:
                        increaseCoefficient += Math.Min(buff.m_bufEffectValueList[0], buff.m_bufEffectValueList[1]);
                        break;
                }
            }
            // Sums within ±0.01 count as no bonus and hide the label. A positive sum such as 0.3
            // shows the green state with a "+" between title and percentage.
            if (increaseCoefficient >= 0.01f) // 浮点误差
            {
                RewardBonusStateCtrl.gameObject.SetActive(true);
                RewardBonusStateCtrl.SetToUIStateExtra("Green");
                RewardBonusText.text = string.Format("{0}+{1}", StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RewardBonus), StringFormatUtil.ConvertFloatToPercentageString(increaseCoefficient));
            }
            else if (increaseCoefficient <= -0.01f)
            {
                RewardBonusStateCtrl.gameObject.SetActive(true);
                RewardBonusStateCtrl.SetToUIStateExtra("Red");
                RewardBonusText.text = string.Format("{0}{1}", StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RewardBonus), StringFormatUtil.ConvertFloatToPercentageString(increaseCoefficient));
            }
            else
            {
                RewardBonusStateCtrl.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns the dummy's world-space position, the anchor for the item info panel.
        /// </summary>
        public Vector3 GetItemSimpleInfoPanelDummyPos()
        {
            return ItemSimpleInfoPanelDummy.transform.position;
        }

        /// <summary>
        /// Builds a parallel process that switches PanelUIStateCtrl to "Show" or "Close" when run,
        /// unlike SetPanelShow, which applies the state at once.
        /// </summary>
        public CommonUIStateEffectProcess GetPanelShorOrHideUIProcess(bool isShow, bool isImmediate = false)
        {
            UIPlayingEffectInfo uiPlayInfo = new UIPlayingEffectInfo(PanelUIStateCtrl, (isShow ? "Show" : "Close"), isImmediate, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, uiPlayInfo);
        }

        public void SetPanelShow(bool isShow, bool isImmediate, Action<bool> onEnd)
        {
            PanelUIStateCtrl.SetToUIStateExtra(isShow ? "Show" : "Close", isImmediate, true, onEnd);
        }

        private void OnRewardItemClick(CommonItemIconUIController ctrl)
        {
            // Copying the event to a local before the null check keeps a subscriber removed in
            // between from causing a null invocation.
            Action<CommonItemIconUIController> action = EventOnQuestRewardItemClick;
            if (action != null)
            {
                action.Invoke(ctrl);
            }
        }

        private void OnRewardItem3DTouch(CommonItemIconUIController ctrl)
        {
            var action = EventOnQuestRewardItem3DTouch;
            if (action != null)
            {
                action.Invoke(ctrl);
            }
        }

        /// <summary>
        /// Raised for clicks on icons in either reward group, with the clicked icon's controller.
        /// </summary>
        public event Action<CommonItemIconUIController> EventOnQuestRewardItemClick;

        public event Action<CommonItemIconUIController> EventOnQuestRewardItem3DTouch;
        
        /// <summary>
        /// Assigned in OnBindFiledsCompleted; any update before binding finds these null.
        /// </summary>
        private CommonRewardMoneyItemsUIController m_questRewardCtrl;
        private CommonRewardMoneyItemsUIController m_extraQuestRewardCtrl;
    }
}

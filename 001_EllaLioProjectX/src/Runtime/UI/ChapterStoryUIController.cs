/*
 * Shows a chapter's story progress: the chapter goal quest with its icon and item rewards, the
 * current story quest, and a list of sub quests. Setup in OnBindFiledsCompleted builds a fixed set
 * of reward icon slots and a hidden sub quest template. UpdataChapterStoryInfo then refreshes the
 * three areas from the quest logic block. The goal and story texts are cached by quest id, so they
 * reload only when the id changes. Clicks on reward icons, sub quests and the loss warning button
 * are passed out through this controller's own events.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ChapterStoryUIController : UIControllerBase
    {
        /// <summary>
        /// Pool of sub quest rows that only grows: slot i shows subQuestList[i], and slots past the
        /// list's end are hidden rather than destroyed.
        /// </summary>
        private List<ChapterStorySubQuestUIController> m_chapterStorySubQuestUICtrlList;
        /// <summary>
        /// Holds exactly MaxRewardCount icon controllers once setup has run;
        /// UpdataChapterGoalQuestInfo indexes it from 0 to MaxRewardCount - 1.
        /// </summary>
        private List<CommonItemIconUIController> m_rewardItemUICtrlList;
        private LossWarningButtonUIController m_lossWarningButtonUICtrl;
        /// <summary>
        /// Last goal quest id drawn; compared on each update to skip reloading the name, icon and
        /// rewards.
        /// </summary>
        private int m_currChapterGoalQuestId;
        /// <summary>
        /// Last story quest id drawn; the name, description and loss warning state reload only when
        /// a different id arrives.
        /// </summary>
        public int m_currStoryQuest;
        private const string RewardState_Normal = "Normal";
        private const string RewardState_Gray = "Gray";
        private const string PrefabAsset_SubQuestItem = "SubQuestItem";
        private const string PrefabAsset_RewardItem = "RewardItem";
        private const string PrefabAsset_RewardTipItem = "RewardTip";
        /// <summary>
        /// Upper limit on shown item rewards; any item rewards beyond it are not displayed.
        /// </summary>
        private const int MaxRewardCount = 5;

        public event Action<CommonItemIconUIController, int> EventOnRewardItemClick;

        public event Action<int, bool> EventOnChapterSubItemButtonClick;

        public event Action<bool> EventOnLossWarningButtonClick;

        [AutoBind("./Title/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text ChapterGoalNameText;
        [AutoBind("./StoryQuestPanel/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image IconImage;
        [AutoBind("./StoryQuestPanel/GotoButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button StoryQuestButton;
        [AutoBind("./StoryQuestPanel/TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text StroyQuestNameText;
        [AutoBind("./StoryQuestPanel/DescText", AutoBindAttribute.InitState.NotInit, false)]
        public Text StoryQuestDescText;
        [AutoBind("./Reward/TextGroup/Value", AutoBindAttribute.InitState.NotInit, false)]
        public Text RewardValueText;
        [AutoBind("./Reward/RewardButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button RewardButton;
        [AutoBind("./Reward/RewardItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public Transform RewardItemGroup;
        [AutoBind("./Reward", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RewardStateCtrl;
        [AutoBind("./SubQuestItemGroup/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public Transform SubQuestItemGroup;
        [AutoBind("./SubQuestItemGroup/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform SubQuestTempleteItemRoot;
        [AutoBind("./ItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ItemSimpleInfoDummy;
        [AutoBind("./RewardTipDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform RewardTipDummy;
        [AutoBind("./StoryQuestPanel/LossWarningButton", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LossWarningButton;
        [AutoBind("./LossWarningDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform LossWarningDummy;


        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Both lists must exist before any update call, because the update methods index into
            // them directly.
            m_rewardItemUICtrlList = new List<CommonItemIconUIController>();
            m_chapterStorySubQuestUICtrlList = new List<ChapterStorySubQuestUIController>();
            var item = GetAssetInContainer<GameObject>(PrefabAsset_RewardItem);
            var rewardItemGo = UnityEngine.Object.Instantiate(item);
            // Controllers are created on the template before it is cloned, so every clone below
            // carries its own CommonItemIconUIController.
            PrefabControllerCreater.CreateAllControllers(rewardItemGo);
            // Slots start hidden; UpdataChapterGoalQuestInfo turns on only as many as there are
            // item rewards.
            rewardItemGo.SetActive(false);
            rewardItemGo.transform.SetParent(RewardItemGroup, false);
            for (int i = 0; i < MaxRewardCount; i++)
            {
                GameObject obj;
                // Slot 0 reuses the template itself, so exactly MaxRewardCount icons end up under
                // RewardItemGroup.
                if (i == 0)
                {
                    obj = rewardItemGo;
                }
                else
                {
                    obj = UnityEngine.Object.Instantiate(rewardItemGo);
                    obj.transform.SetParent(RewardItemGroup, false);
                }
                var rewardItemUICtrl = obj.GetComponent<CommonItemIconUIController>();
                m_rewardItemUICtrlList.Add(rewardItemUICtrl);
                rewardItemUICtrl.Init(true);
                // The slot index is what OnRewardItemClick reports, letting listeners tell which
                // reward was clicked.
                rewardItemUICtrl.SetItemIndex(i);
                rewardItemUICtrl.RegisterItemClickEvent(OnRewardItemClick);
            }
            var subQuestItemAsset = GetAssetInContainer<GameObject>(PrefabAsset_SubQuestItem);
            var tempGo = UnityEngine.Object.Instantiate(subQuestItemAsset);
            PrefabControllerCreater.CreateAllControllers(tempGo);
            tempGo.SetActive(false);
            // The inactive template stays under SubQuestTempleteItemRoot; GetNewSubQuestItem
            // clones child 0 of that node.
            tempGo.transform.SetParent(SubQuestTempleteItemRoot, false);

            PrefabControllerCreater.CreateAllControllers(LossWarningButton);
            m_lossWarningButtonUICtrl = LossWarningButton.GetComponent<LossWarningButtonUIController>();
            m_lossWarningButtonUICtrl.RegistAllEvent();
            m_lossWarningButtonUICtrl.EventOnLossWarningButtonClick += OnLossWarningButtonClick;
        }

        /// <summary>
        /// Entry point for a full refresh: goal quest and rewards, then the story quest, then the
        /// sub quest list.
        /// </summary>
        public void UpdataChapterStoryInfo(LogicBlockQuestBase lbQust, int waitOrAlreadyCompelteCount,
            LBProcessingQuestBase chapterGoalquest, int storyQuestId, 
            List<int> subQuestList, Dictionary<string, UnityEngine.Object> resDict)
        {
            UpdataChapterGoalQuestInfo(lbQust, waitOrAlreadyCompelteCount, chapterGoalquest, resDict);
            UpdateMainQuestInfo(lbQust, storyQuestId);
            UpdateChapterSubQuestInfo(lbQust, subQuestList, resDict);
        }

        private void UpdateChapterSubQuestInfo(LogicBlockQuestBase lbQust, List<int> subQuestList, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Reuses existing rows before creating new ones; for example, with 4 pooled rows and 2
            // sub quests, rows 0 and 1 are refreshed and rows 2 and 3 are hidden by the loop after
            // this one.
            for (int i = 0; i < subQuestList.Count; i++)
            {
                if (i < m_chapterStorySubQuestUICtrlList.Count)
                {
                    m_chapterStorySubQuestUICtrlList[i].gameObject.SetActive(true);
                }
                else
                {
                    m_chapterStorySubQuestUICtrlList.Add(GetNewSubQuestItem());
                }
                m_chapterStorySubQuestUICtrlList[i].UpdataSubChapterStoryInfo(lbQust, subQuestList[i], resDict);
            }
            for (int i = subQuestList.Count; i < m_chapterStorySubQuestUICtrlList.Count; i++)
            {
                m_chapterStorySubQuestUICtrlList[i].gameObject.SetActive(false);
            }
        }

        private ChapterStorySubQuestUIController GetNewSubQuestItem()
        {
            // Takes the first child of the template root as the template.
            var tempGo = UnityEngine.Object.Instantiate(SubQuestTempleteItemRoot.GetChild(0));
            tempGo.gameObject.SetActive(true);
            tempGo.transform.SetParent(SubQuestItemGroup, false);
            var ctrl = tempGo.GetComponent<ChapterStorySubQuestUIController>();
            ctrl.InitCtrl();
            ctrl.EventOnSubQuestButtonClick += OnChapterSubItemButtonClick;
            return ctrl;
        }


        private void UpdateMainQuestInfo(LogicBlockQuestBase m_lbQust, int storyQuestId)
        {
            // Id 0 is the field's starting value, so the first call loads the texts for any
            // nonzero id.
            if (storyQuestId != m_currStoryQuest)
            {
                m_currStoryQuest = storyQuestId;
                var mainQuestInfo = m_lbQust.GetQuestConfigData(m_currStoryQuest);
                StroyQuestNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(mainQuestInfo.NameStrKey);
                StoryQuestDescText.text = QuestUIHelper.QuestDescParamReplaceByTypeInfo(mainQuestInfo);
                m_lossWarningButtonUICtrl.UpdateLossWarningButtonState(mainQuestInfo, false);
            }
            // Checked on every call, even when the id is unchanged, so the button hides once the
            // quest completes.
            StoryQuestButton.gameObject.SetActive(!m_lbQust.IsQuestCompleted(m_currStoryQuest));
        }

        public void UpdataChapterGoalQuestInfo(LogicBlockQuestBase m_lbQust, int waitOrAlreadyCompelteCount,
            LBProcessingQuestBase chapterGoalquest, Dictionary<string, UnityEngine.Object> resDict)
        {

            // Name, icon and reward slots are rebuilt only for a new goal quest; the reward state
            // further down is recomputed on every call.
            if (m_currChapterGoalQuestId != chapterGoalquest.GetQuestId())
            {
                var conf = chapterGoalquest.GetConfInfo();
                m_currChapterGoalQuestId = chapterGoalquest.GetQuestId();
                ChapterGoalNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(conf.NameStrKey);
                IconImage.sprite = CommonUIUtil.GetSpriteFromCache
                    (resDict, CommonLogicUtil.GetIconSpriteResFullPath
                    ("Assets/GameProject/RuntimeAssets/UI/FunUIImages/", conf.IconResPath));
                var itemRewards = new List<QuestRewardInfo>();
                foreach (var reward in QuestUIHelper.GetAcceptQuestRealReward(
                    chapterGoalquest))
                {
                    // Only plain and bound item rewards get icons; other reward types are skipped
                    // here.
                    if (reward.RewardType == QuestRewardType.QuestRewardType_BindItem || 
                        reward.RewardType == QuestRewardType.QuestRewardType_Item)
                    {
                        itemRewards.Add(reward);
                    }
                }
                // Walks every slot. For example, with 2 item rewards, slots 0 and 1 are filled and
                // slots 2 to 4 are hidden; with 7, only the first 5 are shown.
                for (int i = 0; i < MaxRewardCount; i++)
                {
                    CommonItemIconUIController ctrl = m_rewardItemUICtrlList[i];
                    if (i < itemRewards.Count)
                    {
                        var reward = itemRewards[i];
                        ctrl.gameObject.SetActive(true);
                        ItemInfo itemInfo = new ItemInfo();
                        // P1, P2 and P3 are read as item type, config id and count, matching the
                        // ItemInfo fields they fill.
                        itemInfo.m_type =(StoreItemType) reward.P1;
                        itemInfo.m_configId = reward.P2;
                        itemInfo.m_count = reward.P3;
                        itemInfo.m_isBind = (reward.RewardType == QuestRewardType.QuestRewardType_BindItem);
                        ctrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);
                        CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(new FakeLBStoreItem(itemInfo),
                            ctrl, resDict, true);
                    }
                    else
                    {
                        ctrl.gameObject.SetActive(false);
                    }
                }
            }
            
            int allComplenteCount = chapterGoalquest.GetCompleteCondList().Count;
            // Normal when the ready count equals the total number of conditions, or when the quest
            // is waiting for confirmation. For example, 3 conditions with 3 ready gives Normal,
            // and 2 of 3 gives Gray unless the quest is waiting for confirmation.
            if (allComplenteCount == waitOrAlreadyCompelteCount || chapterGoalquest.IsCompleteWaitConfirm())
            {
                RewardStateCtrl.SetToUIStateExtra(RewardState_Normal, false, true);
            }
            else
            {
                RewardStateCtrl.SetToUIStateExtra(RewardState_Gray, false, true);
            }
        }

        public void UpdateSigleSubQuest(LogicBlockQuestBase m_lbQust, List<int> subQuestList, int questID, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The index into subQuestList is used directly as the row slot, because
            // UpdateChapterSubQuestInfo fills slot i from subQuestList[i]; the caller should pass
            // the list used in the last full refresh.
            int index = subQuestList.IndexOf(questID);
            // An id missing from the list gives -1, and nothing is updated.
            if (index >= 0)
            {
                m_chapterStorySubQuestUICtrlList[index].UpdataSubChapterStoryInfo(m_lbQust, subQuestList[index], resDict);
            }
        }

        /// <summary>
        /// World position where the caller can place the loss warning window.
        /// </summary>
        public Vector3 GetLossWarningWindowDummyPos()
        {
            return LossWarningDummy.position;
        }

        protected void OnRewardItemClick(UIControllerBase ctrl)
        {
            // The cast works because this handler is registered only on CommonItemIconUIController
            // slots during setup.
            var rewardItemUICtrl = ctrl as CommonItemIconUIController;
            // Invoking with no subscribers would throw, so each forwarder checks for null first.
            if (EventOnRewardItemClick != null)
            {
                EventOnRewardItemClick(rewardItemUICtrl, rewardItemUICtrl.GetItemIndex());
            }
        }

        protected void OnChapterSubItemButtonClick(int questId, bool isBranchQuest)
        {
            if (EventOnChapterSubItemButtonClick != null)
            {
                EventOnChapterSubItemButtonClick(questId, isBranchQuest);
            }
        }

        protected void OnLossWarningButtonClick(bool isDanger)
        {
            if (EventOnLossWarningButtonClick != null)
            {
                EventOnLossWarningButtonClick(isDanger);
            }
        }
    }
}

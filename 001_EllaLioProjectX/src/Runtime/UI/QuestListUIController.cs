/*
 * Drives a quest log panel that sorts accepted quests into five collapsible categories (story,
 * science explore, free signal, faction credit, branch), keeps a sixth category for quests not yet
 * accepted, and shows the details of one selected quest. UpdateQuestListUI is the entry point for
 * each refresh. It first moves every item widget back into a reuse pool, then rebuilds each
 * category from the given lists, and finally unfolds the category that holds the selection and
 * fills the matching detail view. Item widgets come from that pool or are instantiated from a
 * prefab, and they all share one toggle group. Item clicks and category header toggles are
 * re-raised as this controller's own events, and Clear detaches every handler and empties all
 * lists.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.UI;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine.UI;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class QuestListUIController : UIControllerBase
    {
        /// <summary>
        /// State controller on the panel root. GetQuestPanelShowOrHideUIProcess drives its "Show"
        /// and "Close" states.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStateCtrl;

        [AutoBind("./QuestDetail/DetailScrollView/Viewport/Content/DescGroup/DescriptionTitleGroup/AllowInShipType", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AllowInShipButton;
        /// <summary>
        /// Only its anchored position is used, and GetShipAllowInInfoAnchorPosition hands that
        /// position out.
        /// </summary>
        [AutoBind("./QuestDetail/DetailScrollView/AllowInShipDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform AllowInShipInfoDummy;

        /// <summary>
        /// Not bound by path. OnBindFiledsCompleted fetches it from AcceptedQuestDetailRoot after
        /// that object's controllers are created, and UpdateQuestListUI fills it when an accepted
        /// quest is selected.
        /// </summary>
        [HideInInspector]
        public QuestDetailInfoForAcceptedQuestUIController m_acceptedQuestDetailInfoUICtrl;

        /// <summary>
        /// Fetched the same way from UnacceptedQuestDetailRoot, and filled by UpdateQuestListUI
        /// when only an unaccepted quest is selected.
        /// </summary>
        [HideInInspector]
        public QuestDetailInfoForUnacceptedQuestUIController m_unacceptedQuestDetailInfoUICtrl;

        [AutoBind("./QuestDetail", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AcceptedQuestDetailRoot;

        [AutoBind("./UnacceptedQuestDetail", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject UnacceptedQuestDetailRoot;

        /// <summary>
        /// Every item widget that GetQuestListItem instantiates is put into this one group, so
        /// items in different categories still form a single set of toggles.
        /// </summary>
        [AutoBind("./QuestListScrollView/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleGroup ListItemToggleGroup;

        [AutoBind("./QuestListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollRect QuestListScrollView;

        /// <summary>
        /// Bound to the same object as QuestListScrollView. GetQuestListShowOrHideProcess plays its
        /// "Show" and "Close" states.
        /// </summary>
        [AutoBind("./QuestListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController QuestListScrollViewUIStateCtrl;

        /// <summary>
        /// Each category uses the same trio of fields: a root object bound from the hierarchy, the
        /// list of item widgets currently parented under that root, and a category controller
        /// fetched in OnBindFiledsCompleted. The list holds every item of the category, including a
        /// vacant placeholder when one was added, and GetItemListWithCategoryType picks the list by
        /// category.
        /// </summary>
        [AutoBind("./QuestListScrollView/Viewport/Content/ScienceExploreQuestGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ScienceExploreQuestGroup;
        List<QuestListItemUIController> m_scienceExploreSignalQuestListItemList =
                     new List<QuestListItemUIController>();
        QuestListCategoryUIController m_scienceExploreQuestCategoryCtrl;

        [AutoBind("./QuestListScrollView/Viewport/Content/StoryQuestGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject StoryQuestGroup;
        List<QuestListItemUIController> m_storyQuestListItemList = new List<QuestListItemUIController>();
        QuestListCategoryUIController m_storyQuestCategoryCtrl;

        [AutoBind("./QuestListScrollView/Viewport/Content/FreeQuestGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FreeQuestGroup;
        List<QuestListItemUIController> m_freeQuestListItemList = new List<QuestListItemUIController>();
        QuestListCategoryUIController m_freeQuestCategoryCtrl;

        [AutoBind("./QuestListScrollView/Viewport/Content/FactionQuestGroup (1)", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FactionCreditGroup;
        List<QuestListItemUIController> m_FactionCreditListItemList = new List<QuestListItemUIController>();
        QuestListCategoryUIController m_FactionCreditCategoryCtrl;

        [AutoBind("./QuestListScrollView/Viewport/Content/BranchQuestGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject BranchQuestGroup;
        List<QuestListItemUIController> m_branchQuestListItemList = new List<QuestListItemUIController>();
        QuestListCategoryUIController m_branchQuestCategoryCtrl;

        [AutoBind("./QuestListScrollView/Viewport/Content/UnacceptedGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject UnacceptedQuestGroup;
        List<QuestListItemUIController> m_unacceptQuestListItemList =
                        new List<QuestListItemUIController>();
        QuestListCategoryUIController m_unacceptedQuestCategoryCtrl;

        /// <summary>
        /// Pool of idle item widgets. They stay inactive, deselected and parented under
        /// UnusedQuestItemRoot until GetQuestListItem takes one from the end of the pool.
        /// RecycleAllQuestListItem refills the pool on each refresh.
        /// </summary>
        [AutoBind("./QuestListScrollView/Viewport/Content/UnusedItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject UnusedQuestItemRoot;
        List<QuestListItemUIController> m_unusedQuestListItemList =
                        new List<QuestListItemUIController>();

        /// <summary>
        /// GetItemSimpleInfoPanelPos returns its world position, unlike the anchored position
        /// returned for AllowInShipInfoDummy.
        /// </summary>
        [AutoBind("./ItemSimpleInfoPanelLeftDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoPanelLeftDummy;

        /// <summary>
        /// UpdateQuestListUI sets this to "On" when neither an accepted nor an unaccepted quest is
        /// selected, and to "Off" otherwise.
        /// </summary>
        [AutoBind("./EmptyMessageBoardImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_emptyQuestDetailUIStateCtrl;

        /// <summary>
        /// Asset name looked up in this controller's asset container whenever the pool is empty and
        /// a new item must be instantiated.
        /// </summary>
        private const string QuestItemPrefab_ResName = "QuestListItemPrefab";

        private const string QuestItemRootState_HaveQuest = "HaveQuest";

        private const string QuestItemRootState_NoQuest = "NoQuest";

        public const string TABMODE_ACCEPTEDQUEST = "AcceptedQuest";
        public const string TABMODE_UNACCEPTEDQUEST = "UnacceptedQuest";

        /// <summary>
        /// Runs once binding is done. It prepares both detail views and the six category
        /// controllers, so it must finish before UpdateQuestListUI, Clear or any category lookup
        /// runs, because those dereference the fetched controllers without checks.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so the value is already in place for whatever the base
            // method does.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // CreateAllControllers is called on each detail root before GetComponent, so the
            // fetched detail controller has already been set up.
            PrefabControllerCreater.CreateAllControllers(AcceptedQuestDetailRoot);
            m_acceptedQuestDetailInfoUICtrl = AcceptedQuestDetailRoot.GetComponent<QuestDetailInfoForAcceptedQuestUIController>();

            PrefabControllerCreater.CreateAllControllers(UnacceptedQuestDetailRoot);
            m_unacceptedQuestDetailInfoUICtrl = UnacceptedQuestDetailRoot.GetComponent<QuestDetailInfoForUnacceptedQuestUIController>();


            // Each category is tagged with its type here, and that tag is what
            // OnQuestCategoryToggleChanged forwards. If a call is missing, the field stays null
            // and later lookups for that category fail.
            InitQuestCategoryUIController(ScienceExploreQuestGroup, out m_scienceExploreQuestCategoryCtrl, QuestListCategoryUIController.CategoryQuestType.ScienceExplore);
            InitQuestCategoryUIController(StoryQuestGroup, out m_storyQuestCategoryCtrl, QuestListCategoryUIController.CategoryQuestType.Story);
            InitQuestCategoryUIController(FreeQuestGroup, out m_freeQuestCategoryCtrl, QuestListCategoryUIController.CategoryQuestType.FreeSignal);
            InitQuestCategoryUIController(UnacceptedQuestGroup, out m_unacceptedQuestCategoryCtrl, QuestListCategoryUIController.CategoryQuestType.Unaccepted);
            InitQuestCategoryUIController(FactionCreditGroup, out m_FactionCreditCategoryCtrl, QuestListCategoryUIController.CategoryQuestType.FactionCredit);
            InitQuestCategoryUIController(BranchQuestGroup, out m_branchQuestCategoryCtrl, QuestListCategoryUIController.CategoryQuestType.Branch);

        }

        /// <summary>
        /// Creates the controllers under one category root, returns its category controller through
        /// the out parameter, tags it with its category type and hooks its header toggle to this
        /// controller.
        /// </summary>
        void InitQuestCategoryUIController(GameObject categoryGO, out QuestListCategoryUIController ctrl,
                                           QuestListCategoryUIController.CategoryQuestType catQeustType)
        {
            PrefabControllerCreater.CreateAllControllers(categoryGO);
            ctrl = categoryGO.GetComponent<QuestListCategoryUIController>();
            // Must be set, because OnQuestCategoryToggleChanged reports ctrl.ItemQuestType rather
            // than working out the category itself.
            ctrl.ItemQuestType = catQeustType;
            ctrl.EventOnToggleValueChanged += OnQuestCategoryToggleChanged;
        }

        /// <summary>
        /// Tears down the panel. Each category controller is cleared, and the click handler is
        /// removed from every item widget in the six category lists and in the pool. Then every
        /// list is emptied, the outward events are dropped and both detail views are cleared.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            m_scienceExploreQuestCategoryCtrl.Clear();
            foreach (var signalQuestItemCtrl in m_scienceExploreSignalQuestListItemList)
            {
                // Items subscribe once, when GetQuestListItem instantiates them, and keep that
                // handler while they move between lists and the pool. The handler therefore has to
                // be removed from every list here.
                signalQuestItemCtrl.EventOnItemToggleChanged -= OnQuestListItemClick;
            }
            m_scienceExploreSignalQuestListItemList.Clear();

            m_storyQuestCategoryCtrl.Clear();
            foreach (var signalQuestItemCtrl in m_storyQuestListItemList)
            {
                signalQuestItemCtrl.EventOnItemToggleChanged -= OnQuestListItemClick;
            }
            m_storyQuestListItemList.Clear();

            m_freeQuestCategoryCtrl.Clear();
            foreach (var freeQuestItemCtrl in m_freeQuestListItemList)
            {
                freeQuestItemCtrl.EventOnItemToggleChanged -= OnQuestListItemClick;
            }
            m_freeQuestListItemList.Clear();

            m_FactionCreditCategoryCtrl.Clear();
            foreach (var factionCreditQuestItemCtrl in m_FactionCreditListItemList)
            {
                factionCreditQuestItemCtrl.EventOnItemToggleChanged -= OnQuestListItemClick;
            }
            m_FactionCreditListItemList.Clear();

            m_branchQuestCategoryCtrl.Clear();
            foreach (var branchItem in m_branchQuestListItemList)
            {
                branchItem.EventOnItemToggleChanged -= OnQuestListItemClick;
            }
            m_branchQuestListItemList.Clear();

            m_unacceptedQuestCategoryCtrl.Clear();
            foreach (var unAcceptQuestItemCtrl in m_unacceptQuestListItemList)
            {
                unAcceptQuestItemCtrl.EventOnItemToggleChanged -= OnQuestListItemClick;
            }
            m_unacceptQuestListItemList.Clear();

            // Pooled items hold the same subscription as active ones, so the pool is walked too,
            // not just emptied.
            foreach (var unusedQuestItemCtrl in m_unusedQuestListItemList)
            {
                unusedQuestItemCtrl.EventOnItemToggleChanged -= OnQuestListItemClick;
            }
            m_unusedQuestListItemList.Clear();


            // Setting the events to null drops every external subscriber, so listeners must
            // subscribe again after a Clear.
            EventOnAcceptQuestItemClick = null;
            EventOnUnAcceptQuestItemClick = null;
            EventOnQuestCategoryToggleChanged = null;
            m_acceptedQuestDetailInfoUICtrl.Clear();
            m_unacceptedQuestDetailInfoUICtrl.Clear();
        }

        public void SetPanelPosition(Vector3 position)
        {
            gameObject.transform.position = position;
        }

        /// <summary>
        /// Rebuilds the whole list from scratch on each call. At most one selection takes effect: a
        /// non-null selectedQuest wins, and unAcceptedQuest is used only when selectedQuest is
        /// null. resDic is passed through unchanged to the detail views.
        /// </summary>
        public void UpdateQuestListUI(List<LBProcessingQuestBase> acceptedQuestList,
                                        List<UnAcceptedQuestUIInfo> unAcceptedQuestList,
                                        Dictionary<string, UnityEngine.Object> resDic,
                                        LBProcessingQuestBase selectedQuest,
                                        UnAcceptedQuestUIInfo unAcceptedQuest)
        {
            // Recycling comes first so the category roots hold only their header again. The
            // placeholder check in the Add methods depends on that child count.
            RecycleAllQuestListItem();

            CreateLeftAcceptedQuestListItems(acceptedQuestList, unAcceptedQuestList, resDic, selectedQuest, unAcceptedQuest);

            if (selectedQuest != null)
            {
                // Runs after creation. The items were activated to match each category's fold
                // state, and expanding then forces the selected quest's category open. For
                // example, a QuestType_FreeSignal_Soldier selection maps to FreeSignal, so that
                // category unfolds and all its items become active.
                ExpandQuestCategory(selectedQuest.GetConfInfo().QuestType);
                m_acceptedQuestDetailInfoUICtrl.SetSelectedAcceptedQuestInfo(selectedQuest, resDic);
            }
            else if (unAcceptedQuest != null)
            {
                // QuestType_None has no case in GetCategoryQuestTypeWithConfigQuestType, so it
                // falls to the default and opens the Unaccepted category.
                ExpandQuestCategory(QuestType.QuestType_None);
                m_unacceptedQuestDetailInfoUICtrl.SetSelectedUnacceptedQuestInfo(unAcceptedQuest.ConfigInfo, resDic, unAcceptedQuest.Level);
            }
            // "On" shows the empty board only when nothing at all is selected. For example, a
            // selected accepted quest with a null unAcceptedQuest gives "Off".
            var stateName = (selectedQuest == null && null == unAcceptedQuest) ? "On" : "Off";
            m_emptyQuestDetailUIStateCtrl.SetToUIStateExtra(stateName);
        }

        public Vector3 GetShipAllowInInfoAnchorPosition()
        {
            // anchoredPosition is a Vector2, so the returned Vector3 has a z value of 0.
            return AllowInShipInfoDummy.anchoredPosition; 
        }

        public CommonUIStateEffectProcess GetQuestListShowOrHideProcess(bool isShow ,bool isImmediate)
        {
            // Builds a one-entry effect process on the scroll view's state controller, choosing
            // the "Show" or "Close" state by isShow and passing isImmediate along.
            UIPlayingEffectInfo showInfo = new UIPlayingEffectInfo(QuestListScrollViewUIStateCtrl,
                isShow ? "Show" : "Close",
                isImmediate, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, showInfo);
        }

        public CommonUIStateEffectProcess GetQuestPanelShowOrHideUIProcess(bool isShow, bool isImmediate)
        {
            // Same pattern as GetQuestListShowOrHideProcess, but it targets the panel root's state
            // controller, so it affects the whole panel rather than just the list.
            UIPlayingEffectInfo showInfo = new UIPlayingEffectInfo(m_commonUIStateCtrl,
                isShow ? "Show" : "Close",
                isImmediate, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, showInfo);
        }

        /// <summary>
        /// Fills the categories in a fixed order: story, science explore, free signal, faction
        /// credit, branch, then unaccepted. Each accepted category scans the full accepted list for
        /// its own config quest types. A quest whose type is in none of those lists gets no item.
        /// </summary>
        private void CreateLeftAcceptedQuestListItems(List<LBProcessingQuestBase> acceptedQuestList,
                                                      List<UnAcceptedQuestUIInfo> unAcceptedQuestList,
                                                      Dictionary<string, UnityEngine.Object> resDic,
                                                      LBProcessingQuestBase selectedQuest,
                                                      UnAcceptedQuestUIInfo unAcceptedQuest)
        {
            //剧情任务
            AddQuestItemsToListRootForAcceptedQuest(acceptedQuestList, selectedQuest, new List<QuestType> { QuestType.QuestType_Story },
                GetCategoryControllerWithQuestType(QuestListCategoryUIController.CategoryQuestType.Story),
                GetItemListWithQuestType(QuestListCategoryUIController.CategoryQuestType.Story), resDic);

            //科研
            AddQuestItemsToListRootForAcceptedQuest(acceptedQuestList, selectedQuest,
                new List<QuestType> {
                    QuestType.QuestType_ScienceExplore,
                    QuestType.QuestType_ScienceExplore_PuzzleGame,
                },
                GetCategoryControllerWithQuestType(QuestListCategoryUIController.CategoryQuestType.ScienceExplore),
                GetItemListWithQuestType(QuestListCategoryUIController.CategoryQuestType.ScienceExplore), resDic);

            //自由信号
            AddQuestItemsToListRootForAcceptedQuest(acceptedQuestList, selectedQuest, new List<QuestType> {
                QuestType.QuestType_FreeSignal_Engineer,//工程师
                QuestType.QuestType_FreeSignal_Explorer,//探索师
                QuestType.QuestType_FreeSignal_Scientist,//科学家
                QuestType.QuestType_FreeSignal_Soldier,//武夫
            }, GetCategoryControllerWithQuestType(QuestListCategoryUIController.CategoryQuestType.FreeSignal),
            GetItemListWithQuestType(QuestListCategoryUIController.CategoryQuestType.FreeSignal), resDic);

            //好感度
            AddQuestItemsToListRootForAcceptedQuest(acceptedQuestList, selectedQuest, new List<QuestType> { QuestType.QuestType_Faction },
                GetCategoryControllerWithQuestType(QuestListCategoryUIController.CategoryQuestType.FactionCredit),
                GetItemListWithQuestType(QuestListCategoryUIController.CategoryQuestType.FactionCredit), resDic);


            //支线剧情
            AddQuestItemsToListRootForAcceptedQuest(acceptedQuestList, selectedQuest, new List<QuestType> {
                QuestType.QuestType_BranchStory
            }, GetCategoryControllerWithQuestType(QuestListCategoryUIController.CategoryQuestType.Branch),
            GetItemListWithQuestType(QuestListCategoryUIController.CategoryQuestType.Branch), resDic);

            //未接任务
            AddQuestItemsToListRootForUnAcceptQuest(unAcceptedQuestList, unAcceptedQuest,
                GetCategoryControllerWithQuestType(QuestListCategoryUIController.CategoryQuestType.Unaccepted),
                GetItemListWithQuestType(QuestListCategoryUIController.CategoryQuestType.Unaccepted), resDic);
        }

        /// <summary>
        /// Builds one accepted category. It collects the matching quests, creates an item for each,
        /// updates the category count, adds a placeholder when nothing matched, and finally shows
        /// or hides all the category's items according to its fold state.
        /// </summary>
        void AddQuestItemsToListRootForAcceptedQuest(List<LBProcessingQuestBase> questList, LBProcessingQuestBase selectedQuest,
                                                             List<QuestType> qstTypeList,
                                                             QuestListCategoryUIController questCategoryCtrl,
                                                             List<QuestListItemUIController> questItemList,
                                                             Dictionary<string, UnityEngine.Object> resDic)
        {
            var resultList = new List<LBProcessingQuestBase>();
            // The outer loop runs over types, so items are grouped by type order and keep the
            // input order within each type. For example, with types {ScienceExplore, PuzzleGame}
            // and quests [Puzzle A, Explore B, Explore C], the items come out in the order B, C,
            // A.
            foreach (var qstType in qstTypeList)
            {
                foreach (var quest in questList)
                {
                    if (quest.GetConfInfo().QuestType == qstType)
                    {
                        // Branch story quests are skipped when their extra config is missing or
                        // marked IsPuzzle. A skipped quest gets no item and is not counted.
                        if (qstType == QuestType.QuestType_BranchStory)
                        {
                            //过滤掉解密任务
                            var branchStoryInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBranchStoryQuestExInfo(quest.GetQuestId());
                            if (branchStoryInfo == null || branchStoryInfo.IsPuzzle)
                            {
                                continue;
                            }
                        }
                        resultList.Add(quest);
                        // The item is marked selected only when the quest is the very one passed
                        // as selectedQuest, compared with ==. A null selection therefore marks
                        // nothing.
                        AddSingleQuestItemToListRootForAcceptedQuest(
                            quest, questCategoryCtrl.gameObject, questItemList,
                            selectedQuest != null && quest == selectedQuest, resDic);
                    }
                }
            }
            // The count is taken from the filtered results, so filtered branch quests are left
            // out. For example, three branch quests with one puzzle among them give a count of 2.
            questCategoryCtrl.SetQuestCount(resultList.Count, true);
            // The child-count test guards against adding a placeholder when the root already holds
            // something beyond its header toggle. Because of it, an empty category gets exactly
            // one vacant item after a recycle.
            if (resultList.Count == 0 && questCategoryCtrl.transform.childCount == 1)  //只有toggle时创建占位Item
            {
                AddVacantItemToListRoot(questCategoryCtrl.gameObject, questItemList);
            }

            // Runs over every item of the category, including a new placeholder, so all of them
            // follow FoldState: a folded category hides them and an unfolded one shows them.
            foreach (var questItem in questItemList)
            {
                questItem.gameObject.SetActive(!questCategoryCtrl.FoldState);
            }
        }

        /// <summary>
        /// Creates or reuses one item widget, places it under the category root and fills it from
        /// the live quest.
        /// </summary>
        void AddSingleQuestItemToListRootForAcceptedQuest(
            LBProcessingQuestBase quest,
            GameObject itemRoot,
            List<QuestListItemUIController> itemList,
            bool isSelected,
            Dictionary<string, UnityEngine.Object> resDic)
        {
            var widget = GetQuestListItem();
            itemList.Add(widget);
            // Passing false keeps the prefab's local layout values instead of preserving its world
            // position, so the item fits the category root's layout.
            widget.transform.SetParent(itemRoot.transform, false);

            // The display name joins the prefix from GetFreeSignalQuestSimpleName with the
            // localized quest name looked up by NameStrKey.
            string name = QuestUIHelper.GetFreeSignalQuestSimpleName(quest.GetConfInfo()) +
                GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(quest.GetConfInfo().NameStrKey);

            string jumpCount = QuestUIHelper.GetJumpCountForAcceptQuest(quest);

            // The widget is keyed by instance id, which OnQuestListItemClick later reports. The
            // arguments after isSelected come from the quest's config, its live fail state,
            // whether its source is the difficult-signal guide, and its retry-on-fail flag.
            widget.SetAcceptQuestListItemInfo(
                quest.GetInstanceId(),
                quest.GetShowLevel(),
                name,
                jumpCount,
                isSelected,
                QuestUIHelper.IsQuestMustCompleteInTime(quest.GetConfInfo()),
                quest.IsQuestFail(),
                quest.GetQuestSrcType() == QuestSrcType.EmergencySignal_SignalDifficultGuide,
                quest.CheckQuestFlag(QuestFlag.QuestFlag_RetryOnFail)
                );
        }

        /// <summary>
        /// Builds the unaccepted category. Unlike the accepted path, it does no type matching or
        /// filtering, so every entry in the list gets an item in list order.
        /// </summary>
        private void AddQuestItemsToListRootForUnAcceptQuest(
            List<UnAcceptedQuestUIInfo> unaccpetedQuestList,
            UnAcceptedQuestUIInfo selectedQuestInfo,
            QuestListCategoryUIController questCategoryCtrl,
            List<QuestListItemUIController> questItemList,
            Dictionary<string, UnityEngine.Object> resDic)
        {
            foreach (var unAcceptedQuestInfo in unaccpetedQuestList)
            {
                AddSingleQuestItemToListRootForUnAcceptQuest(
                    unAcceptedQuestInfo,
                    questCategoryCtrl.gameObject,
                    questItemList,
                    selectedQuestInfo != null && unAcceptedQuestInfo == selectedQuestInfo,
                    resDic);
            }
            // The count is the raw list length, since nothing is filtered here. The second
            // argument is false here, while the accepted categories pass true.
            questCategoryCtrl.SetQuestCount(unaccpetedQuestList.Count,false);
            if (unaccpetedQuestList.Count == 0 && questCategoryCtrl.transform.childCount == 1)  //只有toggle时创建占位Item
            {
                AddVacantItemToListRoot(questCategoryCtrl.gameObject, questItemList);
            }

            foreach (var questItem in questItemList)
            {
                questItem.gameObject.SetActive(!questCategoryCtrl.FoldState);
            }
        }

        /// <summary>
        /// Same steps as the accepted single-item method, but every value comes from the config
        /// record and the stored level instead of a live quest.
        /// </summary>
        void AddSingleQuestItemToListRootForUnAcceptQuest(
            UnAcceptedQuestUIInfo unAcceptQuestInfo,
            GameObject itemRoot,
            List<QuestListItemUIController> itemList,
            bool isSelected,
            Dictionary<string, UnityEngine.Object> resDic)
        {
            var widget = GetQuestListItem();
            itemList.Add(widget);
            widget.transform.SetParent(itemRoot.transform, false);

            var configInfo = unAcceptQuestInfo.ConfigInfo;
            string name = QuestUIHelper.GetFreeSignalQuestSimpleName(configInfo) +
                GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configInfo.NameStrKey);
            string jumpCount = QuestUIHelper.GetJumpCountForUnAcceptQuest(configInfo);
            // The whole info object is passed in, so OnQuestListItemClick can tell unaccepted
            // items apart by a non-null UnAcceptedQuestUIInfo. The fail and retry flags are fixed
            // to false because there is no live quest to ask, and the emergency flag is read from
            // the config instead.
            widget.SetUnAcceptQuestListItemInfo(
                unAcceptQuestInfo,
                QuestUIHelper.GetQuestShowLevelByQuestConf(configInfo, unAcceptQuestInfo.Level),
                name,
                jumpCount,
                isSelected,
                QuestUIHelper.IsQuestMustCompleteInTime(configInfo),
                false,
                QuestUIHelper.IsEmergencySignalQuest(configInfo),
                false
                );
        }

        /// <summary>
        /// Adds a placeholder item to a category root so an empty category still shows one row. The
        /// item is counted in the category's list, so fold and expand changes show and hide it like
        /// any other item.
        /// </summary>
        private void AddVacantItemToListRoot(GameObject itemRoot, List<QuestListItemUIController> itemList)
        {
            var widget = GetQuestListItem();
            itemList.Add(widget);
            widget.transform.SetParent(itemRoot.transform, false);
            widget.SetVacantState(true);
        }

        /// <summary>
        /// Folds all six categories and hides every item in each, including placeholders. Each
        /// category's controller state and its item visibility are changed together.
        /// </summary>
        private void ResetCategoryFoldState()
        {
            m_scienceExploreQuestCategoryCtrl.SetCategoryFoldState(true);
            var itemList = GetItemListWithCategoryType(QuestListCategoryUIController.CategoryQuestType.ScienceExplore);
            foreach (var item in itemList)
            {
                item.gameObject.SetActive(false);
            }

            m_storyQuestCategoryCtrl.SetCategoryFoldState(true);
            itemList = GetItemListWithCategoryType(QuestListCategoryUIController.CategoryQuestType.Story);
            foreach (var item in itemList)
            {
                item.gameObject.SetActive(false);
            }

            m_freeQuestCategoryCtrl.SetCategoryFoldState(true);
            itemList = null;
            itemList = GetItemListWithCategoryType(QuestListCategoryUIController.CategoryQuestType.FreeSignal);
            foreach (var item in itemList)
            {
                item.gameObject.SetActive(false);
            }

            m_FactionCreditCategoryCtrl.SetCategoryFoldState(true);
            itemList = null;
            itemList = GetItemListWithCategoryType(QuestListCategoryUIController.CategoryQuestType.FactionCredit);
            foreach (var item in itemList)
            {
                item.gameObject.SetActive(false);
            }

            m_branchQuestCategoryCtrl.SetCategoryFoldState(true);
            itemList = null;
            itemList = GetItemListWithCategoryType(QuestListCategoryUIController.CategoryQuestType.Branch);
            foreach (var item in itemList)
            {
                item.gameObject.SetActive(false);
            }

            m_unacceptedQuestCategoryCtrl.SetCategoryFoldState(true);
            itemList = GetItemListWithCategoryType(QuestListCategoryUIController.CategoryQuestType.Unaccepted);
            foreach (var item in itemList)
            {
                item.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Flips one category's fold state, then sets each item's visibility from the new state.
        /// Items are shown when the category is unfolded and hidden when it is folded.
        /// </summary>
        public void SwitchQuestCategoryFoldState(QuestListCategoryUIController.CategoryQuestType catQuestType)
        {
            var ctrl = GetCategoryControllerWithCategoryType(catQuestType);
            ctrl.SwitchCategoryFoldState();
            var itemList = GetItemListWithCategoryType(catQuestType);
            foreach (var item in itemList)
            {
                item.gameObject.SetActive(!ctrl.FoldState);
            }
        }

        /// <summary>
        /// Takes a config quest type rather than a category. It maps the type to a category,
        /// unfolds that category and activates all of its items.
        /// </summary>
        public void ExpandQuestCategory(QuestType qstType)
        {
            var ctrl = GetCategoryControllerWithQuestType(GetCategoryQuestTypeWithConfigQuestType(qstType));
            ctrl.SetCategoryFoldState(false);
            var itemList = GetItemListWithQuestType(GetCategoryQuestTypeWithConfigQuestType(qstType));
            foreach (var item in itemList)
            {
                item.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Maps config quest types onto list categories, matching the type lists used in
        /// CreateLeftAcceptedQuestListItems. For example, both science explore types map to
        /// ScienceExplore.
        /// </summary>
        public QuestListCategoryUIController.CategoryQuestType GetCategoryQuestTypeWithConfigQuestType(QuestType qstType)
        {
            switch (qstType)
            {
                case QuestType.QuestType_Story:
                    return QuestListCategoryUIController.CategoryQuestType.Story;

                case QuestType.QuestType_ScienceExplore:
                case QuestType.QuestType_ScienceExplore_PuzzleGame:
                    return QuestListCategoryUIController.CategoryQuestType.ScienceExplore;

                case QuestType.QuestType_FreeSignal_Engineer:
                case QuestType.QuestType_FreeSignal_Scientist:
                case QuestType.QuestType_FreeSignal_Soldier:
                case QuestType.QuestType_FreeSignal_Explorer:
                    return QuestListCategoryUIController.CategoryQuestType.FreeSignal;

                case QuestType.QuestType_Faction:
                    return QuestListCategoryUIController.CategoryQuestType.FactionCredit;

                case QuestType.QuestType_BranchStory:
                    return QuestListCategoryUIController.CategoryQuestType.Branch;

                // Every type without a case lands here, including QuestType_None, which
                // UpdateQuestListUI passes for an unaccepted selection.
                default:
                    return QuestListCategoryUIController.CategoryQuestType.Unaccepted;
            }
        }

        public QuestListCategoryUIController GetCategoryControllerWithQuestType(QuestListCategoryUIController.CategoryQuestType questType)
        {
            return GetCategoryControllerWithCategoryType(questType);
        }

        /// <summary>
        /// Returns null for any value outside the six listed cases, and the callers in this class
        /// use the result without a null check.
        /// </summary>
        public QuestListCategoryUIController GetCategoryControllerWithCategoryType(QuestListCategoryUIController.CategoryQuestType catQuestType)
        {
            switch (catQuestType)
            {
                case QuestListCategoryUIController.CategoryQuestType.Story:
                    return m_storyQuestCategoryCtrl;

                case QuestListCategoryUIController.CategoryQuestType.FreeSignal:
                    return m_freeQuestCategoryCtrl;

                case QuestListCategoryUIController.CategoryQuestType.ScienceExplore:
                    return m_scienceExploreQuestCategoryCtrl;

                case QuestListCategoryUIController.CategoryQuestType.FactionCredit:
                    return m_FactionCreditCategoryCtrl;

                case QuestListCategoryUIController.CategoryQuestType.Branch:
                    return m_branchQuestCategoryCtrl;

                case QuestListCategoryUIController.CategoryQuestType.Unaccepted:
                    return m_unacceptedQuestCategoryCtrl;
            }
            return null;
        }

        private List<QuestListItemUIController> GetItemListWithQuestType(QuestListCategoryUIController.CategoryQuestType questType)
        {
            return GetItemListWithCategoryType(questType);
        }

        /// <summary>
        /// Same six-way mapping as GetCategoryControllerWithCategoryType, but it returns the live
        /// item list. Callers change the widgets it holds, and the add methods append new items to
        /// it.
        /// </summary>
        private List<QuestListItemUIController> GetItemListWithCategoryType(QuestListCategoryUIController.CategoryQuestType catQuestType)
        {
            switch (catQuestType)
            {
                case QuestListCategoryUIController.CategoryQuestType.Story:
                    return m_storyQuestListItemList;

                case QuestListCategoryUIController.CategoryQuestType.FreeSignal:
                    return m_freeQuestListItemList;

                case QuestListCategoryUIController.CategoryQuestType.ScienceExplore:
                    return m_scienceExploreSignalQuestListItemList;

                case QuestListCategoryUIController.CategoryQuestType.FactionCredit:
                    return m_FactionCreditListItemList;

                case QuestListCategoryUIController.CategoryQuestType.Branch:
                    return m_branchQuestListItemList;

                case QuestListCategoryUIController.CategoryQuestType.Unaccepted:
                    return m_unacceptQuestListItemList;
            }
            return null;
        }

        public Vector3 GetItemSimpleInfoPanelPos()
        {
            return ItemSimpleInfoPanelLeftDummy.transform.position;
        }

        /// <summary>
        /// Re-raises a category header toggle as this controller's event, reporting the type tag
        /// set in InitQuestCategoryUIController. Nothing is raised when no one has subscribed.
        /// </summary>
        public void OnQuestCategoryToggleChanged(QuestListCategoryUIController ctrl)
        {
            if (EventOnQuestCategoryToggleChanged != null)
            {
                EventOnQuestCategoryToggleChanged(ctrl.ItemQuestType);
            }
        }

        /// <summary>
        /// Shared handler for every item widget. It reads the item controller back from the
        /// sender's game object to decide which outward event to raise.
        /// </summary>
        public void OnQuestListItemClick(UIControllerBase ctrl)
        {
            var questListItemCtrl = ctrl.gameObject.GetComponent<QuestListItemUIController>();
            // Accepted items carry no UnAcceptedQuestUIInfo, so a null value routes the click to
            // the accepted event with the quest instance id.
            if(questListItemCtrl.UnAcceptedQuestUIInfo == null)
            {
                if(EventOnAcceptQuestItemClick != null)
                {
                    EventOnAcceptQuestItemClick(questListItemCtrl.QuestInstanceId);
                }
            }
            else
            {
                if(EventOnUnAcceptQuestItemClick != null)
                {
                    EventOnUnAcceptQuestItemClick(questListItemCtrl.UnAcceptedQuestUIInfo);
                }
            }
           
        }


        /// <summary>
        /// Returns every item widget from the six category lists to the pool, then empties those
        /// lists. The pool is not cleared, so widgets accumulate there until GetQuestListItem
        /// reuses them.
        /// </summary>
        private void RecycleAllQuestListItem()
        {
            // The pool is extended before the lists are cleared, because Clear on a category list
            // would otherwise lose the only references to its widgets.
            m_unusedQuestListItemList.AddRange(m_scienceExploreSignalQuestListItemList);
            m_unusedQuestListItemList.AddRange(m_storyQuestListItemList);
            m_unusedQuestListItemList.AddRange(m_freeQuestListItemList);
            m_unusedQuestListItemList.AddRange(m_FactionCreditListItemList);
            m_unusedQuestListItemList.AddRange(m_branchQuestListItemList);
            m_unusedQuestListItemList.AddRange(m_unacceptQuestListItemList);

            foreach (var questItem in m_scienceExploreSignalQuestListItemList)
            {
                questItem.gameObject.SetActive(false);
                questItem.SetSelectedState(false);
                // Moving the item under UnusedQuestItemRoot takes it out of the category root's
                // child count, which the placeholder check relies on.
                questItem.gameObject.transform.SetParent(UnusedQuestItemRoot.transform, false);
            }
            m_scienceExploreSignalQuestListItemList.Clear();

            foreach (var questItem in m_storyQuestListItemList)
            {
                questItem.gameObject.SetActive(false);
                questItem.SetSelectedState(false);
                questItem.gameObject.transform.SetParent(UnusedQuestItemRoot.transform, false);
            }
            m_storyQuestListItemList.Clear();

            foreach (var questItem in m_freeQuestListItemList)
            {
                questItem.gameObject.SetActive(false);
                questItem.SetSelectedState(false);
                questItem.gameObject.transform.SetParent(UnusedQuestItemRoot.transform, false);
            }
            m_freeQuestListItemList.Clear();

            foreach (var factionQuestItem in m_FactionCreditListItemList)
            {
                factionQuestItem.gameObject.SetActive(false);
                factionQuestItem.SetSelectedState(false);
                factionQuestItem.gameObject.transform.SetParent(UnusedQuestItemRoot.transform, false);
            }
            m_FactionCreditListItemList.Clear();

            foreach (var branchItem in m_branchQuestListItemList)
            {
                branchItem.gameObject.SetActive(false);
                branchItem.SetSelectedState(false);
                branchItem.gameObject.transform.SetParent(UnusedQuestItemRoot.transform, false);
            }
            m_branchQuestListItemList.Clear();

            foreach (var unconfirmedQuestItem in m_unacceptQuestListItemList)
            {
                unconfirmedQuestItem.gameObject.SetActive(false);
                unconfirmedQuestItem.SetSelectedState(false);
                unconfirmedQuestItem.gameObject.transform.SetParent(UnusedQuestItemRoot.transform, false);
            }
            m_unacceptQuestListItemList.Clear();
        }

        /// <summary>
        /// Reuses a pooled widget when one exists, otherwise instantiates a fresh one. The caller
        /// must parent the result, because a new instance is not placed under any root here.
        /// </summary>
        private QuestListItemUIController GetQuestListItem()
        {
            if (m_unusedQuestListItemList.Count > 0)
            {
                // Taking from the end makes RemoveAt cheap, so the most recently recycled widget
                // is reused first.
                var questItem = m_unusedQuestListItemList[m_unusedQuestListItemList.Count - 1];
                m_unusedQuestListItemList.RemoveAt(m_unusedQuestListItemList.Count - 1);
                questItem.gameObject.SetActive(true);
                return questItem;
            }

            // New widgets are built from the container asset, have their controllers created, join
            // the shared toggle group and get the click handler attached exactly once. Pooled
            // widgets keep that handler, so it is not added again on reuse.
            var go = this.GetAssetInContainer<GameObject>(QuestItemPrefab_ResName);
            var newGO = GameObject.Instantiate(go);
            PrefabControllerCreater.CreateAllControllers(newGO);

            var toggle = newGO.GetComponent<ToggleEx>();
            toggle.group = ListItemToggleGroup;
            var ctrl = newGO.GetComponent<QuestListItemUIController>();
            ctrl.EventOnItemToggleChanged += OnQuestListItemClick;
            return ctrl;
        }

        /// <summary>
        /// Assumes the story category holds at least one item. An empty list makes the indexer
        /// throw, but after any update an empty story category still holds its vacant placeholder.
        /// </summary>
        public RectTransform GetFirstStoryQuestItem()
        {
            return m_storyQuestListItemList[0].transform as RectTransform;
        }

        /// <summary>
        /// The questId here is matched against the item's instance id, and only story items are
        /// searched. The result is null when nothing matches.
        /// </summary>
        public RectTransform GetQuestItemRectById(int questId)
        {
            foreach (var storyQuest in m_storyQuestListItemList)
            {
                if (storyQuest.QuestInstanceId == questId)
                {
                    return storyQuest.transform as RectTransform;
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike GetQuestItemRectById, this method takes a config id. Each story item's instance
        /// id is looked up in the player's quest data, and the first item whose config ID matches
        /// decides the result.
        /// </summary>
        public bool GetAcceptQuestItemSelectState(int questId)
        {
            var pXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbQuest = pXPlayerContext.GetLBQuest();
            foreach (var storyQuest in m_storyQuestListItemList)
            {
                // A null result means no processing quest has that instance id, so the item is
                // skipped instead of dereferenced.
                var quest = lbQuest.GetProcessingQuestByInstanceId(storyQuest.QuestInstanceId);
                if (quest != null)
                {
                    if (quest.GetConfInfo().ID == questId)
                    {
                        return storyQuest.IsSelected;
                    }
                }
            }
            // Returns false both when no story item matches and when the match is simply not
            // selected.
            return false;
        }

        /// <summary>
        /// Raised from OnQuestCategoryToggleChanged with the category's type tag. Clear resets it,
        /// like the two item click events below.
        /// </summary>
        public event Action<QuestListCategoryUIController.CategoryQuestType> EventOnQuestCategoryToggleChanged;

        /// <summary>
        /// Raised with the item's quest instance id when an item without unaccepted info is
        /// clicked.
        /// </summary>
        public event Action<int> EventOnAcceptQuestItemClick;
        public event Action<UnAcceptedQuestUIInfo> EventOnUnAcceptQuestItemClick;

    }
}

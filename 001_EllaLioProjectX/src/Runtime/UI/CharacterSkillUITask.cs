/*
 * Drives the character passive-skill screen, which has two modes: an overview of four property
 * categories with learnt-level progress, and a skill tree for one skill type. Each refresh goes
 * through the base task's update pipeline: UpdateDataCache rebuilds per-mode counts and the
 * learnable-skill map, CollectAllDynamicResForLoad lists tree assets, and UpdateView pushes the
 * results into CharacterSkillUIController. A separate CharacterSkillDetailInfoUITask is started
 * alongside and runs in step with this task: its resources gate load completion, it is paused and
 * stopped with this task, and its learn events re-run the pipeline. Update-mask flags on the
 * pipeline context select partial refreshes, and a small state machine drives an optional,
 * non-forced user guide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI {
    public class CharacterSkillUITask : UITaskBase {
        #region modes
        /// <summary>
        /// Mode names registered in InitlizeBeforeManagerStartIt; the switches in
        /// CollectAllDynamicResForLoad and UpdateView compare m_currMode against string literals
        /// with these same values.
        /// </summary>
        public static string CharacterSkillUITaskMode_SkillOverViewMode = "CharacterSkillUITaskMode_SkillOverView";

        public static string CharacterSkillUITaskMode_SkillTree = "CharacterSkillUITaskMode_SkillTree";
        #endregion

        /// <summary>
        /// Declares one UI layer loaded from the prefab path and one CharacterSkillUIController
        /// attached at that layer's root; InitAllUIControllers later picks that controller up as
        /// m_uiCtrlArray[0].
        /// </summary>
        public CharacterSkillUITask(string name) : base(name) {
            m_layerDescArray = new UITaskBase.LayerDesc[] {
                new UITaskBase.LayerDesc {
                    m_layerName = "CharacterSkillUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/CharacterSkillUIPrefab.prefab",
                    m_isUILayer = true
                },
            };

            m_uiCtrlDescArray = new UIControllerDesc[] {
                new UIControllerDesc {
                    m_attachLayerName    = "CharacterSkillUILayer",
                    m_attachPath         = "./",
                    m_ctrlTypeDNName     = new TypeDNName(typeof(CharacterSkillUIController)),
                    m_ctrlName           = "CharacterSkillUIController",
                }
            };

            // Starts enabled so that user clicks on skill type toggles are handled;
            // ClickSkillTypeToggle turns it off only while it selects a toggle itself.
            m_skillTypeToggleEnabled = true;
        }

        public override void InitlizeBeforeManagerStartIt() {
            base.InitlizeBeforeManagerStartIt();

            RegisterModesDefine(
                CharacterSkillUITaskMode_SkillOverViewMode,
                CharacterSkillUITaskMode_SkillTree
                );
            
            // Runs once before the task starts; the two dictionaries it fills use Add, which
            // throws on a key that is already present.
            InitlizeSkillLevelCountInfo();
        }

        /// <summary>
        /// Builds the fixed denominators for the progress displays. For each skill type with a real
        /// category and a non-empty skill tree list, it adds up how many level entries each of its
        /// skills has. For example, a type whose tree holds skills with 3 and 5 levels gets 8, and
        /// that 8 is also added to its category's total. Unlike InitCategory2SkillTypeInfosDict,
        /// this loop does not skip the two ClientOneKeyRecover types.
        /// </summary>
        protected void InitlizeSkillLevelCountInfo() {
            // The four categories are seeded with 0, so a category with no qualifying types still
            // has a key and shows an empty progress bar instead of failing the lookup in
            // UpdateView_SkillOverViewMode.
            m_category2TotalSkillLevelCountDict.Add((int)PropertyCategory.PropertyCategory_Attack, 0);
            m_category2TotalSkillLevelCountDict.Add((int)PropertyCategory.PropertyCategory_Defence, 0);
            m_category2TotalSkillLevelCountDict.Add((int)PropertyCategory.PropertyCategory_Drive, 0);
            m_category2TotalSkillLevelCountDict.Add((int)PropertyCategory.PropertyCategory_Electron, 0);

            var allSkillTypeInfo = Common.ConfigDataHelper.ConfigDataLoader.GetAllConfigDataPassiveSkillTypeInfo();
            foreach (var item in allSkillTypeInfo) {
                // Types with no category are skipped, so they count toward no total.
                if (item.Value.Category == PropertyCategory.PropertyCategory_None)
                    continue;

                var skillIdList = item.Value.SkillIdListForSkillTree;
                if (skillIdList.Count == 0)
                    continue;

                // Every type that reaches this line gets an entry, so UpdateView_SkillTreeMode can
                // index its total directly for any type that has tree skills.
                m_skillType2TotalSkillLevelCountDict.Add(item.Key, 0);
                var skillLevelCount = 0;
                foreach (var skillId in skillIdList) {
                    var skillConf = Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillInfo(skillId);
                    skillLevelCount += skillConf.LevelInfoIdList.Count;
                }
                m_skillType2TotalSkillLevelCountDict[item.Key] += skillLevelCount;
                // The type's category must be one of the four seeded above, because the indexer
                // throws for a missing key.
                m_category2TotalSkillLevelCountDict[(int)item.Value.Category] += skillLevelCount;
            }
        }

        /// <summary>
        /// Set once the detail task reports that its resources are loaded; IsLoadAllResCompleted
        /// waits on it in addition to the base check.
        /// </summary>
        private bool m_skillDetailInfoResComplete;
        /// <summary>
        /// Skill whose detail panel is currently or pendingly shown; it is set from a tree node
        /// click or from a param carried over a pause, and cleared when the detail panel's close
        /// button is used.
        /// </summary>
        private ConfigDataPassiveSkillInfo m_skillInfo;
        /// <summary>
        /// Companion task created in OnStart and paused and stopped together with this one.
        /// </summary>
        private CharacterSkillDetailInfoUITask m_skillDetailInfoUITask;
        /// <summary>
        /// Main controller, assigned in InitAllUIControllers; the view and guide helpers use it
        /// without a null check, so they rely on that assignment having happened.
        /// </summary>
        private CharacterSkillUIController m_mainCtrl;

        #region UITask layer/uiCtrl config
        UITaskBase.LayerDesc[] m_layerDescArray = null;

        protected override UITaskBase.LayerDesc[] LayerDescArray {
            get {
                return m_layerDescArray;
            }
        }

        UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = null;

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray {
            get {
                return m_uiCtrlDescArray;
            }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            // The cast yields null when the game's context is some other type, and every data step
            // below dereferences it.
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        private Common.Client.LogicBlockCharacterSkillClient LBSkillClient
        {
            get { return PlayerCtx.GetLBCharacterSkill() as Common.Client.LogicBlockCharacterSkillClient; }
        }
        #endregion

        /// <summary>
        /// Indices into the pipeline context's update mask: the first replays the window-open
        /// animation, the second skips one dynamic resource load, and the third forces the
        /// learnable-skill map to be rebuilt.
        /// </summary>
        const int m_initWindowFlagIndex = 0;
        const int m_notUpdateDynamicResFlagIndex = 1;
        const int m_updateLearnedSkillFlagIndex = 2;
        /// <summary>
        /// Category picked from the overview; UpdateView_SkillOverViewMode passes it on to refresh
        /// the category toggle selection, and OnPause resets it to None.
        /// </summary>
        private PropertyCategory m_currSelectCategory;
        /// <summary>
        /// True only while UpdateView runs, so that toggle callbacks raised by the view's own
        /// changes do not start a nested pipeline.
        /// </summary>
        private bool m_isUpdatingView;

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd) {
            m_currPipeLineCtx = GetPipeLineCtx();
            // Asks UpdateView to play the window-open process and the guide hook on this first
            // pass.
            m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);

            SceneManager.Instance.Enable3DLayerBlur(true);
            // The detail panel task loads in parallel; OnSkillDetailPanelResLoadEnd finishes load
            // completion if it arrives after this task's own resources.
            m_skillDetailInfoUITask = CharacterSkillDetailInfoUITask.StartCharacterSkillDetailInfoUITask(null, OnSkillDetailPanelResLoadEnd);
            return StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd) {
            // Sets the init flag again so a resumed window also plays its open animation and can
            // reopen a pending detail panel.
            m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);
            // The main layer is pushed back only when it is no longer in the scene stack, which
            // avoids pushing the same layer twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                SceneManager.Instance.PushLayer(MainLayer);

            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause() {
            SceneManager.Instance.Enable3DLayerBlur(false);
            // Pausing resets the screen to the overview with no category selected, so a resume
            // starts from the overview unless its intent names a skill tree type.
            m_currSelectCategory = PropertyCategory.PropertyCategory_None;
            m_currMode = CharacterSkillUITaskMode_SkillOverViewMode;
            m_skillTypeToggleEnabled = true;
            // The detail task is paused together with this one so its panel does not stay visible
            // over whichever task is shown next.
            m_skillDetailInfoUITask.Pause();
            base.OnPause();
        }

        protected override void OnStop() {
            // The controller may still be null if the task stops before InitAllUIControllers ran.
            if (m_mainCtrl != null) {
                m_mainCtrl.Clear();
            }

            m_skillDetailInfoUITask.Stop();
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        /// <summary>
        /// Load is reported complete only when both this task's resources and the detail panel's
        /// resources are ready, whichever finishes last.
        /// </summary>
        protected override bool IsLoadAllResCompleted() {
            return base.IsLoadAllResCompleted() && m_skillDetailInfoResComplete;
        }

        /// <summary>
        /// Always true, so every pipeline pass rebuilds the data cache.
        /// </summary>
        protected override bool IsNeedUpdateDataCache() {
            return true;
        }

        /// <summary>
        /// Maps a category number to the skill types shown under it; filled by
        /// InitCategory2SkillTypeInfosDict and used to build toggles, red points and the
        /// learnable-skill map.
        /// </summary>
        private Dictionary<int, List<ConfigDataPassiveSkillTypeInfo>> m_skillCategoryToSkillTypeListInfoDict
            = new Dictionary<int, List<ConfigDataPassiveSkillTypeInfo>>();

        /// <summary>
        /// Skill type of the open tree; cleared to 0 on every pass and set again only when the
        /// intent carries a SkillTreeType param.
        /// </summary>
        private int m_currUISkillType = 0;
        /// <summary>
        /// Sum of the player's current levels across all skills of the open tree's type, shown
        /// against the type's total from m_skillType2TotalSkillLevelCountDict.
        /// </summary>
        private int m_currSkillTypeLearntSkillLevelCount = 0;
        List<ConfigDataPassiveSkillInfo> m_currUISkillConfigInfoList = new List<ConfigDataPassiveSkillInfo>();

        /// <summary>
        /// Totals are computed once at init; learnt counts are rebuilt each pass and only filled in
        /// overview mode.
        /// </summary>
        private Dictionary<int, int> m_category2TotalSkillLevelCountDict = new Dictionary<int, int>();
        private Dictionary<int, int> m_category2LearntSkillLevelCountDict = new Dictionary<int, int>();
        private Dictionary<int, int> m_skillType2TotalSkillLevelCountDict = new Dictionary<int, int>();
        /// <summary>
        /// Snapshot of the inputs used for the last learnable-skill computation;
        /// UpdateDataCache_SkillCanLearn skips the rebuild when all five still match.
        /// </summary>
        public int m_characterLevel;
        public ulong m_bindMoney;
        public float m_weaponProperty;
        public float m_defenseProperty;
        public float m_electronicProperty;
        /// <summary>
        /// For each skill type ID, the tree skills whose next level currently passes
        /// CheckLearnSkill; used for toggle red points and passed to the tree view.
        /// </summary>
        public Dictionary<int, List<ConfigDataPassiveSkillInfo>> m_skillType2CanLearnSkillDic
            = new Dictionary<int, List<ConfigDataPassiveSkillInfo>>();

        protected override void UpdateDataCache() {
            // The category map is built only on the first pipeline pass; later passes reuse it, as
            // do the toggles built from it.
            if (m_currPipeLineCtx.m_isInitPipeLine) {
                InitCategory2SkillTypeInfosDict();
            }

            // Clearing comes first because the mode steps below add to these fields rather than
            // overwrite them; the learnt-count dictionary uses Add and would throw on a key left
            // from the last pass.
            UpdateDataCache_ClearBeforeUpdate();
            UpdateDataCache_SkillOverViewMode();
            UpdateDataCache_SkillTreeMode();
            UpdateDataCache_NotForceUserGuide();
            // Runs last and in every mode, so red points stay current in both the overview and the
            // tree.
            UpdateDataCache_SkillCanLearn();
        }

        private void UpdateDataCache_ClearBeforeUpdate() {
            m_currUISkillType = 0;
            m_currSkillTypeLearntSkillLevelCount = 0;
            m_currUISkillConfigInfoList.Clear();
            m_category2LearntSkillLevelCountDict.Clear();
        }

        /// <summary>
        /// Fills the learnt-level count per category for the overview bars. For each category other
        /// than None, it adds the current level of each learned passive skill whose type's category
        /// matches; two skills at levels 2 and 4 in Attack give 6.
        /// </summary>
        private void UpdateDataCache_SkillOverViewMode() {
            if (m_currMode == CharacterSkillUITaskMode_SkillOverViewMode) {
                // The view later reads both this dictionary and the totals dictionary for the same
                // enum values, so any non-None category must also have been seeded in
                // InitlizeSkillLevelCountInfo.
                foreach (PropertyCategory value in Enum.GetValues(typeof(PropertyCategory))) {
                    if (value == PropertyCategory.PropertyCategory_None)
                        continue;

                    var currCategoryPassiveSkillCount = 0;
                    // The learned skill list is fetched again for each category, and each skill's
                    // type config is looked up to find its category.
                    var passiveSkillList = LBSkillClient.GetPassiveSkillList();
                    foreach (var currSkill in passiveSkillList) {
                        if (Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillTypeInfo(currSkill.GetConfPassiveSkill().SkillType).Category
                            == value) {
                            currCategoryPassiveSkillCount += currSkill.GetLevel();
                        }
                    }
                    m_category2LearntSkillLevelCountDict.Add((int)value, currCategoryPassiveSkillCount);
                }
            }
        }

        /// <summary>
        /// Runs in every mode and only acts when the current intent carries a SkillTreeType param,
        /// which OnSkillTypeToggleSelectedImp sets when a tree is opened.
        /// </summary>
        private void UpdateDataCache_SkillTreeMode() {
            var returnToSkillOverviewIntent = m_currIntent as UIIntentReturnable;
            // The intent is cast to UIIntentReturnable without a null check, so the task expects
            // to be started with that intent type.
            if(!returnToSkillOverviewIntent.TryGetParam("SkillTreeType", out var skillType))
                return;
            m_currUISkillType = (int)skillType;

            // A skill stored under ParamKey_ShowSkillDetailInfo (by the bind-money handler before
            // a pause) is read into m_skillInfo and then removed from the intent, so the detail
            // panel is reopened once on resume and not on later passes.
            m_skillInfo = returnToSkillOverviewIntent.GetClassParam<ConfigDataPassiveSkillInfo>(ParamKey_ShowSkillDetailInfo);
            if (m_skillInfo != null) {
                returnToSkillOverviewIntent.SetParam(ParamKey_ShowSkillDetailInfo, null);
            }

            // The tree's node list is every passive skill config of this type; the icons for these
            // come from CollectAllDynamicResForLoad_SkillTreeMode and the nodes are built in
            // UpdateView_SkillTreeMode.
            var passiveSkillInfoList = LBSkillClient.GetAllPassiveSkillBySkillType(m_currUISkillType);
            foreach (var currInfo in passiveSkillInfoList) {
                m_currUISkillConfigInfoList.Add(currInfo);
            }
            // Learnt levels for the open type are summed from the player's learned skills; a type
            // with nothing learned stays at 0 after the reset.
            var passiveSkillList = LBSkillClient.GetPassiveSkillList();
            foreach (var currSkill in passiveSkillList) {
                if (currSkill.GetConfPassiveSkill().SkillType == m_currUISkillType) {
                    m_currSkillTypeLearntSkillLevelCount += currSkill.GetLevel();
                }
            }
        }

        /// <summary>
        /// Rebuilds which tree skills can be learned next. It reads level, bind money and the
        /// attack, defence and electron property values, and returns early when none changed and
        /// the learned-skill flag is not set.
        /// </summary>
        private void UpdateDataCache_SkillCanLearn() {
            var lbCharacter = PlayerCtx.GetLBCharacter();
            var currLevel = lbCharacter.GetLevel();
            var currBindMoney = lbCharacter.GetBindMoney();
            var charBasicProperties = PlayerCtx.GetLBCharacterBasicProperties();
            var weaponProperty = charBasicProperties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Attack);
            var defenseProperty = charBasicProperties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Defence);
            var electronicProperty = charBasicProperties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Electron);
            // A set learned-skill flag (from a learn event) forces the rebuild even when none of
            // the five snapshot values moved.
            if (!m_currPipeLineCtx.IsNeedUpdate(m_updateLearnedSkillFlagIndex)) {
                if (currLevel == m_characterLevel &&
                    currBindMoney == m_bindMoney &&
                    weaponProperty == m_weaponProperty &&
                    defenseProperty == m_defenseProperty &&
                    electronicProperty == m_electronicProperty)
                    return;
            }

            // The snapshot is stored before the map is rebuilt, so the next pass compares against
            // these values.
            m_characterLevel = currLevel;
            m_bindMoney = currBindMoney;
            m_weaponProperty = weaponProperty;
            m_defenseProperty = defenseProperty;
            m_electronicProperty = electronicProperty;
            // The map is cleared and then filled again for every listed type, so a type with
            // nothing learnable ends up with an empty list rather than no entry.
            m_skillType2CanLearnSkillDic.Clear();

            foreach (var skillCategory in m_skillCategoryToSkillTypeListInfoDict) {
                // Any entry keyed 0 is skipped; the four keys written by
                // InitCategory2SkillTypeInfosDict are all processed.
                if (skillCategory.Key == 0)
                    continue;

                foreach (var skillType in skillCategory.Value) {
                    // Types are keyed by ID, so a type listed under two categories shares one
                    // list.
                    if (!m_skillType2CanLearnSkillDic.TryGetValue(skillType.ID, out var canLearnSkillInfoList)) {
                        canLearnSkillInfoList = new List<ConfigDataPassiveSkillInfo>();
                        m_skillType2CanLearnSkillDic.Add(skillType.ID, canLearnSkillInfoList);
                    }

                    foreach (var skillId in skillType.SkillIdListForSkillTree) {
                        var skillConf = Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillInfo(skillId);

                        // The level to test is the next one: 1 for an unlearned skill, or current
                        // plus one, so a skill at level 2 is tested for level 3.
                        var currTargetLevel = 1;
                        var lbPassiveSkill = LBSkillClient.GetPassiveSkill(skillId);
                        if (lbPassiveSkill != null) {
                            currTargetLevel = lbPassiveSkill.GetLevel() + 1;
                        }

                        // Only the boolean result is used; the message ID and item count outputs
                        // are ignored here.
                        if (LBSkillClient.CheckLearnSkill(
                        skillId, 
                        currTargetLevel, 
                        out int msgId, 
                        out int oldLearnSkillInfoItemCount)) {
                            canLearnSkillInfoList.Add(skillConf);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The no-dynamic-res flag is one-shot: a pass that finds it set skips the load and clears
        /// the flag, so the following pass loads normally.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes() {
            if (m_currPipeLineCtx.IsNeedUpdate(m_notUpdateDynamicResFlagIndex)) {
                m_currPipeLineCtx.ClearUpdateMask(m_notUpdateDynamicResFlagIndex);
                return false;
            }
            else {
                return true;
            }
        }

        /// <summary>
        /// Only the skill tree mode needs dynamic assets; the overview returns an empty list.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad() {
            var resList = new List<string>();

            switch(m_currMode) {
                case "CharacterSkillUITaskMode_SkillOverView":
                    break;
                case "CharacterSkillUITaskMode_SkillTree":
                    CollectAllDynamicResForLoad_SkillTreeMode(resList);
                    break;
                default:break;
            }

            return resList;
        }

        /// <summary>
        /// Collects the skill tree template prefab, each node's icon sprite and the skill type's
        /// icon for the open type, adding each full path once and dropping empty ones.
        /// UpdateView_SkillTreeMode then reads these same paths back from m_dynamicResCacheDict, so
        /// the path building in both places has to match.
        /// </summary>
        private void CollectAllDynamicResForLoad_SkillTreeMode(List<string> resList) {
            // 技能树模板
            var skillTreeTemplatePath = Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillTypeInfo(m_currUISkillType).SkillTreeTemplateResPath;
            // An empty template name in config yields null here, and the emptiness check below
            // then leaves the template out of the list.
            var templateFullPath = string.IsNullOrEmpty(skillTreeTemplatePath) ? null :
                CommonLogicUtil.GetSkillTreeArtResFullPath("Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/CharacterSkillTreeTemplate/", skillTreeTemplatePath);
            if (!string.IsNullOrEmpty(templateFullPath) && !resList.Contains(templateFullPath)) {
                resList.Add(templateFullPath);
            }

            // 各技能图标
            foreach (var skillInfo in m_currUISkillConfigInfoList) {
                // Node icons are built from each skill's IconArtResString under the passive skill
                // image folder.
                var iconFullPath = CommonLogicUtil.GetIconSpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", skillInfo.IconArtResString);
                if (!string.IsNullOrEmpty(iconFullPath) && !resList.Contains(iconFullPath)) {
                    resList.Add(iconFullPath);
                }
            }

            // 技能类型图标
            var configInfo = Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillTypeInfo(m_currUISkillType);
            // The type icon is skipped when the type config lookup returns null.
            if (configInfo != null) {
                var skillTypeIconFullPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", configInfo.IconRes);
                if (!string.IsNullOrEmpty(skillTypeIconFullPath) && !resList.Contains(skillTypeIconFullPath)) {
                    resList.Add(skillTypeIconFullPath);
                }
            }
        }

        /// <summary>
        /// Takes the first controller as the main one and subscribes the task's handlers to its
        /// buttons and to the detail task's events, then builds the category and skill-type
        /// toggles.
        /// </summary>
        protected override void InitAllUIControllers() {
            base.InitAllUIControllers();

            // Nothing is wired when no controller was created, and m_mainCtrl then stays null.
            if (m_uiCtrlArray.Length > 0) {
                m_mainCtrl = m_uiCtrlArray[0] as CharacterSkillUIController;
                m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
                m_mainCtrl.EventOnBackButtonClick += OnBackButtonClick;
                m_mainCtrl.SkillOverViewCtrl.EventOnCategoryPanelClick += OnCategoryPanelButtonClick;

                m_skillDetailInfoUITask.EventOnBindMoneyButtonClick += OnBindMoneyAddButtonClick_SkillDetailPanel;
                m_skillDetailInfoUITask.EventOnCloseButtonClick += OnCloseButtonClick_SkillDetailPanel;
                m_skillDetailInfoUITask.EventOnLearningSkillChanged += OnLearnSkillChanged_SkillDetailPanel;

                // The toggles are built from m_skillCategoryToSkillTypeListInfoDict as it stands
                // at this call, with one callback for category toggles and one for skill-type
                // toggles.
                m_mainCtrl.CreateAllToggles(
                    m_skillCategoryToSkillTypeListInfoDict,
                    OnCategoryToggleSelected,
                    OnSkillTypeToggleSelected);
            }
        }

        /// <summary>
        /// Pushes cached data into the controller: free skill points and red points first, then the
        /// per-mode view, and on passes with the init flag set it plays the window-open process.
        /// </summary>
        protected override void UpdateView() {
            // Guards the handlers against toggle events raised while the view is being changed; it
            // is reset at the end of this method.
            m_isUpdatingView = true;
            m_mainCtrl.SetFreeSkillPointCount(PlayerCtx.GetLBCharacterSkill().GetFreeSkillPoint());
            // Red points use the learnable-skill map built in UpdateDataCache_SkillCanLearn.
            m_mainCtrl.SetToggleRedPoint(m_skillCategoryToSkillTypeListInfoDict, m_skillType2CanLearnSkillDic);
            switch (m_currMode) {
                case "CharacterSkillUITaskMode_SkillOverView":
                    UpdateView_SkillOverViewMode();
                    break;
                case "CharacterSkillUITaskMode_SkillTree":
                    UpdateView_SkillTreeMode();
                    // The tree panel is shown after UpdateView_SkillTreeMode has filled it.
                    m_mainCtrl.SkillTreeCtrl.ShowSKillTreePanel();
                    break;
                default:
                    break;
            }

            if (m_currPipeLineCtx.IsNeedUpdate(m_initWindowFlagIndex)) {
                // The open process always has one child for the detail panel: it shows the panel
                // for a skill carried over a resume, or hides it immediately on any other pass.
                var process = m_mainCtrl.CreateMainWindowProcess(true);

                // A pending skill is reopened only on a resume pass; on a first start the panel is
                // hidden.
                if (m_skillInfo != null && m_currPipeLineCtx.m_isTaskResume) {
                    process.AddChild(
                        GetSkillDetailPanelShowOrHideProcess(m_skillInfo, true, false));
                } else {
                    process.AddChild(
                        GetSkillDetailPanelShowOrHideProcess(m_skillInfo, false, true));
                }

                PlayUIProcess(process, true, (p, r) => {
                    // The guide only advances from Start here, which moves it to ChooseCategory
                    // once the window has finished opening.
                    if(m_currGuideState == GuideState.Start) {
                        ShowNotForceUserGuide();
                    }

                    // The generic guide trigger for entering this screen fires after every open,
                    // whether or not a non-forced guide is running.
                    UserGuideUITask.ExecuteUserGuideTriggerPoint(
                        this,
                        UserGuideTriggerPoint.UserGuideTriggerPoint_EnterCharacterSkillUI);
                }, false);
            }

            m_isUpdatingView = false;
        }

        /// <summary>
        /// Shows the four category panels. Each gets its learnt count, a fill ratio of learnt to
        /// total, and its description text. For example, 6 learnt of 24 gives 0.25, and a total of
        /// 0 gives 0 instead of a division by zero.
        /// </summary>
        private void UpdateView_SkillOverViewMode() {
            m_mainCtrl.m_skillTreeRoot.SetActive(false);
            m_mainCtrl.ShowOrHideSystemDescriptionButton(false);
            foreach (PropertyCategory value in Enum.GetValues(typeof(PropertyCategory))) {
                if (value == PropertyCategory.PropertyCategory_None)
                    continue;

                var volumeNumber = m_category2LearntSkillLevelCountDict[(int)value];
                m_mainCtrl.SkillOverViewCtrl.SetLearntSkillNumber(value, volumeNumber);
                var totalNumber = m_category2TotalSkillLevelCountDict[(int)value];
                m_mainCtrl.SkillOverViewCtrl.SetSkillLearntProgerssBar(value, totalNumber > 0 ? volumeNumber / (float)totalNumber : 0f);
                m_mainCtrl.SkillOverViewCtrl.SetPropertyCategoryDesc(value, GetPropertyCategoryDescStr(value));
            }
            // Refreshes the category toggles' selection state from m_currSelectCategory.
            m_mainCtrl.UpdateCategoryToggleSelectState(m_currSelectCategory);
            m_mainCtrl.SkillOverViewCtrl.gameObject.SetActive(true);
        }

        /// <summary>
        /// Builds a SkillTreeUIInfo for the open type, with progress counts, the localized name and
        /// one learning-info entry per skill, and hands it to the controller with the template
        /// prefab and type icon from the dynamic resource cache.
        /// </summary>
        private void UpdateView_SkillTreeMode() {
            m_mainCtrl.ShowOrHideSystemDescriptionButton(true);
            m_mainCtrl.SkillOverViewCtrl.gameObject.SetActive(false);

            CharacterSkillUIController.SkillTreeUIInfo skillTreeInfo = new CharacterSkillUIController.SkillTreeUIInfo();
            var skillTypeInfo = Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillTypeInfo(m_currUISkillType);

            skillTreeInfo.m_currSkillLevelCount = m_currSkillTypeLearntSkillLevelCount;
            // Indexes the totals directly, so the open type must have had tree skills when
            // InitlizeSkillLevelCountInfo ran.
            skillTreeInfo.m_maxSkillLevelCount = m_skillType2TotalSkillLevelCountDict[m_currUISkillType];
            skillTreeInfo.m_skillTreeName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(skillTypeInfo.NameStrKey);
            skillTreeInfo.m_skillTypeInfo = skillTypeInfo;
            skillTreeInfo.m_skillTreeLearningInfoList = new List<CharacterSkillTreeUIController.SkillLearningInfoForSkillTree>();

            foreach (var skillInfo in m_currUISkillConfigInfoList) {
                CharacterSkillTreeUIController.SkillLearningInfoForSkillTree skillInfoForTree = 
                    new CharacterSkillTreeUIController.SkillLearningInfoForSkillTree();

                // A non-null result means the player has this skill at level 1 or more; it then
                // shows its current level and is never marked locked.
                var skillLearnedInfo = LBSkillClient.GetPassiveSkill(skillInfo.ID, 1);
                skillInfoForTree.m_skillInfo = skillInfo;
                if (skillLearnedInfo != null) {
                    skillInfoForTree.m_currSkillLevel = skillLearnedInfo.GetLevel();
                    skillInfoForTree.m_isLocked = false;
                } else {
                    skillInfoForTree.m_currSkillLevel = 0;

                    // The name is inverted: this stays true only while every dependency is met.
                    // Each entry in the first level's DependPassiveSkillList is looked up at its
                    // required level, and the first one missing sets this to false. m_isLocked
                    // therefore ends true when any dependency is missing, and false when all are
                    // met or the list is empty.
                    var isTreeLocked = true;
                    // Dependencies are read from the skill's first level entry, which is the one
                    // an unlearned skill would learn next.
                    var levelInfo = Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(skillInfo.LevelInfoIdList[0]);
                    foreach (var DependSkill in levelInfo.DependPassiveSkillList) {
                        var lbSkill = LBSkillClient.GetPassiveSkill(DependSkill.Id, DependSkill.Level);
                        if (lbSkill == null) {
                            isTreeLocked = false;
                            break;
                        }
                    }
                    skillInfoForTree.m_isLocked = !isTreeLocked;
                }

                var iconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", skillInfo.IconArtResString);

                // A node's icon is null when its path is empty or the sprite is not in the cache,
                // and the node is built without an image.
                if (string.IsNullOrEmpty(iconPath)) {
                    skillInfoForTree.m_skillIcon = null;
                } else if (m_dynamicResCacheDict.TryGetValue(iconPath, out var cachedObj)) {
                    skillInfoForTree.m_skillIcon = cachedObj as Sprite;
                } else {
                    skillInfoForTree.m_skillIcon = null;
                }

                skillTreeInfo.m_skillTreeLearningInfoList.Add(skillInfoForTree);
            }

            var skillTreeTemplatePath = Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillTypeInfo(m_currUISkillType).SkillTreeTemplateResPath;
            var templateFullPath = string.IsNullOrEmpty(skillTreeTemplatePath) ? null :
                CommonLogicUtil.GetSkillTreeArtResFullPath("Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/CharacterSkillTreeTemplate/", skillTreeTemplatePath);

            // Without the template prefab in the cache the tree cannot be built, so the method
            // logs and returns, leaving the previous tree contents in place.
            if (string.IsNullOrEmpty(templateFullPath) || !m_dynamicResCacheDict.ContainsKey(templateFullPath)) {
                Debug.LogError("CharacterSkillUITask.UpdateView_SkillTreeMode failed. The skillTree template prefab resPath is null!");
                return;
            }

            // 技能类型图标
            var skillTypeIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", skillTreeInfo.m_skillTypeInfo.IconRes);
            // The type icon is read before its presence is checked; a missing icon is logged
            // below, but the tree is still updated with whatever this returned.
            var skillTypeIcon = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, skillTypeIconPath, true);

            if (string.IsNullOrEmpty(skillTypeIconPath) || !m_dynamicResCacheDict.ContainsKey(skillTypeIconPath)) {
                Debug.LogError("CharacterSkillUITask.UpdateView_SkillTreeMode failed. The skillTypeIconPath is null!");
            }

            // The template is read with the indexer, which is safe at this point because the key
            // was checked above.
            m_mainCtrl.UpdateSkillTree(m_dynamicResCacheDict[templateFullPath], 
                skillTypeIcon, 
                skillTreeInfo, 
                OnSkillTreeNodeClick,
                m_skillType2CanLearnSkillDic);
        }

        /// <summary>
        /// On the first pass it tells the detail task to finish its own pending load, and when the
        /// layer was loaded in this pass it raises the main layer and then the detail layer, so the
        /// detail panel ends up above the skill screen.
        /// </summary>
        protected override void PostOnLoadAllResCompleted() {
            if (m_currPipeLineCtx.m_isInitPipeLine) {
                m_skillDetailInfoUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            }

            if (m_currPipeLineCtx.m_layerLoadedInPipe) {
                this.BringLayerToTop();
                m_skillDetailInfoUITask.BringLayerToTop();
            }

            base.PostOnLoadAllResCompleted();
        }
        /// <summary>
        /// Wraps a show or hide of the detail panel in a parallel-mode executor process, so it can
        /// run as a child of the window open or close process; the process ends when the detail
        /// task calls onEnd.
        /// </summary>
        private CustomUIProcess GetSkillDetailPanelShowOrHideProcess(ConfigDataPassiveSkillInfo skillInfo, bool isShow, bool immediate) {
            CustomUIProcess.UIProcessExecutor executor;

            if(isShow) {
                executor = (onEnd) => {
                    m_skillDetailInfoUITask.ShowSkillDetailPanel(skillInfo, immediate, onEnd);
                };
            } else {
                executor = (onEnd) =>
                {
                    m_skillDetailInfoUITask.HideSkillDetailPanel(immediate, onEnd);
                };
            }

            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, executor);
        }

        #region Handlers
        /// <summary>
        /// Opening a category panel from the overview plays its toggle effect, records the
        /// category, clears any skill-type selection and refreshes in overview mode; it does
        /// nothing for a category with no toggle.
        /// </summary>
        private void OnCategoryPanelButtonClick(PropertyCategory category) {
            if (!IsUIInputEnable)
                return;
            // Ignored during UpdateView so view-driven changes do not start a nested pipeline.
            if (m_isUpdatingView)
                return;

            var ctrl = m_mainCtrl.GetCategoryToggleCtrl(category);
            if (ctrl != null) {
                ctrl.PlayToggleSelectEffect();
                m_currSelectCategory = ctrl.SkillCategory;
                m_mainCtrl.ClearSkillTypeToggleSelectState();
                m_currMode = CharacterSkillUITaskMode_SkillOverViewMode;
                StartUpdatePipeLine(null, false, false, true, null);
            }
        }

        /// <summary>
        /// Handles a category toggle: it plays the panel effect, records the category, clears
        /// skill-type selection and refreshes the overview. Input is turned off for 10 ticks, after
        /// which the guide moves to its next step if it is at ChooseCategory.
        /// </summary>
        public void OnCategoryToggleSelected(CharacterSkillCategoryToggleUIController ctrl) {
            Debug.Log("CharacterSkillUITask::OnCategoryToggleSelected");
            if (!IsUIInputEnable)
                return;
            if (m_isUpdatingView)
                return;

            m_mainCtrl.SkillOverViewCtrl.PlayCategoryPanelSelectEffect(ctrl.SkillCategory);
            m_currSelectCategory = ctrl.SkillCategory;

            EnableUIInput(false);
            // The guide step and the input re-enable share one delayed callback, so the next guide
            // highlight is placed after the toggle and refresh have had ticks to settle.
            ExecAfterTicks(() => {
                if (m_currGuideState == GuideState.ChooseCategory) {
                    ShowNotForceUserGuide();
                }

                EnableUIInput(true);
            }, 10);
            m_mainCtrl.ClearSkillTypeToggleSelectState();
            m_currMode = CharacterSkillUITaskMode_SkillOverViewMode;
            StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// User-facing handler for skill type toggles; it is ignored while ClickSkillTypeToggle is
        /// selecting a toggle itself, so that one selection starts only one pipeline.
        /// </summary>
        public void OnSkillTypeToggleSelected(int skillType) {
            Debug.Log("CharacterSkillUITask::OnSkillTypeToggleSelected");

            if (!IsUIInputEnable)
                return;

            if (!m_skillTypeToggleEnabled)
                return;

            OnSkillTypeToggleSelectedImp(skillType, null);
        }

        /// <summary>
        /// Opens the tree for a skill type by writing the type into the current intent and setting
        /// its target mode to the tree. The modified intent is passed to StartUpdatePipeLine, and
        /// UpdateDataCache_SkillTreeMode reads the type back from it.
        /// </summary>
        public void OnSkillTypeToggleSelectedImp(int skillType, Action<bool> onEnd) {
            UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
            // This param stays on the intent; after a pause resets the mode to the overview, the
            // next pass still finds it and sets m_currUISkillType.
            intent.SetParam("SkillTreeType", skillType);
            intent.TargetMode = CharacterSkillUITaskMode_SkillTree;
            m_currIntent = null;

            // onEnd is passed to the pipeline; ClickSkillTypeToggle relies on it to turn the
            // toggle handler back on.
            StartUpdatePipeLine(intent, false, false, true, onEnd);
        }

        #region Panel ClosePanel/BackPanel
        /// <summary>
        /// Plays the close process, then pauses this task and returns to the task stored as the
        /// previous one in the returnable intent.
        /// </summary>
        private void OnBackButtonClick() {
            if (!IsUIInputEnable)
                return;

            ClosePanel(() => {
                Pause();
                UIIntentReturnable returnIntent = m_currIntent as UIIntentReturnable;
                UIManager.Instance.ReturnUITask(returnIntent.PrevTaskIntent);
            });
        }

        /// <summary>
        /// Plays the close process, then goes back to the basic UI task instead of the previous
        /// task.
        /// </summary>
        protected void OnCloseButtonClick() {
            if (!IsUIInputEnable)
                return;

            ClosePanel(() => {
                CommonUITaskHelper.ReturnToBasicUITask();
            });
        }

        /// <summary>
        /// After a successful currency purchase, the open skill is stored on the intent and the
        /// task pauses; on resume, UpdateDataCache_SkillTreeMode reads it back and UpdateView
        /// reopens the detail panel.
        /// </summary>
        protected void OnBindMoneyAddButtonClick_SkillDetailPanel() {
            CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_BindMoney, CurrentIntent, (ret) => {
                // On a failed or cancelled purchase nothing is stored and the task stays active.
                if (ret) {
                    var intent = m_currIntent as UIIntentCustom;
                    if (intent != null) {
                        intent.SetParam(ParamKey_ShowSkillDetailInfo, m_skillInfo);
                    }

                    Pause();
                }
            });
        }

        /// <summary>
        /// Clearing m_skillInfo first means a later pause and resume does not reopen the panel that
        /// was just closed.
        /// </summary>
        protected void OnCloseButtonClick_SkillDetailPanel() {
            m_skillInfo = null;
            m_skillDetailInfoUITask.HideSkillDetailPanel(false, null);
        }

        /// <summary>
        /// After a skill is learned the screen is refreshed without reloading assets, and the
        /// learnable map is rebuilt even if level, money and properties are unchanged.
        /// </summary>
        protected void OnLearnSkillChanged_SkillDetailPanel() {
            m_currPipeLineCtx.AddUpdateMask(m_notUpdateDynamicResFlagIndex);
            m_currPipeLineCtx.AddUpdateMask(m_updateLearnedSkillFlagIndex);
            StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Builds the window-close process, adding a hide of the detail panel only while that task
        /// is running, and calls onEnd after it has played.
        /// </summary>
        private void ClosePanel(Action onEnd) {
            // The tree panel is hidden directly at once; it is not part of the close process.
            if (m_currMode == CharacterSkillUITaskMode_SkillTree) {
                m_mainCtrl.SkillTreeCtrl.gameObject.SetActive(false);
            }

            var process = m_mainCtrl.CreateMainWindowProcess(false);
            if(m_skillDetailInfoUITask.State == Task.TaskState.Running) {
                process.AddChild(GetSkillDetailPanelShowOrHideProcess(null, false, false));
            }

            PlayUIProcess(process, true, (p, r) => {
                if (onEnd != null)
                    onEnd();
            }, false);
        }
        #endregion

        /// <summary>
        /// Tree node clicks pass through only while UI input is enabled.
        /// </summary>
        private void OnSkillTreeNodeClick(ConfigDataPassiveSkillInfo skillInfo) {
            if (!IsUIInputEnable)
                return;

            OnSkillTreeNodeClickImp(skillInfo, null);
        }

        private void OnSkillTreeNodeClickImp(ConfigDataPassiveSkillInfo skillInfo, Action<bool> onEnd) {
            // The skill is remembered so the bind-money handler can restore the panel after a
            // pause.
            m_skillInfo = skillInfo;
            m_skillDetailInfoUITask.ShowSkillDetailPanel(skillInfo, false, null);
        }

        /// <summary>
        /// Raises the main layer only while it is in the scene stack; it is called from
        /// PostOnLoadAllResCompleted together with the detail task's layer.
        /// </summary>
        protected void BringLayerToTop() {
            if (MainLayer != null && MainLayer.State == SceneLayerBase.LayerState.InStack) {
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            }
        }

        /// <summary>
        /// Fired by the detail task when its resources finish; if this task's own load had already
        /// finished, this call is what completes the overall load.
        /// </summary>
        private void OnSkillDetailPanelResLoadEnd() {
            m_skillDetailInfoResComplete = true;
            if (IsLoadAllResCompleted()) {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// Groups displayable skill types under the four categories. The two ClientOneKeyRecover
        /// types and types with an empty tree list are left out, as are types of any other
        /// category.
        /// </summary>
        private void InitCategory2SkillTypeInfosDict() {
            // The indexer assignments below replace the four lists on each call, and the Clear
            // removes any other keys.
            m_skillCategoryToSkillTypeListInfoDict.Clear();

            var allSkillTypeInfo = Common.ConfigDataHelper.ConfigDataLoader.GetAllConfigDataPassiveSkillTypeInfo();

            var skillTypeInfoAttackList = new List<ConfigDataPassiveSkillTypeInfo>();
            var skillTypeInfoDefenceList = new List<ConfigDataPassiveSkillTypeInfo>();
            var skillTypeInfoDriveList = new List<ConfigDataPassiveSkillTypeInfo>();
            var skillTypeInfoElectronList = new List<ConfigDataPassiveSkillTypeInfo>();

            foreach (var item in allSkillTypeInfo) {
                if (item.Value.ID == (int)ConfigDataPassiveSkillType.ConfigDataPassiveSkillType_ClientOneKeyRecover_FX
                    || item.Value.ID == (int)ConfigDataPassiveSkillType.ConfigDataPassiveSkillType_ClientOneKeyRecover_MD)
                    continue;

                var skillIdList = item.Value.SkillIdListForSkillTree;
                if (skillIdList.Count == 0)
                    continue;

                switch (item.Value.Category) {
                    case PropertyCategory.PropertyCategory_Attack:
                        skillTypeInfoAttackList.Add(item.Value);
                        break;
                    case PropertyCategory.PropertyCategory_Defence:
                        skillTypeInfoDefenceList.Add(item.Value);
                        break;
                    case PropertyCategory.PropertyCategory_Drive:
                        skillTypeInfoDriveList.Add(item.Value);
                        break;
                    case PropertyCategory.PropertyCategory_Electron:
                        skillTypeInfoElectronList.Add(item.Value);
                        break;
                    default:
                        break;
                }
            }

            // All four keys are always written, even with empty lists, so the toggle and
            // learnable-skill code sees every category.
            m_skillCategoryToSkillTypeListInfoDict[(int)PropertyCategory.PropertyCategory_Attack] = skillTypeInfoAttackList;
            m_skillCategoryToSkillTypeListInfoDict[(int)PropertyCategory.PropertyCategory_Defence] = skillTypeInfoDefenceList;
            m_skillCategoryToSkillTypeListInfoDict[(int)PropertyCategory.PropertyCategory_Drive] = skillTypeInfoDriveList;
            m_skillCategoryToSkillTypeListInfoDict[(int)PropertyCategory.PropertyCategory_Electron] = skillTypeInfoElectronList;
        }

        /// <summary>
        /// Returns the localized description for each of the four categories; any other value, None
        /// included, gets an empty string.
        /// </summary>
        private string GetPropertyCategoryDescStr(PropertyCategory category) {
            switch (category) {
                case PropertyCategory.PropertyCategory_Attack:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharactorSkillDescForAttack);
                case PropertyCategory.PropertyCategory_Defence:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharactorSkillDescForDefense);
                case PropertyCategory.PropertyCategory_Electron:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharactorSkillDescForElectronic);
                case PropertyCategory.PropertyCategory_Drive:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharactorSkillDescForDrive);
                default:
                    return string.Empty;
            }
        }
        #endregion
        #region network handlers

        /// <summary>
        /// Same partial refresh as OnLearnSkillChanged_SkillDetailPanel: no asset reload, and a
        /// forced rebuild of the learnable-skill map.
        /// </summary>
        private void RefreshLearningSkillInfo() {
            m_currPipeLineCtx.AddUpdateMask(m_notUpdateDynamicResFlagIndex);
            m_currPipeLineCtx.AddUpdateMask(m_updateLearnedSkillFlagIndex);
            StartUpdatePipeLine(null, false, false, true, null);
        }

        #endregion
        #region UserGuide
        /// <summary>
        /// Steps of the non-forced guide: Start after entry, ChooseCategory while the attack
        /// category toggle is highlighted, ChooseType while the first skill type toggle is
        /// highlighted, and None when no guide runs.
        /// </summary>
        enum GuideState {
            None,
            Start,
            ChooseCategory,
            ChooseType
        }

        /// <summary>
        /// Quest that requested the guide; a non-null value when the intent is read sets the state
        /// to Start.
        /// </summary>
        private LBProcessingQuestBase m_userGuideQuestInfo = null;
        private GuideState m_currGuideState = GuideState.None;

        /// <summary>
        /// Opens this screen in overview mode for a guided quest; the quest is carried as an intent
        /// param and read in UpdateDataCache_NotForceUserGuide.
        /// </summary>
        public static CharacterSkillUITask StartCharacterSkillUITaskForNotForceGuide(
            UIIntent returnToIntent,
            LBProcessingQuestBase questInfo,
            Action<bool> onEnd) {
            var intent = new UIIntentReturnable(returnToIntent, TaskName, CharacterSkillUITaskMode_SkillOverViewMode);
            intent.SetParam(ParamStrinKey_UserGuideQuestInfo, questInfo);

            // The result is null if the manager returns something other than this task type.
            var task = UIManager.Instance.StartUITask(intent, true, false, null, onEnd);
            return task as CharacterSkillUITask;
        }

        /// <summary>
        /// Intent param keys: one carries a skill across a pause to reopen its detail panel, and
        /// one carries the guide quest.
        /// </summary>
        const string ParamKey_ShowSkillDetailInfo = "ShowSkillDetailInfo";
        public const string TaskName = "CharacterSkillUITask";
        const string ParamStrinKey_UserGuideQuestInfo = "UserGuideQuestInfo";
        /// <summary>
        /// On first start or resume, the quest param is read and removed from the intent so it
        /// starts the guide only once. With a quest the guide restarts at Start; without one it is
        /// reset. Nothing changes when the intent is not a UIIntentCustom.
        /// </summary>
        private void UpdateDataCache_NotForceUserGuide() {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume) {
                m_userGuideQuestInfo = null;

                var customIntent = m_currIntent as UIIntentCustom;
                if(customIntent != null) {
                    if(customIntent.TryGetParam(ParamStrinKey_UserGuideQuestInfo, out var questInfoObj)) {
                        m_userGuideQuestInfo = questInfoObj as LBProcessingQuestBase;
                        customIntent.SetParam(ParamStrinKey_UserGuideQuestInfo, null);
                    }

                    if(m_userGuideQuestInfo != null) {
                        m_currGuideState = GuideState.Start;
                    } else {
                        ResetGuideState();
                    }
                }
            }
        }

        /// <summary>
        /// Advances one step: Start to ChooseCategory to ChooseType. From ChooseType it resets the
        /// guide and returns None; any other state returns None.
        /// </summary>
        private GuideState GetNextGuideState() {
            switch (m_currGuideState) {
                case GuideState.Start: return GuideState.ChooseCategory;
                case GuideState.ChooseCategory: return GuideState.ChooseType;
                case GuideState.ChooseType:
                    ResetGuideState();
                    return GuideState.None;
                default: 
                    return GuideState.None;
            }
        }

        /// <summary>
        /// Shows the next guide highlight, or drops the whole guide if a forced user guide is
        /// already running so the two do not overlap.
        /// </summary>
        private void ShowNotForceUserGuide() {
            if(UserGuideUITask.IsInUserGuide()) {
                ResetGuideState();
                return;
            }

            m_currGuideState = GetNextGuideState();

            // Only ChooseCategory and ChooseType show a highlight; the step after ChooseType
            // resets the guide and shows nothing.
            switch (m_currGuideState) {
                case GuideState.ChooseCategory:
                    var attackCategoryTransform = GetCategoryToggleRect(PropertyCategory.PropertyCategory_Attack);
                    RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(MainLayer.LayerCamera, attackCategoryTransform, OnClickReturn4NotForceUserGuide);
                    break;
                case GuideState.ChooseType:
                    // The type step always points at the first skill type toggle of the first
                    // category in the toggle list.
                    var typeTransform = GetSkillTypeToggleRectByIndex(0);
                    RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(MainLayer.LayerCamera, typeTransform, OnClickReturn4NotForceUserGuide);
                    break;
            }
        }

        /// <summary>
        /// A false result from the highlight ends the guide; on true the state stays as it is, for
        /// the next trigger to advance.
        /// </summary>
        private void OnClickReturn4NotForceUserGuide(bool result) {
            if(!result) {
                ResetGuideState();
            }
        }

        /// <summary>
        /// Clears both the state and the quest, so only a new quest param can start the guide
        /// again.
        /// </summary>
        private void ResetGuideState() {
            m_currGuideState = GuideState.None;
            m_userGuideQuestInfo = null;
        }

        public Camera GetLayerCamera() {
            return MainLayer.LayerCamera;
        }

        /// <summary>
        /// Finds a category toggle's rect for guide highlighting; returns null when no toggle list
        /// exists or no toggle has that category.
        /// </summary>
        public RectTransform GetCategoryToggleRect(PropertyCategory findCategory) {
            if (m_mainCtrl.SkillCategoryToggleList != null) {
                foreach (var ctrl in m_mainCtrl.SkillCategoryToggleList) {
                    if(ctrl.SkillCategory == findCategory) {
                        return ctrl.m_toggle.transform as RectTransform;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Opens a category's root if it is closed. When onEnd is given, input is disabled for one
        /// tick before onEnd(true) runs, so the opened layout settles first; onEnd(false) runs when
        /// the category is not found.
        /// </summary>
        public void OpenCategoryNode(PropertyCategory findCategory, Action<bool> onEnd) {
            if (m_mainCtrl.SkillCategoryToggleList != null) {
                foreach (var ctrl in m_mainCtrl.SkillCategoryToggleList) {
                    if(ctrl.SkillCategory == findCategory) {
                        if(!ctrl.IsCategoryRootOpen()) {
                            ctrl.SwitchToggleState(true);
                        }

                        if(onEnd != null) {
                            EnableUIInput(false, false);
                            PostDelayTicksExecuteAction(() => {
                                EnableUIInput(true, true);
                                onEnd(true);
                            }, 1);
                        }

                        return;
                    }
                }
            }

            if(onEnd != null) {
                onEnd(false);
            }
        }

        /// <summary>
        /// Searches every category's skill type toggles for the given type ID and returns the first
        /// match's rect, or null.
        /// </summary>
        public RectTransform GetSkillToggleRect(int skillTypeConfId) {
            if (m_mainCtrl.SkillCategoryToggleList != null && m_mainCtrl.SkillCategoryToggleList.Count > 0) {
                foreach (var ctrl in m_mainCtrl.SkillCategoryToggleList) {
                    foreach (var skillTypeCtrl in ctrl.m_skillTypeToggleList) {
                        if(skillTypeCtrl.m_skillType == skillTypeConfId) {
                            return skillTypeCtrl.SkillTypeToggle.transform as RectTransform;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only the first category's skill type toggles are indexed; out-of-range indices return
        /// null.
        /// </summary>
        public RectTransform GetSkillTypeToggleRectByIndex(int index) {
            if (m_mainCtrl.SkillCategoryToggleList != null && m_mainCtrl.SkillCategoryToggleList.Count > 0) {
                var ctrls = m_mainCtrl.SkillCategoryToggleList[0].m_skillTypeToggleList;
                if(ctrls != null && ctrls.Count > index) {
                    return ctrls[index].SkillTypeToggle.transform as RectTransform;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the icon rect of a tree node by index, or null when the index is out of range;
        /// the node object is expected to carry a CharacterSkillTreeNodeUIController.
        /// </summary>
        public RectTransform GetSkillNodeRectByIndex(int index) {
            if(m_mainCtrl.SkillTreeCtrl != null) {
                var nodes = m_mainCtrl.SkillTreeCtrl.m_skillTreeDesc.m_skillTreeNodeInfoList;
                if(nodes != null && nodes.Length > index) {
                    var ctrl = nodes[index].m_nodeObject.GetComponent<CharacterSkillTreeNodeUIController>();
                    return ctrl.m_skillIconImage.transform as RectTransform;
                }
            }

            return null;
        }

        /// <summary>
        /// Same lookup as GetSkillNodeRectByIndex, but returns the node's controller.
        /// </summary>
        public CharacterSkillTreeNodeUIController GetSkillNodeCtrlByIndex(int index) {
            if (m_mainCtrl.SkillTreeCtrl != null) {
                var nodes = m_mainCtrl.SkillTreeCtrl.m_skillTreeDesc.m_skillTreeNodeInfoList;
                if (nodes != null && nodes.Length > index) {
                    var ctrl = nodes[index].m_nodeObject.GetComponent<CharacterSkillTreeNodeUIController>();
                    return ctrl;
                }
            }

            return null;
        }

        private bool m_skillTypeToggleEnabled;
        /// <summary>
        /// Selects a skill type toggle from code and opens its tree. The handler flag is turned off
        /// before the toggle is set, so the toggle's own callback does nothing and the tree is
        /// opened once, through OnSkillTypeToggleSelectedImp.
        /// </summary>
        public void ClickSkillTypeToggle(int skillType, Action<bool> onEnd) {
            if (m_mainCtrl.SkillCategoryToggleList != null && m_mainCtrl.SkillCategoryToggleList.Count > 0) {
                foreach (var ctrl in m_mainCtrl.SkillCategoryToggleList) {
                    foreach (var skillTypeCtrl in ctrl.m_skillTypeToggleList) {
                        if (skillTypeCtrl.m_skillType == skillType) {
                            // The flag also marks the type as found, which the outer loop checks
                            // to stop searching.
                            m_skillTypeToggleEnabled = false;
                            skillTypeCtrl.SetToggleIsOn();
                            break;
                        }
                    }

                    if (!m_skillTypeToggleEnabled)
                        break;
                }
            }

            // The tree opens even if no toggle matched. The flag is turned back on only when the
            // pipeline reports its end, and onEnd then gets the pipeline's result.
            OnSkillTypeToggleSelectedImp(skillType, (result) => {
                m_skillTypeToggleEnabled = true;
                if(onEnd != null) {
                    onEnd(result);
                }
            });
        }

        /// <summary>
        /// Opens the detail panel for a skill from code; the panel is shown whether or not input is
        /// enabled.
        /// </summary>
        public void ClickSkillTreeNode(ConfigDataPassiveSkillInfo skillInfo, Action<bool> onEnd) {
            OnSkillTreeNodeClickImp(skillInfo, onEnd);
        }
        #endregion
    }
}

/*
 * Runs the guild screen, where the player can browse or search a guild list to join, or fill in a
 * panel to create a guild. It loads one prefab layer with four controllers. The intent's
 * TargetMode string (add, search or create) decides what PrepareForStartOrResume fetches, which
 * dynamic resources are loaded and how UpdateView fills the panel. Toggle and button handlers
 * either change the mode and rerun the update pipeline, or send create and join requests. A
 * success moves to the guild manager task and pauses this one. The guild list and the player's own
 * applications are read live from the player context's guild data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.TaskNs;
using System.Linq;

namespace EllaLio.ProjectX.Runtime.UI
{
    // 军团创建/加入
    public class CreateOrSearchGuildUITask : UITaskBase
    {
        #region Layer&Ctrl Member
        /// <summary>
        /// 创建和查询军团UIPrefab 
        /// </summary>
        readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
             new LayerDesc()
            {
                // Every controller below attaches to the layer by this name, so renaming it means
                // renaming each m_attachLayerName too.
                m_layerName = "CreateOrSearchGuildUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/GuildCreateUIPrefab.prefab",
                m_isUILayer = true
            }
        };

        /// <summary>
        /// The order matters: InitAllUIControllers casts index 0 to the main controller and index 2
        /// to the logo controller. The two region controllers at indexes 1 and 3 share a name and
        /// are not fetched by index here.
        /// </summary>
        readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "CreateOrSearchGuildUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("EllaLio.ProjectX.Runtime.UI.CreateOrSearchGuildUIController"),
                m_ctrlName = "CreateOrSearchGuildUIController"
            },

            new UIControllerDesc()
            {
                m_attachLayerName = "CreateOrSearchGuildUILayer",
                m_attachPath = "./SearchAndEstablishGroup/EstablishGroup/Dropdown",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildRegionController"),
                m_ctrlName = "GuildRegionController"

            },
            new UIControllerDesc()
            {
                m_attachLayerName = "CreateOrSearchGuildUILayer",
                m_attachPath = "./SearchAndEstablishGroup/EstablishGroup/SignGroup",
                m_ctrlTypeDNName = new TypeDNName("EllaLio.ProjectX.Runtime.UI.GuildLogoController"),
                m_ctrlName = "GuildLogoController"
            },
            new UIControllerDesc()
            {
                m_attachLayerName = "CreateOrSearchGuildUILayer",
                m_attachPath = "./SearchAndEstablishGroup/SearchGroup/Dropdown",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildRegionController"),
                m_ctrlName = "GuildRegionController"

            }
        };
        #endregion

        /// <summary>
        /// These strings are stored in the intent's TargetMode and compared by string equality in
        /// IsNeedLoadDynamicRes, CollectAllDynamicResForLoad and the UpdateView switch.
        /// </summary>
        private struct GuildTaskMode
        {
            public const string TaskModeAddGuild = "TaskModeAddGuild";
            public const string TaskModeSearchGuild = "TaskModeSearchGuild";
            public const string TaskModeCreateGuild = "TaskModeCreateGuild";
        }

        /// <summary>
        /// This is the task name that StartCreateOrSearchGuildUITask puts into its intent, so the
        /// UIManager can find this task.
        /// </summary>
        public const string TaskName = "CreateOrSearchGuildUITask";

        #region constructor&property&init
        public CreateOrSearchGuildUITask(string name)
            : base(name)
        {
        }

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
        #endregion

        #region Logic
        /// <summary>
        /// Wraps the caller's intent in a returnable intent, so CloseButtonClickFun can return to
        /// it later. canCreateGuild and the background manager travel as intent params and are read
        /// back in UpdateDataCache. The mode defaults to the add (list) view.
        /// </summary>
        public static void StartCreateOrSearchGuildUITask(UIIntent returnToIntent, bool canCreateGuild = true
            , string mode = GuildTaskMode.TaskModeAddGuild
            , Action<bool> onPipeLineEnd = null, IUIBackgroundManager backgroundManager = null)
        {
            UIIntentReturnable uiIntent = new UIIntentReturnable(returnToIntent, TaskName, mode);
            uiIntent.SetParam(CanCreateGuildParameter, canCreateGuild);
            uiIntent.SetParam(ParamKeyBackgroundManager, backgroundManager);
            UIManager.Instance.StartUITaskWithPrepare(uiIntent, onPipeLineEnd);
        }

        //军团列表查询
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            // A resume in search mode repeats the current search. Otherwise the list is fetched
            // for Chinese with an empty name. onPrepareEnd decides whether the task goes on starting.
            if (m_mainCtrl != null && intent != null && intent.TargetMode == GuildTaskMode.TaskModeSearchGuild)
            {
                // m_mainCtrl is assigned only in InitAllUIControllers. While it is still null, the
                // default query below is used even for search mode.
                GuildSearcher.SendGetGuildListNetTask(m_mainCtrl.SearchGuildName,
                    (GuildAllianceLanguageType)m_mainCtrl.SearchLanguageType,
                    m_mainCtrl.IsGuildNameSearchType, onPrepareEnd);
                return;
            }
            // An empty name with the name-search flag set fetches the unfiltered list for the
            // Chinese language type. This matches what SearchButtonClickFun sends when the search
            // box is empty.
            GuildSearcher.SendGetGuildListNetTask(string.Empty, GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese, true, onPrepareEnd);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // This pairs with the unsubscription in OnStop and OnPause, so a join notification
            // only redirects the player while this screen is active.
            PlayerCtx.EventOnGuildJoinNtf += OnGuildJoinNtf;
            if (base.OnStart(intent, onPipelineEnd))
            {
                // Blur is switched on only when the base start succeeds. OnStop and OnPause switch
                // it off again.
                SceneManager.Instance.Enable3DLayerBlur(true);
                return true;
            }

            return false;
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            PlayerCtx.EventOnGuildJoinNtf += OnGuildJoinNtf;
            SceneManager.Instance.Enable3DLayerBlur(true);
            // The layer may have left the stack while the task was paused. Index 0 is the only
            // layer described above.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }

            // Passing true plays the main controller's show state effect. CloseButtonClickFun
            // passes false for the hide effect.
            UIPlayingEffectInfo stateEffectInfoCtrlActive = m_mainCtrl.GetMainStateEffectInfo(true);
            CommonUIStateEffectProcess uIShowStateEffectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { stateEffectInfoCtrlActive });
            PlayUIProcess(uIShowStateEffectProcess, true, null);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // Unsubscribing first keeps OnGuildJoinNtf from firing into a task that is stopping.
            PlayerCtx.EventOnGuildJoinNtf -= OnGuildJoinNtf;
            base.OnStop();
            SceneManager.Instance.Enable3DLayerBlur(false);
        }

        protected override void OnPause()
        {
            PlayerCtx.EventOnGuildJoinNtf -= OnGuildJoinNtf;
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }
        #endregion

        #region DataCacheRelevant
        //storage create or search guild data param
        public const string ParamKeyBackgroundManager = "BackgroundManager";
        private const string CanCreateGuildParameter = "CanCreateGuildParameter";
        /// <summary>
        /// Defaults to false, so the create mask button stays visible unless the intent carries a
        /// true value.
        /// </summary>
        private bool m_canCreateGuild = false;

        /// <summary>
        /// Returning true makes every pipeline rerun UpdateDataCache, so the intent params are read
        /// again on each start, resume or update.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            base.UpdateDataCache();
            // Only a UIIntentCustom carries these params. For any other intent type, both fields
            // keep their previous values.
            UIIntentCustom intentCustom = m_currIntent as UIIntentCustom;
            if (intentCustom != null)
            {
                m_canCreateGuild = intentCustom.GetStructParam<bool>(CanCreateGuildParameter);
                m_backgroundManager = intentCustom.GetClassParam<IUIBackgroundManager>(ParamKeyBackgroundManager);
            }
        }

        /// <summary>
        /// Decides whether a resource load is needed. It is needed in add mode or search mode with
        /// a non-empty list, in create mode always (for the logo preview), or on the init pipeline
        /// when region config data exists. For example, a non-init update in search mode with an
        /// empty result skips loading entirely.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return (m_currIntent.TargetMode == GuildTaskMode.TaskModeAddGuild
                    && GuildList.Count > 0)
                   || (m_currPipeLineCtx.m_isInitPipeLine
                       && ConfigDataHelper.ConfigDataLoader.GetAllConfigDataPlayerRegionInfo().Any())
                   || m_currIntent.TargetMode == GuildTaskMode.TaskModeCreateGuild
                   || (m_currIntent.TargetMode == GuildTaskMode.TaskModeSearchGuild
                       && GuildList.Count > 0);
        }

        /// <summary>
        /// Builds a path list without duplicates. Each path is added only if it is non-empty and
        /// not already present, so guilds that share a logo part load it once.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            if (m_currIntent.TargetMode == GuildTaskMode.TaskModeCreateGuild)
            {
                // In create mode only the logo being edited is needed: its background and painting
                // parts, looked up by id from m_logoInfo.
                string bgResPath = GuildUIHelper.GetLogoResPathById(m_logoInfo.BgId,
                    LogoHelper.LogoPositionType.BG, LogoHelper.LogoUsageType.Guild);
                if (!string.IsNullOrEmpty(bgResPath) && !resPathList.Contains(bgResPath))
                {
                    resPathList.Add(bgResPath);
                }
                string paintingResPath = GuildUIHelper.GetLogoResPathById(
                    m_logoInfo.PaintingId, LogoHelper.LogoPositionType.Painting, LogoHelper.LogoUsageType.Guild);
                if (!string.IsNullOrEmpty(paintingResPath) && !resPathList.Contains(paintingResPath))
                {
                    resPathList.Add(paintingResPath);
                }
            }

            // Add mode iterates even when the list is empty, which simply adds nothing. Search
            // mode additionally checks the count.
            if (m_currIntent.TargetMode == GuildTaskMode.TaskModeAddGuild
                || (m_currIntent.TargetMode == GuildTaskMode.TaskModeSearchGuild && GuildList.Count > 0))
            {
                foreach (ProGuildSimplestInfo item in GuildList)
                {
                    // Guilds without logo info contribute no resources. UpdateItemList receives
                    // the same cache dictionary for them.
                    if (item.LogoInfo != null)
                    {
                        string bgResPath = GuildUIHelper.GetLogoResPathById(item.LogoInfo.GetBgId(),
                            LogoHelper.LogoPositionType.BG, LogoHelper.LogoUsageType.Guild);
                        if (!string.IsNullOrEmpty(bgResPath) && !resPathList.Contains(bgResPath))
                        {
                            resPathList.Add(bgResPath);
                        }
                        string paintingResPath = GuildUIHelper.GetLogoResPathById(item.LogoInfo.GetPaintingId(),
                            LogoHelper.LogoPositionType.Painting, LogoHelper.LogoUsageType.Guild);
                        if (!string.IsNullOrEmpty(paintingResPath) && !resPathList.Contains(paintingResPath))
                        {
                            resPathList.Add(paintingResPath);
                        }
                    }
                }
            }

            // The region resource lookup gets the list on every call, whatever the mode, before it
            // is returned.
            GuildUIHelper.GetAllRegionResources(resPathList);
            return resPathList;
        }
        #endregion

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray == null)
            {
                return;
            }

            // A wrong type at index 0 or index 2 of the controller array throws here. A null array
            // returns quietly, leaving both fields unset.
            m_mainCtrl = m_uiCtrlArray[0] as CreateOrSearchGuildUIController;
            if (m_mainCtrl == null)
            {
                throw new Exception("CreateOrSearchGuildUITask m_mainCtrl == null");
            }

            m_iconController = m_uiCtrlArray[2] as GuildLogoController;
            if (m_iconController == null)
            {
                throw new Exception("CreateOrSearchGuildUITask m_IconController == null");
            }

            // The mask is shown when creating is not allowed, and its click shows the
            // space-station tip. It is set only here, so a later change of m_canCreateGuild does
            // not update it until the controllers are initialised again.
            m_mainCtrl.m_createGuildMaskButton.gameObject.SetActive(!m_canCreateGuild);

            // This uses the single-argument overload, which keeps the current intent so the guild
            // manager can return here.
            m_mainCtrl.m_eventOnGotoGuildButtonClick = GotoGuildMainPanel;
            // A click on a list item sends a join request for that guild. The controller's
            // callback receives whether the server result was zero.
            m_mainCtrl.m_eventOnItemClick = SendGuildJoinReqNetworkTask;

            // Listeners are bound by field-name strings, so these names must match the field names
            // in CreateOrSearchGuildUIController.
            m_mainCtrl.SetToggleValueChangedListener("m_searchToggle", SearchToggleClickFun);
            m_mainCtrl.SetToggleValueChangedListener("m_establishToggle", EstablishToggleClickFun);
            m_mainCtrl.SetButtonClickListener("m_createGuildMaskButton", CreateGuildMaskButtonClickFun);
            m_mainCtrl.SetButtonClickListener("m_closeButton", CloseButtonClickFun);
            m_mainCtrl.SetButtonClickListener("m_createGuildButton", CreateGuildButtonClickFun);
            m_mainCtrl.SetToggleValueChangedListener("m_freedomToggle",FreedomToggleClickFun);
            m_mainCtrl.SetToggleValueChangedListener("m_auditToggle",AuditToggleClickFun);
            m_mainCtrl.SetButtonClickListener("m_searchButton", SearchButtonClickFun);
            m_mainCtrl.SetButtonClickListener("m_compileButton", CompileButtonClickFun);
            m_mainCtrl.SetButtonClickListener("m_onDisableStateButton", OnDisableStateButtonClick);
            m_mainCtrl.SetButtonClickListener("m_tempButton", TempTip);
        }

        protected override void UpdateView()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                // Only on the init pipeline are both language dropdown controllers filled with the
                // freshly loaded resources and reset to their first entry. Later update pipelines
                // keep whatever the player selected.
                m_mainCtrl.m_guildLanguageTypeController.UpdateResDict(m_dynamicResCacheDict);
                m_mainCtrl.m_guildCountryDropdown.value = 0;
                m_mainCtrl.m_guildCountryDropdown.RefreshShownValue();

                m_mainCtrl.m_searchGuildLanguageTypeController.UpdateResDict(m_dynamicResCacheDict);
                m_mainCtrl.m_guildCountrySearchDropdown.value = 0;
                m_mainCtrl.m_guildCountrySearchDropdown.RefreshShownValue();
            }

            // Add and search modes render the same way. They differ only in which query filled
            // GuildList before the pipeline ran.
            switch (m_currIntent.TargetMode)
            {
                case GuildTaskMode.TaskModeAddGuild:
                    m_mainCtrl.SetTogglePanelStateCtrl(true);
                    m_mainCtrl.UpdateItemList(GuildList, SelfApplyList, m_dynamicResCacheDict);
                    break;
                case GuildTaskMode.TaskModeSearchGuild:
                    m_mainCtrl.SetTogglePanelStateCtrl(true);
                    m_mainCtrl.UpdateItemList(GuildList, SelfApplyList, m_dynamicResCacheDict);
                    break;
                case GuildTaskMode.TaskModeCreateGuild:
                    //设置自定义图标
                    m_iconController.SetPreview(m_logoInfo, m_dynamicResCacheDict);
                    m_mainCtrl.SetTogglePanelStateCtrl(false);
                    // The join policy is taken from the freedom toggle each time the create panel
                    // is shown. After that, the toggle handlers keep it in sync.
                    m_joinPllicy = m_mainCtrl.m_freedomToggle.isOn ? GuildJoinPolicy.AutoJoin : GuildJoinPolicy.NeedConfirm;
                    // The character's level and trade money are passed to the create panel, which
                    // uses them for its displayed requirements.
                    m_mainCtrl.SetCreatePanelInfo(PlayerCtx.GetLBCharacter().GetLevel(), 
                        PlayerCtx.GetLBCharacter().GetCurrencyByType(CurrencyType.CurrencyType_TradeMoney));

                    break;
            }
        }

        #region ButtonRegion

        /// <summary>
        /// Toggle events fire on both on and off changes. The handler acts only when the search
        /// toggle turns off, and then switches to create mode with no network request.
        /// </summary>
        private void SearchToggleClickFun(UIControllerBase ctrl, bool bo)
        {
            if (m_mainCtrl.m_searchToggle.isOn)
            {
                return;
            }

            m_currIntent.TargetMode = GuildTaskMode.TaskModeCreateGuild;
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Acts only when the establish toggle turns off. It refetches the list with the current
        /// search fields and then shows add mode.
        /// </summary>
        private void EstablishToggleClickFun(UIControllerBase ctrl, bool bo)
        {
            Debug.Log("EstablishToggleClickFun");
            if (m_mainCtrl.m_establishToggle.isOn)
            {
                return;
            }
            SendSearchGuildNetTask(GuildTaskMode.TaskModeAddGuild);
        }

        private void CreateGuildMaskButtonClickFun(UIControllerBase uCtrl)
        {
            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                StringTableId.StringTableId_MustBeInTheSpaceStationToCreateGuild));
        }

        private void TempTip(UIControllerBase ctrl)
        {
            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                StringTableId.StringTableId_TechUpgrade_FuncNotOpen));
        }

        private void CloseButtonClickFun(UIControllerBase uCtrl)
        {
            // Clicks are ignored while UI input is disabled, so the hide sequence cannot start
            // twice.
            if (!IsUIInputEnable)
            {
                return;
            }

            GuildLogoEditorUITask.InitData();
            UIPlayingEffectInfo stateEffectInfoCtrlActive = m_mainCtrl.GetMainStateEffectInfo(false);
            CommonUIStateEffectProcess uIShowStateEffectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { stateEffectInfoCtrlActive });
            // Only after the hide effect finishes does the task pause and return to the previous
            // task. With a non-returnable intent it just pauses.
            PlayUIProcess(uIShowStateEffectProcess, true, (proc, bo) =>
            {
                Pause();
                UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
                if (intent != null)
                {
                    UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                }
            },false);
        }

        private void CreateGuildButtonClickFun(UIControllerBase ctrl)
        {
            // Nothing is sent unless the controller's own validation of name, code and language
            // passes.
            if (m_mainCtrl.CheckCreateGuildParameter())
            {
                // The join policy is sent as its int value, and the logo is sent packed by
                // GetProGuildLogoInfo.
                GuildCreateReqNetworkTask netTask = new GuildCreateReqNetworkTask(m_mainCtrl.GuildName
                , m_mainCtrl.GuildCodeNumber, m_mainCtrl.LanguageType, (int)m_joinPllicy
                , GetProGuildLogoInfo());
                netTask.EventOnStop += task =>
                {
                    GuildCreateReqNetworkTask createTask = task as GuildCreateReqNetworkTask;
                    // Network errors end the callback silently, without showing any notice.
                    if (createTask == null || createTask.IsNetworkError)
                    {
                        return;
                    }
                    Debug.Log("创建军团结果 = " + createTask.Result);
                    // A result of 0 means success. The new guild is then read from the player
                    // context, and if it is not there yet, the task stays paused without
                    // navigating.
                    if (createTask.Result == 0)
                    {
                        Pause();
                        GuildClient selfGuild = PlayerCtx.GetLBGuild().GetSelfGuild();
                        if (selfGuild != null)
                        {
                            // A null intent and false differ from the list-click path, which
                            // passes the current intent and true.
                            GotoGuildMainPanel(selfGuild.GuildId, null, false);
                        }
                    }
                    else
                    {
                        m_mainCtrl.ShowCreateErrorNotice(createTask.Result);
                        // For every non-zero result the controller's error notice is shown first.
                        // This one code also offers a message box leading to the add-currency
                        // flow.
                        if (createTask.Result == -1821)
                        {
                            //货币不足弹出提示 
                            //提示货币不足
                            string textContent = StringFormatUtil.GetStringInStringTableWithId(
                                StringTableId.StringTableId_GotoBlackMarket_LackOfTradeMoney);

                            // This task pauses only when the add-currency flow reports true.
                            MsgBoxUITask.ShowMsgBox(textContent, () => { CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_TradeMoney, CurrentIntent, (ret) =>
                            {

                               if (ret)
                               {
                                   Pause();
                               }

                            }); }, null);
                        }
                    }
                };
                netTask.Start();

            }
        }

        /// <summary>
        /// The bool is ignored, so every value-change event of either toggle overwrites the policy.
        /// </summary>
        private void FreedomToggleClickFun(UIControllerBase ctrl, bool bo)
        {
            m_joinPllicy = GuildJoinPolicy.AutoJoin;
        }

        private void AuditToggleClickFun(UIControllerBase ctrl, bool bo)
        {
            m_joinPllicy = GuildJoinPolicy.NeedConfirm;
        }

        private void SearchButtonClickFun(UIControllerBase ctrl)
        {
            // An empty search box resets to the unfiltered list for the selected language, and
            // switches to add mode only if the fetch succeeds. A non-empty box goes through
            // SendSearchGuildNetTask and search mode.
            if (string.IsNullOrEmpty(m_mainCtrl.SearchGuildName))
            {
                GuildSearcher.SendGetGuildListNetTask(string.Empty, (GuildAllianceLanguageType)m_mainCtrl.SearchLanguageType, true,                    isSuccess =>
                   {
                       if (isSuccess)
                       {
                           m_currIntent.TargetMode = GuildTaskMode.TaskModeAddGuild;
                           StartUpdatePipeLine();
                       }
                   });
                return;
            }

            SendSearchGuildNetTask();
        }

        private void CompileButtonClickFun(UIControllerBase ctrl)
        {
            // The task pauses before opening the logo editor, which gets the current intent and
            // the same m_logoInfo instance.
            Pause();
            GuildLogoEditorUITask.StartTask(m_currIntent, m_logoInfo);
        }

        private void OnDisableStateButtonClick(UIControllerBase ctrl)
        {
            //提示货币不足
            string textContent = StringFormatUtil.GetStringInStringTableWithId(
                StringTableId.StringTableId_GotoBlackMarket_LackOfTradeMoney);

            // This is the same currency prompt as the -1821 branch in CreateGuildButtonClickFun,
            // reached from the panel's disabled-state button.
            MsgBoxUITask.ShowMsgBox(textContent, () => { CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_TradeMoney, CurrentIntent, (ret) =>
               {

                   if (ret)
                   {
                       Pause();
                   }

               }); }, null);
        }
        #endregion

        #region Net Event
        /// <summary>
        /// The callback ignores the success flag, so the mode changes and the pipeline reruns even
        /// when the fetch fails.
        /// </summary>
        private void SendSearchGuildNetTask(string targetMode = GuildTaskMode.TaskModeSearchGuild)
        {
            GuildSearcher.SendGetGuildListNetTask(m_mainCtrl.SearchGuildName,
                (GuildAllianceLanguageType)m_mainCtrl.SearchLanguageType,
                m_mainCtrl.IsGuildNameSearchType, 
                bo =>
                {
                    m_currIntent.TargetMode = targetMode;
                    StartUpdatePipeLine();
                });
        }

        /// <summary>
        /// The signature matches m_eventOnGotoGuildButtonClick. It passes the current intent and
        /// true, for viewing another guild from the list.
        /// </summary>
        private void GotoGuildMainPanel(uint guildId)
        {
            GotoGuildMainPanel(guildId, m_currIntent, true);
        }

        private void GotoGuildMainPanel(uint guildId, UIIntent intent, bool showGuildInfoToOtherState)
        {
            Debug.Log($"GotoGuildMainPanel guildID={guildId}");
            // The guild manager opens in "ModeInfo". This task pauses only if that task's prepare
            // reports success, so a failed prepare leaves this screen active.
            GuildManagerUITask.StartGuildManagerUITaskWithPrepare(guildId, intent, "ModeInfo", res =>
            {
                if (res)
                {
                    Pause();
                }
            }, null, showGuildInfoToOtherState, m_backgroundManager);
        }
        /// <summary>
        /// The caller learns whether Result.Result was 0. On a network error or a wrong task type,
        /// the callback is never invoked.
        /// </summary>
        private void SendGuildJoinReqNetworkTask(uint guildId, Action<bool> callBackEvent)
        {
            GuildJoinReqNetworkTask netTask = new GuildJoinReqNetworkTask(guildId);
            netTask.EventOnStop += task =>
            {
                GuildJoinReqNetworkTask joinTask = task as GuildJoinReqNetworkTask;
                if (joinTask == null || joinTask.IsNetworkError)
                {
                    return;
                }
                if (callBackEvent != null)
                {
                    callBackEvent.Invoke(joinTask.Result.Result == 0);
                }
            };
            netTask.Start();
        }
        #endregion

        #region event
        private void OnGuildJoinNtf(GuildJoinNtf ntf)
        {
            // Pausing happens before the null checks, so even an empty notification pauses this
            // task without navigating anywhere.
            Pause();
            if (ntf != null && ntf.BasicInfo != null)
            {
                GotoGuildMainPanel(ntf.BasicInfo.GuildId, null, false);
            }
        }
        #endregion

        #region 数据

        /// <summary>
        /// Packs two ids into each int, with the background id in the high 16 bits and the painting
        /// id in the low 16. Shift binds tighter than OR, so the default ids 1 and 1 give
        /// (1&lt;&lt;16)|1 = 65537.
        /// </summary>
        private ProGuildLogoInfo GetProGuildLogoInfo()
        {
            return new ProGuildLogoInfo()
            {
                LayerId = m_logoInfo.BgId << 16 | m_logoInfo.PaintingId,
                LayerColor = m_logoInfo.BgColorId << 16 | m_logoInfo.PaintingColorId
            };
        }

        /// <summary>
        /// Evaluates to null if the game's player context is another type, and every member below
        /// reads through it.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        /// <summary>
        /// Read on each access, so it reflects whatever the last guild list request stored in the
        /// player's guild data.
        /// </summary>
        private List<ProGuildSimplestInfo> GuildList
        {
            get { return PlayerCtx.GetLBGuild().GuildList;}
        }

        private List<uint> SelfApplyList
        {
            get { return PlayerCtx.GetLBGuild().SelfApplyList;}
        }
        #endregion

        #region 逻辑data
        /// <summary>
        /// Set when the create panel is shown and by the freedom and audit toggles, then sent with
        /// the create request.
        /// </summary>
        private GuildJoinPolicy m_joinPllicy;
        private CreateOrSearchGuildUIController m_mainCtrl;
        private GuildLogoController m_iconController;
        /// <summary>
        /// The reference is readonly but its fields are not. It starts with every id at 1 and is
        /// handed to the logo editor and to the preview.
        /// </summary>
        private readonly LogoHelper.LogoInfo m_logoInfo = new LogoHelper.LogoInfo()
        {
            Type = LogoHelper.LogoUsageType.Guild,
            BgId = 1,
            PaintingId = 1,
            BgColorId = 1,
            PaintingColorId = 1
        };
        /// <summary>
        /// Read from the intent in UpdateDataCache and passed on to the guild manager task in
        /// GotoGuildMainPanel.
        /// </summary>
        private IUIBackgroundManager m_backgroundManager;
        #endregion
    }
}

/*
 * Runs the alliance screen, where a guild either joins an alliance through a pending invite or
 * creates a new one, as a UI task built from one prefab layer and three controllers. StartTask
 * packs the requested mode into a returnable intent. Before start or resume, the task waits for a
 * guild currency request, then loads region and logo resources and binds the buttons and events.
 * UpdateView picks the mode from the intent, player permission and station state, then fills the
 * invite list and logo preview. The intent holds the mode and region between pipelines, and
 * m_logoInfo holds the logo shared with the logo editor and the create request.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AllianceCreateUITask : UITaskBase
    {
        /// <summary>
        /// The single layer; its name must equal every controller's m_attachLayerName below, or the
        /// controllers have no layer to attach to.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = {
            new LayerDesc
            {
                m_layerName = "AllianceCreateUILayer",
                m_layerResPath =
                    "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Alliance/AllianceCreateUIPrefab.prefab",
                m_isUILayer = true
            }
        };

        /// <summary>
        /// Order matters: InitAllUIControllers reads index 0 as the main controller and index 2 as
        /// the logo controller, and throws if either cast fails, so reordering entries breaks
        /// start-up.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = {
            new UIControllerDesc
            {
                m_attachLayerName = "AllianceCreateUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("EllaLio.ProjectX.Runtime.UI.AllianceCreateUIController"),
                m_ctrlName = "AllianceCreateUIController"
            },
            new UIControllerDesc
            {
                m_attachLayerName = "AllianceCreateUILayer",
                m_attachPath = "./SearchAndEstablishGroup/EstablishGroup/Dropdown",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildRegionController"),
                m_ctrlName = "GuildRegionController"
            },
            new UIControllerDesc
            {
                m_attachLayerName = "AllianceCreateUILayer",
                m_attachPath = "./SearchAndEstablishGroup/EstablishGroup/SignGroup",
                m_ctrlTypeDNName = new TypeDNName("EllaLio.ProjectX.Runtime.UI.GuildLogoController"),
                m_ctrlName = "GuildLogoController"
            }
        };

        public AllianceCreateUITask(string name) : base(name)
        {
        }

        /// <summary>
        /// Yields null when the game's context is not a ProjectXPlayerContext, because of the
        /// as-cast.
        /// </summary>
        private ProjectXPlayerContext PlayerContext
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// The mode defaults to Join and is stored as an int under ModeKey. onPipeLineEnd is
        /// optional and, when given, receives the start pipeline's success flag.
        /// </summary>
        public static void StartTask(UIIntent prevIntent, Action<bool> onPipeLineEnd = null,
            AllianceCreateUIController.Mode mode = AllianceCreateUIController.Mode.Join)
        {
            // The returnable intent remembers prevIntent, which Close and CloseAndOpenAllianceInfo
            // later use to go back to the previous screen.
            var intent =
                new UIIntentReturnable(prevIntent, TaskName,
                    null);
            intent.SetParam(ModeKey, (int)mode);
            UIManager.Instance.StartUITaskWithPrepare(intent, null, true,
                res =>
                {
                    if (onPipeLineEnd != null)
                    {
                        onPipeLineEnd(res);
                    }
                }, null);

            return;
        }

        /// <summary>
        /// Start and resume both wait on a fresh currency request. Preparation succeeds only when
        /// the stopped task really is a GuildCurrencyInfoReqNetTask, had no network error and
        /// returned result 0; the currency it loads is what OnCreateGuildButtonClick compares
        /// against the creation cost.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            var task = new GuildCurrencyInfoReqNetTask(true);
            task.EventOnStop += t =>
            {
                var socialGuildCurrencyInfoReq = t as GuildCurrencyInfoReqNetTask;

                onPrepareEnd(socialGuildCurrencyInfoReq != null && !socialGuildCurrencyInfoReq.IsNetworkError &&
                             socialGuildCurrencyInfoReq.m_result == 0);
            };
            task.Start();
        }

        /// <summary>
        /// The 3D layer blur is turned on only once the base start has succeeded, so a failed start
        /// leaves the scene unblurred.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (base.OnStart(intent, onPipelineEnd))
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resume restores what OnPause undid: it turns the blur back on, pushes the main layer
        /// again if it has left the stack, and replays the show effect, which UpdateView skips on
        /// resume.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }
            var showMainEffectInfo = m_mainCtrl.GetMainStateEffectInfo(true);
            var showMainEffectUIProcess =
                UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    new[] { showMainEffectInfo });
            PlayUIProcess(showMainEffectUIProcess, true);

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Unbinding only happens when the controllers were created, since UnregisterEvents
        /// dereferences m_mainCtrl; the blur is cleared after the base stop.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                UnregisterEvents();
            }

            base.OnStop();
            SceneManager.Instance.Enable3DLayerBlur(false);
        }

        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        /// <summary>
        /// Resources load only on the initial and resume pipelines; a pipeline started by
        /// OnModeChanged reuses the cached resources.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume;
        }

        /// <summary>
        /// Gathers every region resource plus the background and painting paths of each invite's
        /// logo and of m_logoInfo; ids that map to an empty path are skipped.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resPathList = new List<string>();

            GuildUIHelper.GetAllRegionResources(resPathList);

            // When there are no invites yet, the list is null and only the region and own-logo
            // resources are gathered.
            var inviteList = PlayerContext.GetLBGuild().GetGuildAllianceInviteList();
            if (inviteList != null)
            {
                foreach (var guildAllianceInviteInfo in inviteList)
                {
                    var bgResPath = GuildUIHelper.GetLogoResPathById(guildAllianceInviteInfo.m_allianceLogo.GetBgId(),
                        LogoHelper.LogoPositionType.BG, LogoHelper.LogoUsageType.Alliance);

                    if (!string.IsNullOrEmpty(bgResPath))
                    {
                        resPathList.Add(bgResPath);
                    }

                    var paintingResPath =
                        GuildUIHelper.GetLogoResPathById(guildAllianceInviteInfo.m_allianceLogo.GetPaintingId(),
                            LogoHelper.LogoPositionType.Painting, LogoHelper.LogoUsageType.Alliance);
                    if (!string.IsNullOrEmpty(paintingResPath))
                    {
                        resPathList.Add(paintingResPath);
                    }
                }
            }

            if (m_logoInfo != null)
            {
                var bgResPath = GuildUIHelper.GetLogoResPathById(m_logoInfo.BgId,
                    LogoHelper.LogoPositionType.BG, LogoHelper.LogoUsageType.Alliance);

                if (!string.IsNullOrEmpty(bgResPath))
                {
                    resPathList.Add(bgResPath);
                }

                var paintingResPath =
                    GuildUIHelper.GetLogoResPathById(m_logoInfo.PaintingId,
                        LogoHelper.LogoPositionType.Painting, LogoHelper.LogoUsageType.Alliance);
                if (!string.IsNullOrEmpty(paintingResPath))
                {
                    resPathList.Add(paintingResPath);
                }
            }

            return resPathList;
        }

        /// <summary>
        /// Resolves the main and logo controllers from the descriptor order, wires four buttons and
        /// the region dropdown, then subscribes to the controller's fill and mode events.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Nothing is wired when the base created no controllers.
            if (m_uiCtrlArray == null) return;

            m_mainCtrl = m_uiCtrlArray[0] as AllianceCreateUIController;
            if (m_mainCtrl == null)
                throw new Exception("AllianceCreateTask m_mainCtrl == null");

            m_iconController = m_uiCtrlArray[2] as GuildLogoController;
            if (m_iconController == null)
            {
                throw new Exception("AllianceCreateTask m_IconController == null");
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
                m_mainCtrl.SetButtonClickListener("m_compileButton", OnLogoEditButtonClick);
                m_mainCtrl.SetButtonClickListener("m_createGuildButton", OnCreateGuildButtonClick);
                m_mainCtrl.SetButtonClickListener("m_createAllianceMaskButton",
                    OnCreateAllianceMaskButtonClick);
                m_mainCtrl.m_guildLanguageTypeController.m_dropDown.onValueChanged.AddListener(OnRegionChanged);

                // Clearing first keeps handlers from being added twice when controllers are
                // initialised again.
                m_mainCtrl.ClearEvents();
                m_mainCtrl.EventOnFillData += OnItemFill;
                m_mainCtrl.EventOnModeChanged += OnModeChanged;
            }
        }

        /// <summary>
        /// Undoes exactly the bindings made in InitAllUIControllers; passing null removes each
        /// button listener.
        /// </summary>
        protected void UnregisterEvents()
        {
            m_mainCtrl.SetButtonClickListener("m_closeButton", null);
            m_mainCtrl.SetButtonClickListener("m_compileButton", null);
            m_mainCtrl.SetButtonClickListener("m_createGuildButton", null);
            m_mainCtrl.SetButtonClickListener("m_createAllianceMaskButton", null);
            m_mainCtrl.m_guildLanguageTypeController.m_dropDown.onValueChanged.RemoveListener(OnRegionChanged);

            m_mainCtrl.ClearEvents();
        }

        /// <summary>
        /// The first block runs only on init or resume pipelines; the mask button, logo preview and
        /// invite list below are refreshed on every update.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                m_mainCtrl.m_guildLanguageTypeController.UpdateResDict(m_dynamicResCacheDict);

                var intent = m_currIntent as UIIntentCustom;
                if (intent != null)
                {
                    // A requested Preset is kept only when the player can create alliances and is
                    // in a space station; otherwise the screen falls back to Join. For example,
                    // Mode=Preset while outside a station gives Join.
                    var mode = (AllianceCreateUIController.Mode)intent.GetStructParam<int>(ModeKey);
                    if (mode == AllianceCreateUIController.Mode.Preset)
                    {
                        m_mainCtrl.SetMode(
                            AllianceHelper.HasAllianceCreationPermission() &&
                            PlayerContext.GetLBStationContext().IsInSpaceStation()
                                ? AllianceCreateUIController.Mode.Preset
                                : AllianceCreateUIController.Mode.Join);
                    }
                    else
                    {
                        m_mainCtrl.SetMode(AllianceCreateUIController.Mode.Join);
                    }
                }

                if (intent != null)
                {
                    // Restores the region last chosen in the dropdown, which OnRegionChanged saved
                    // into the intent.
                    m_mainCtrl.SetDefaultRegion(intent.GetStructParam<int>(RegionIndexKey));
                }

                m_mainCtrl.SetCost();

                var showMainEffectInfo = m_mainCtrl.GetMainStateEffectInfo(true);
                var showMainEffectUIProcess =
                    UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                        new[] { showMainEffectInfo });
                // On resume, OnResume has already played the show effect, so it is not played a
                // second time here.
                if (!m_currPipeLineCtx.m_isTaskResume)
                {
                    PlayUIProcess(showMainEffectUIProcess, true);
                }
            }

            // The mask button is shown when either station presence or creation permission is
            // missing; its click handler only explains which requirement fails.
            m_mainCtrl.m_createAllianceMaskButton.gameObject.SetActive(
                !PlayerContext.GetLBStationContext().IsInSpaceStation() ||
                !AllianceHelper.HasAllianceCreationPermission());

            m_iconController.SetPreview(m_logoInfo, m_dynamicResCacheDict);

            m_mainCtrl.UpdateAllianceList(PlayerContext.GetLBGuild().GetGuildAllianceInviteList());
        }

        /// <summary>
        /// Saves the new mode into the intent and reruns the update pipeline only when the mode
        /// actually differs, so repeated events with the same mode cost nothing.
        /// </summary>
        private void OnModeChanged(int mode)
        {
            var intent = m_currIntent as UIIntentCustom;
            if (intent != null)
            {
                var oldMode = intent.GetStructParam<int>(ModeKey);
                if (oldMode != mode)
                {
                    intent.SetParam(ModeKey, mode);
                    StartUpdatePipeLine(null);
                }
            }
        }

        /// <summary>
        /// Each invite row gets the shared resource cache for its logo plus the detail, accept and
        /// decline callbacks.
        /// </summary>
        private void OnItemFill(AllianceSimpleItemController ctrl, GuildAllianceInviteInfo info)
        {
            ctrl.SetData(info, m_dynamicResCacheDict, OpenAllianceDetail, OnAcceptInvitation, OnDeclineInvitation);
        }

        /// <summary>
        /// Pauses this task before opening the alliance detail and hands over the current intent,
        /// so the detail screen can return here.
        /// </summary>
        private void OpenAllianceDetail(uint allianceId)
        {
            Pause();
            AllianceInfoUITask.StartTask(allianceId, m_currIntent);
        }

        /// <summary>
        /// Accepting requires being in a station; otherwise a tip and an enter-station prompt are
        /// shown. Only the first invite whose alliance id matches and whose expiry is still later
        /// than server time is sent; an expired or missing invite does nothing.
        /// </summary>
        private void OnAcceptInvitation(uint allianceId)
        {
            if (!((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBStationContext()
                .IsInSpaceStation())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(
                    StringTableId.StringTableId_OnlyInStationCanOperate);
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation();

                return;
            }

            var inviteList = PlayerContext.GetLBGuild().GetGuildAllianceInviteList();
            foreach (var guildAllianceInviteInfo in inviteList)
            {
                if (guildAllianceInviteInfo.m_allianceId == allianceId &&
                    guildAllianceInviteInfo.m_expireTime > PlayerContext.GetCurrServerTime())
                {
                    // On success this screen closes and the joined alliance's info screen opens.
                    AllianceInviteAcceptReqNetworkTask.StartTask(allianceId, guildAllianceInviteInfo.m_instanceId,
                        res =>
                        {
                            if (res)
                            {
                                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId
                                    .StringTableId_AllianceJoined);
                                CloseAndOpenAllianceInfo();
                            }
                        });
                    return;
                }
            }
        }

        /// <summary>
        /// Uses the same station and expiry checks as accepting, but on success only refreshes the
        /// invite list and keeps the screen open.
        /// </summary>
        private void OnDeclineInvitation(uint allianceId)
        {
            if (!((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBStationContext()
                .IsInSpaceStation())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(
                    StringTableId.StringTableId_OnlyInStationCanOperate);
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation();

                return;
            }

            var inviteList = PlayerContext.GetLBGuild().GetGuildAllianceInviteList();
            foreach (var guildAllianceInviteInfo in inviteList)
            {
                if (guildAllianceInviteInfo.m_allianceId == allianceId &&
                    guildAllianceInviteInfo.m_expireTime > PlayerContext.GetCurrServerTime())
                {
                    AllianceInviteRemoveReqNetworkTask.StartTask(allianceId, guildAllianceInviteInfo.m_instanceId,
                        res =>
                        {
                            if (res)
                            {
                                m_mainCtrl.UpdateAllianceList(PlayerContext.GetLBGuild()
                                    .GetGuildAllianceInviteList());
                            }
                        });
                    return;
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order (no guild or already allied, then join/leave right, then
        /// station), and only the first failing reason is shown; when all pass, the click does
        /// nothing.
        /// </summary>
        private void OnCreateAllianceMaskButtonClick(UIControllerBase ctrl)
        {
            if (AllianceHelper.NoGuildOrIsInAnyAlliance())
            {
                TipWindowUITask.ShowTipWindow(
                    StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AlreadyHasAlliance));

                return;
            }

            if (!AllianceHelper.CanOperateJoinLeaveAlliance())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(
                    StringTableId.StringTableId_OnlyGuildLeaderCanCreateAlliance);

                return;
            }

            if (!PlayerContext.GetLBStationContext().IsInSpaceStation())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(
                    StringTableId.StringTableId_OnlyInStationCanCreateAlliance);
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation();

                return;
            }
        }

        /// <summary>
        /// Ignores the click while UI input is disabled, such as during a running effect.
        /// </summary>
        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            Close();
        }

        /// <summary>
        /// The chosen region is kept in the intent so that UpdateView can restore it after a pause
        /// and resume.
        /// </summary>
        private void OnRegionChanged(int index)
        {
            var intent = m_currIntent as UIIntentCustom;
            if (intent != null)
            {
                var oldRegionIndex = intent.GetStructParam<int>(RegionIndexKey);
                if (oldRegionIndex != index)
                {
                    intent.SetParam(RegionIndexKey, index);
                }
            }
        }

        /// <summary>
        /// The same m_logoInfo object goes to the logo editor, and on resume this task reads it
        /// again for resources and the preview.
        /// </summary>
        private void OnLogoEditButtonClick(UIControllerBase ctrl)
        {
            Pause();
            GuildLogoEditorUITask.StartTask(m_currIntent, m_logoInfo);
        }

        /// <summary>
        /// Creation is checked in order: guild trade money against the configured cost, then name
        /// validity, then permission; only when all three pass is the request sent.
        /// </summary>
        private void OnCreateGuildButtonClick(UIControllerBase ctrl)
        {
            var tradeMoney = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild().GetGuildCurrency().m_tradeMoney;
            var creationCost = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_AllianceCreateGuildTradeMoneyCost).Value;
            // The configured value goes through long to ulong before the compare, so a cost of
            // 5000 becomes 5000UL against the guild's trade money.
            if (tradeMoney < (ulong)(long)creationCost)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-2608);
                return;
            }

            var allianceName = m_mainCtrl.AllianceName;
            string checkedString;

            // Besides sensitive-word and regex checks, the extra predicate rejects a name that
            // starts with a space.
            var result = InputStringValidCheckHelper.CheckInputStringValid(allianceName,
                0, InputStringCheckFlag.CheckSensitiveWord,
                out checkedString, InputType.InputType_AllianceName, GuildBase.NameRegex,
                s => allianceName[0] != ' ');

            if (result != InputStringCheckResult.Ok)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_IllegalAllianceName);

                return;
            }

            if (AllianceHelper.HasAllianceCreationPermission())
            {
                // Sends the name, the region from the dropdown and m_logoInfo; on success a tip is
                // shown and the screen moves to the new alliance's info.
                AllianceCreateReqNetworkTask.StartTask(allianceName, m_mainCtrl.Region, m_logoInfo, res =>
                {
                    if (res)
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_AllianceCreated);
                        CloseAndOpenAllianceInfo();
                    }
                });
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(
                    StringTableId.StringTableId_OnlyGuildLeaderCanCreateAlliance);
            }
        }

        /// <summary>
        /// Plays the hide effect first, then pauses and returns to the previous intent; when the
        /// intent is not returnable, it only pauses.
        /// </summary>
        private void Close()
        {
            var hideMainEffectInfo = m_mainCtrl.GetMainStateEffectInfo(false);
            var hideMainEffectUIProcess =
                UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    new[] { hideMainEffectInfo });
            PlayUIProcess(hideMainEffectUIProcess, true, (proc, bo) =>
            {
                Pause();
                var intent = m_currIntent as UIIntentReturnable;
                if (intent != null)
                {
                    UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                }
            });
        }

        /// <summary>
        /// Unlike Close, this stops the task, then fetches the guild's current alliance id and
        /// opens its info screen, which returns to this task's previous screen.
        /// </summary>
        private void CloseAndOpenAllianceInfo()
        {
            var hideMainEffectInfo = m_mainCtrl.GetMainStateEffectInfo(false);
            var hideMainEffectUIProcess =
                UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    new[] { hideMainEffectInfo });
            PlayUIProcess(hideMainEffectUIProcess, true, (proc, bo) =>
            {
                Stop();
                var intent = m_currIntent as UIIntentReturnable;
                if (intent != null)
                {
                    AllianceInfoReqNetworkTask.StartTask(PlayerContext.GetLBGuild().GetAllianceId(),
                        info => { AllianceInfoUITask.StartTask(info, intent.PrevTaskIntent); });
                }
            });
        }

        /// <summary>
        /// The task's registration name, also used as the target when StartTask builds its intent.
        /// </summary>
        public const string TaskName = "AllianceCreateUITask";
        /// <summary>
        /// Intent parameter keys shared by StartTask, UpdateView, OnModeChanged and
        /// OnRegionChanged.
        /// </summary>
        private const string ModeKey = "Mode";
        private const string RegionIndexKey = "RegionIndex";
        private AllianceCreateUIController m_mainCtrl;
        private GuildLogoController m_iconController;

        /// <summary>
        /// Default alliance logo with every id set to 1; used for the preview, the resource list
        /// and the create request.
        /// </summary>
        private readonly LogoHelper.LogoInfo m_logoInfo = new LogoHelper.LogoInfo
        {
            Type = LogoHelper.LogoUsageType.Alliance,
            BgId = 1,
            PaintingId = 1,
            BgColorId = 1,
            PaintingColorId = 1
        };

        /// <summary>
        /// The base class builds the layer and controllers from these two descriptor arrays.
        /// </summary>
        protected override LayerDesc[] LayerDescArray => m_layerDescArray;

        protected override UIControllerDesc[] UICtrlDescArray => m_uiCtrlDescArray;
    }
}

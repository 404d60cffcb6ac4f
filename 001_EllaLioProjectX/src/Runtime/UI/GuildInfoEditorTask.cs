/*
 * Runs the guild information editor screen: it wires the editor controller's buttons to handlers,
 * fills the view from the player's guild data, and sends the edits (name and code, region,
 * announcement, manifesto, join policy, automatic compensation, dismiss, undismiss, quit) as
 * network tasks. Each edit opens a shared tip group; the yes and no buttons route to Submit or
 * ResetInput, which branch on the controller's current action. Network results come back through
 * EventOnStop callbacks, which close the tip group, show a tip or pass the error code to the
 * controller. While a dismissal is pending, OnTick counts down to the dismissal end time and
 * leaves the screen when it passes. The compensation notification handler and the 3D layer blur
 * are switched on in OnStart and OnResume and off in OnPause and OnStop, so both stay paired with
 * the task's active state.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// UI task for editing the current player's guild, built on the guild task base and driven by
    /// the layer and controller descriptions at the bottom of the class.
    /// </summary>
    public class GuildInfoEditorTask : GuildUITaskBase
    {
        /// <summary>
        /// Registers the task under its class name through the base constructor.
        /// </summary>
        public GuildInfoEditorTask(string name)
            : base(typeof(GuildInfoEditorTask).Name)
        {
        }

        /// <summary>
        /// Subscribes to compensation notifications, caches the pipeline context, enables the
        /// background blur and then lets the base start the pipeline; OnStop undoes the
        /// subscription and blur.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd = null)
        {
            ProjectXPlayerContext ctx = GetPlayerContext();
            if (null != ctx)
            {
                ctx.EventOnGuildCompensationSetAutoNtf += OnGuildCompensationSetAutoNtf;
            }

            // Cached so that IsNeedLoadDynamicRes can read the init flag later in the pipeline.
            this.m_currPipeLineCtx = GetPipeLineCtx();
            InitPipeLineStateFromUIIntent(intent);
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Mirrors OnStart: removes the notification handler and turns the blur off before the base
        /// stops the task.
        /// </summary>
        protected override void OnStop()
        {
            ProjectXPlayerContext ctx = GetPlayerContext();
            if (null != ctx)
            {
                ctx.EventOnGuildCompensationSetAutoNtf -= OnGuildCompensationSetAutoNtf;
            }
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        /// <summary>
        /// Repeats the OnStart setup for a resumed task, since OnPause removed the handler and
        /// blur.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd = null)
        {
            ProjectXPlayerContext ctx = GetPlayerContext();
            if (null != ctx)
            {
                ctx.EventOnGuildCompensationSetAutoNtf += OnGuildCompensationSetAutoNtf;
            }

            InitPipeLineStateFromUIIntent(intent);
            SceneManager.Instance.Enable3DLayerBlur(true);
            // Pushes the main layer only when it is not already on the scene stack, so a resume
            // never pushes it twice.
            if (SceneLayerBase.LayerState.InStack != this.MainLayer.State)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Called once all resources are loaded; pushes the main layer onto the scene stack unless
        /// it is already there.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            if (SceneLayerBase.LayerState.InStack != this.MainLayer.State)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
        }

        /// <summary>
        /// No data cache refresh is requested from the pipeline for this screen.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return false;
        }

        /// <summary>
        /// Dynamic resources are loaded only on the initial pipeline run, not on later updates such
        /// as a resume.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return this.m_currPipeLineCtx.m_isInitPipeLine;
        }

        /// <summary>
        /// Gathers the resource paths for every guild region so the region list can display them
        /// after loading.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();

            GuildUIHelper.GetAllRegionResources(resPathList);

            return resPathList;
        }

        /// <summary>
        /// Rebuilds the whole view; it does nothing until InitAllUIControllers has found the editor
        /// controller.
        /// </summary>
        protected override void UpdateView()
        {
            if (null != m_controller)
            {
                UpdateViewForAllRedPoints();

                string aboverTip = StringTableProvider.GetStringInDefaultStringTable(ConfigDataLoader.GetConfigDataStringTable(567).ValueStrKey);
                string belowTip = StringTableProvider.GetStringInDefaultStringTable(ConfigDataLoader.GetConfigDataStringTable(568).ValueStrKey);
                int dismissTime = ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildDismissWaitingTime).Value;
                // Picks the hour template when the wait is over 3600 seconds, with integer
                // division: 7200 gives 2, 5400 gives 1. Exactly 3600 or less uses the second
                // template with the raw seconds.
                string timeHint = dismissTime > 3600 ? string.Format(aboverTip, (dismissTime / 3600)) : string.Format(belowTip, dismissTime);
                // The chosen time text is inserted into the dismiss tip string.
                this.m_controller.m_dismissHint.text = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildDismissTip), timeHint);

                // Plays the panel's open state serially on the controller's state control.
                CommonUIStateEffectProcess uiProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Serial,
                new UIPlayingEffectInfo[]
                {
                    new UIPlayingEffectInfo(m_controller.m_stateCtrl,PanelStateOpen, false, true),
                });
                this.PlayUIProcess(uiProcess, true);

                // Hands the base class's dynamic resource cache to the language list so it can
                // show the loaded region resources.
                m_controller.m_languageTypeList.UpdateResDict(m_dynamicResCacheDict);

                if (GetPlayerContext() != null)
                {
                    // Caches the player's guild here; the edit handlers and ResetInput read names,
                    // code, announcement, manifesto and language from this field, so they depend
                    // on this view update having run.
                    m_playerGuild = GetPlayerContext().GetLBGuild().GetSelfGuild();
                    // The join switch shows "on" only when the policy is AutoJoin.
                    m_controller.SetJoinPolicy(GetPlayerContext().GetLBGuild().GetGuildBaseInfo().m_joinPllicy == GuildJoinPolicy.AutoJoin);
                }
                LogicBlockGuildClient lBGuildClient = GetPlayerContext().GetLBGuild();
                GuildBasicInfo guildInfo = lBGuildClient.GetGuildBaseInfo();
                // The compensation switch is only set when base guild info is present.
                if (guildInfo != null)
                {
                    m_controller.SetGuildCompensationAuto(guildInfo.m_isAutomaticCompensation);
                }

                // Starts with the tip group closed, so no edit form is showing on entry.
                this.PlayUIProcess(m_controller.OpenTipGroup(false, true, true), true);

                // Reads the dismissal end time, which also arms the countdown in OnTick.
                CheckDismissState();
            }
        }

        /// <summary>
        /// Finds the editor controller and binds every button to its handler.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Index 0 is the editor controller because its description comes first in
            // m_uiCtrlDescArray; reordering that array would break this cast.
            if (0 < this.m_uiCtrlArray.Length)
            {
                m_controller = this.m_uiCtrlArray[0] as GuildInfoEditorController;
            }
            if (null != m_controller)
            {
                m_controller.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
                m_controller.SetButtonClickListener("m_backButton", OnBackButtonClick);
                m_controller.SetButtonClickListener("m_nameBtn", OnChangeNameClick);
                m_controller.SetButtonClickListener("m_regionBtn", OnChangeRegionClick);
                m_controller.SetButtonClickListener("m_announcementBtn", OnChangeAnnouncementClick);
                m_controller.SetButtonClickListener("m_manifestoBtn", OnChangeManifestoClick);
                m_controller.SetButtonClickListener("m_dismissBtn", OnDismissClick);
                m_controller.SetButtonClickListener("m_quitBtn", OnQuitClick);
                m_controller.SetButtonClickListener("m_undismissBtn", OnUndismissClick);
                m_controller.SetButtonClickListener("m_joinTypeSwitchButton", OnSwitchJoin);
                m_controller.SetButtonClickListener("m_signBtn", OnSignBtnClick);
                m_controller.SetButtonClickListener("m_warBtn", OnWarButClick);
                m_controller.SetButtonClickListener("m_miningBut", OnMiningButClick);
                m_controller.SetButtonClickListener("m_mailBtn", OnOpenMail);
                m_controller.SetButtonClickListener("m_compensationBtn", OnGuildCompensationSetAuto);
                // Both yes/no pairs share handlers; Submit and ResetInput decide what to do from
                // the controller's current action.
                m_controller.SetButtonClickListener("m_yesBtn", OnYesButtonClick);
                m_controller.SetButtonClickListener("m_noBtn", OnNoButtonClick);
                m_controller.SetButtonClickListener("m_yesBtn2", OnYesButtonClick);
                m_controller.SetButtonClickListener("m_noBtn2", OnNoButtonClick);
                m_controller.DisableUnUsedFunctions();
            }
        }

        /// <summary>
        /// Paired with OnResume: drops the notification handler and the blur while another task is
        /// in front.
        /// </summary>
        protected override void OnPause()
        {
            ProjectXPlayerContext ctx = GetPlayerContext();
            if (null != ctx)
            {
                ctx.EventOnGuildCompensationSetAutoNtf -= OnGuildCompensationSetAutoNtf;
            }
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        /// <summary>
        /// Counts down a pending dismissal each tick; DateTime.MinValue means none is pending.
        /// </summary>
        protected override void OnTick()
        {
            base.OnTick();

            if (DateTime.MinValue != m_dismissEndTime)
            {
                // Once server time reaches the end time the guild is treated as dismissed and the
                // screen leaves; resetting to MinValue makes this fire only once.
                if (m_dismissEndTime <= GetPlayerContext().GetCurrServerTime())
                {
                    GoBack();
                    m_dismissEndTime = DateTime.MinValue;
                }
                else
                {
                    // Otherwise shows the remaining time span, e.g. an end time 90 seconds ahead
                    // shows a span of 90 seconds.
                    m_controller.m_dismissInTimeText.SetDateTime(m_dismissEndTime - GetPlayerContext().GetCurrServerTime(), FrequentChangeText.TimeFormat.TimeSpan);
                }
            }
        }

        /// <summary>
        /// Shows a fixed string-table message as a tip.
        /// </summary>
        void NotOpenMsg(UIControllerBase controllerBase)
        {
            string msg = StringTableProvider.GetStringInDefaultStringTable(
                                ConfigDataLoader.GetConfigDataStringTable(190).ValueStrKey);
            TipWindowUITask.ShowTipWindow(msg);
        }

        /// <summary>
        /// Opens the logo editor for guild members allowed to change basic info, then sends the
        /// chosen logo to the server.
        /// </summary>
        void OnSignBtnClick(UIControllerBase controllerBase)
        {
            if (GetPlayerContext().GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_ChangeGuildBasicInfo))
            {
                // Pauses this task before starting the logo editor on top of it.
                Pause();

                GuildLogoInfo logoInfo;
                if (GetPlayerContext().GetLBGuild() != null && GetPlayerContext().GetLBGuild().GetSelfGuild() != null && GetPlayerContext().GetLBGuild().GetSelfGuild().Logo != null)
                {
                    logoInfo = GetPlayerContext().GetLBGuild().GetSelfGuild().Logo;
                    // Builds the editor's starting state from the guild's current logo background,
                    // painting and their colours.
                    var editLogoInfo = new LogoHelper.LogoInfo()
                    {
                        Type = LogoHelper.LogoUsageType.Guild,
                        BgId = logoInfo.GetBgId(),
                        PaintingId = logoInfo.GetPaintingId(),
                        BgColorId = logoInfo.GetBgColor(),
                        PaintingColorId = logoInfo.GetPaintingColor()
                    };

                    // The logo change is priced in private real money, read from the config
                    // constant.
                    var costInfo = new LogoHelper.CostButtonInfo()
                    {
                        CurrencyType = CommonUIUtil.CostCurrencyType.PrivateRealMoney,
                        Cost = ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ChangeGuildLogoRealMoneyCost).Value
                    };

                    // The callback runs when the player confirms in the logo editor and sends the
                    // edited logo.
                    GuildLogoEditorUITask.StartTask(this.m_currIntent, editLogoInfo, costInfo, () =>
                    {
                        LogoSetReqNetworkTask.Start(editLogoInfo, (result) =>
                        {
                            // A zero result is success and needs no message here.
                            if (result == 0)
                            {
                                return;
                            }
                            // On insufficient currency, offers to open the currency purchase flow;
                            // if that flow starts, this task pauses again.
                            if (result == ItemNotEnough)
                            {
                                string message = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GotoBlackMarket_LackOfRealMoney);
                                MsgBoxUITask.ShowMsgBox(message, () =>
                                {
                                    CommonUITaskHelper.ToAddCurrency(ConfigData.CurrencyType.CurrencyType_RealMoney, CurrentIntent, (ret) =>
                                    {
                                        if (ret)
                                        {
                                            this.Pause();
                                        }
                                    });
                                }, null);
                            }
                            else
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(result);
                            }
                        });
                    }, null);
                }
                else
                {
                    UnityEngine.Debug.LogError("没有军团或军团logo信息为空怎么能进行到这里的操作");
                }
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(NoPermission);
            }
        }

        /// <summary>
        /// Opens the war time settings box for members with battle-set permission.
        /// </summary>
        void OnWarButClick(UIControllerBase controllerBase)
        {
            if (GetPlayerContext().GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_BattleSet))
            {
                Pause();
                UIIntentReturnable intent = new UIIntentReturnable(this.m_currIntent, "GuidMiningAndWarBoxUITask", GuidMiningAndWarBoxUITask.ShowWarTime);
                // If the new task fails to start, this task resumes so it is not left paused.
                UIManager.Instance.StartUITaskWithPrepare(intent, (lresult) =>
                {
                    if (!lresult)
                    {
                        Resume();
                    }
                });
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(NoPermission);
            }
        }

        /// <summary>
        /// Same flow as OnWarButClick but opens the mining time box and needs the mining admin
        /// permission.
        /// </summary>
        void OnMiningButClick(UIControllerBase controllerBase)
        {
            if (GetPlayerContext().GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_GuildMiningAdmin))
            {
                Pause();
                UIIntentReturnable intent = new UIIntentReturnable(this.m_currIntent, "GuidMiningAndWarBoxUITask", GuidMiningAndWarBoxUITask.ShowMiningTime);
                UIManager.Instance.StartUITaskWithPrepare(intent, (lresult) =>
                {
                    if (!lresult)
                    {
                        Resume();
                    }
                });
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(NoPermission);
            }
        }

        /// <summary>
        /// Back returns to the previous task through CloseWindow, unlike the close button, which
        /// returns to the basic task.
        /// </summary>
        void OnBackButtonClick(UIControllerBase controllerBase)
        {
            CloseWindow();
        }

        /// <summary>
        /// Plays the close state and, once it finishes, returns to the basic UI task.
        /// </summary>
        protected void OnCloseButtonClick(UIControllerBase controllerBase)
        {
            CommonUIStateEffectProcess uiProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Serial,
                new UIPlayingEffectInfo[]
                {
                    new UIPlayingEffectInfo(m_controller.m_stateCtrl,PanelStateClose, false, true),
                });
            this.PlayUIProcess(uiProcess, true, (proc, res) =>
            {
                CommonUITaskHelper.ReturnToBasicUITask();
            });
        }

        /// <summary>
        /// Fills the name form with the current name and code, the cost, and whether the player's
        /// real money covers it, then opens the tip group.
        /// </summary>
        void OnChangeNameClick(UIControllerBase controllerBase)
        {
            if (GetPlayerContext().GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_ChangeGuildBasicInfo))
            {
                m_controller.SetAction(GuildInfoEditorController.GuildInfoEditAction.ChangeName);
                m_controller.SetNameAndCode(m_playerGuild.Name, m_playerGuild.CodeName, ChangeNameCostMoney, GetPlayerContext().GetLBCharacter().GetRealMoney() >= (ulong)ChangeNameCostMoney);

                OpenTipGroup(false);
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(NoPermission);
            }
        }

        /// <summary>
        /// Read from config on every access, so the shown cost follows the current config data.
        /// </summary>
        int ChangeNameCostMoney { get { return ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ChangeGuildNameAndCodeRealMoneyCost).Value; } }

        /// <summary>
        /// Opens the region form preset to the guild's current language type.
        /// </summary>
        void OnChangeRegionClick(UIControllerBase controllerBase)
        {
            if (GetPlayerContext().GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_ChangeGuildBasicInfo))
            {
                m_controller.SetAction(GuildInfoEditorController.GuildInfoEditAction.ChangeRegion);
                m_controller.SetLanguageType(m_playerGuild.LanguageType);

                OpenTipGroup(false);
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(NoPermission);
            }
        }

        /// <summary>
        /// Opens the announcement form unless the local cooldown set by Submit is still running.
        /// </summary>
        void OnChangeAnnouncementClick(UIControllerBase controllerBase)
        {
            // The cooldown is checked before permission and uses time since startup; the field
            // starts at 0, so the first edit is always allowed. With a submit at 100 s and a
            // countdown of 30, clicks up to and including 130 s are rejected.
            if (m_nextChangeAnnouncementTime >= UnityEngine.Time.realtimeSinceStartup)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ModifiedTooOftenTryAgainLater));
                return;
            }

            if (GetPlayerContext().GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_ChangeAnnouncementManifesto))
            {
                m_controller.SetAction(GuildInfoEditorController.GuildInfoEditAction.ChangeAnnouncement);
                m_controller.SetAnnouncement(m_playerGuild.Announcement);

                OpenTipGroup(false);
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(NoPermission);
            }
        }

        /// <summary>
        /// Same as the announcement handler but with its own cooldown field; Submit uses the same
        /// countdown constant for both.
        /// </summary>
        void OnChangeManifestoClick(UIControllerBase controllerBase)
        {
            if (m_nextChangeManifestoTime >= UnityEngine.Time.realtimeSinceStartup)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ModifiedTooOftenTryAgainLater));
                return;
            }

            if (GetPlayerContext().GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_ChangeAnnouncementManifesto))
            {
                m_controller.SetAction(GuildInfoEditorController.GuildInfoEditAction.ChangeManifesto);
                m_controller.SetManifesto(m_playerGuild.Manifesto);

                OpenTipGroup(false);
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(NoPermission);
            }
        }

        /// <summary>
        /// Asks for confirmation and calls GuildQuit only if the player accepts; no permission
        /// check is made here.
        /// </summary>
        void OnQuitClick(UIControllerBase controllerBase)
        {
            string hintString = StringTableProvider.GetStringInDefaultStringTable(ConfigDataLoader.GetConfigDataStringTable(565).ValueStrKey);
            MsgBoxUITask.ShowMsgBox(hintString, GuildQuit, null);
        }

        /// <summary>
        /// Opens the tip group in dismiss mode; the request is only sent when the player confirms
        /// through Submit.
        /// </summary>
        void OnDismissClick(UIControllerBase controllerBase)
        {
            if (GetPlayerContext().GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_DismissGuild))
            {
                m_controller.SetAction(GuildInfoEditorController.GuildInfoEditAction.Dismiss);
                OpenTipGroup(false);
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(NoPermission);
            }
        }

        /// <summary>
        /// Sends the undismiss request at once, without opening the tip group.
        /// </summary>
        void OnUndismissClick(UIControllerBase controllerBase)
        {
            if (GetPlayerContext().GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_DismissGuild))
            {
                Undismiss();
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(NoPermission);
            }
        }

        /// <summary>
        /// Pauses this task and opens the mail screen in guild send mode for members with mail
        /// permission.
        /// </summary>
        void OnOpenMail(UIControllerBase controllerBase)
        {
            if (GetPlayerContext().GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_MailSend))
            {
                Pause();
                MailUITask.StartTask(m_currIntent, MailUITask.Mode.SendGuild, null, null);
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(NoPermission);
            }
        }

        /// <summary>
        /// Requests the opposite of the current policy: true asks for AutoJoin when it is not set
        /// now, false asks to leave it.
        /// </summary>
        void OnSwitchJoin(UIControllerBase controllerBase)
        {
            JoinTypeSwitched(!(GetPlayerContext().GetLBGuild().GetGuildBaseInfo().m_joinPllicy == GuildJoinPolicy.AutoJoin));
        }

        /// <summary>
        /// Toggles automatic compensation for members with the supplies manager permission and
        /// shows the server's answer.
        /// </summary>
        void OnGuildCompensationSetAuto(UIControllerBase ctrl)
        {
            // The permission check is skipped when no player context is found.
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                LogicBlockGuildClient lb = playerCtx.GetLBGuild();
                bool hasPermission = lb != null && lb.CheckGuildPermission(ConfigData.GuildPermission.GuildPermission_GuildSuppliesManager);
                if (!hasPermission)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(NoPermission);
                    return;
                }
            }
            var curentState = GetPlayerContext().GetLBGuild().GetGuildBaseInfo().m_isAutomaticCompensation;

            // The request asks for the inverse of the state currently held in the guild base info.
            var task = new GuildCompensationSetAutoNet(!curentState);
            task.EventOnStop += (data) =>
            {
                var client = data as GuildCompensationSetAutoNet;
                if (client == null)
                {
                    return;
                }

                // The switch is set from the acknowledged value, not from the requested one, so it
                // matches the server after success.
                if (client.Ack.Result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(client.Ack.Result);
                }
                else
                {
                    m_controller.SetGuildCompensationAuto(client.Ack.IsAuto);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Keeps the switch in step with compensation changes pushed from the server while this
        /// screen is active.
        /// </summary>
        void OnGuildCompensationSetAutoNtf(GuildCompensationSetAutoNtf ntf)
        {
            if (m_controller != null)
            {
                m_controller.SetGuildCompensationAuto(ntf.IsAuto);
            }
        }

        /// <summary>
        /// Prefab path shared by the reserve list and the layer description below.
        /// </summary>
        private static readonly string m_resPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/GuildInfoEditorUIPrefab.prefab";
        /// <summary>
        /// Adds this screen's prefab to a resource list so it can be reserved ahead of time.
        /// </summary>
        public static void CollectResPathForReserve(List<string> resList)
        {
            resList.Add(m_resPath);
        }

        protected void InitPipeLineStateFromUIIntent(UIIntent intent)
        {
        }

        /// <summary>
        /// Clears old errors before opening so a previous failure is not shown in a new form.
        /// </summary>
        private void OpenTipGroup(bool isImmediate = false)
        {
            m_controller.ClearError(true, true);

            this.PlayUIProcess(m_controller.OpenTipGroup(true, isImmediate), true);
        }

        /// <summary>
        /// Plays the close of the tip group, then clears the errors shown in it.
        /// </summary>
        private void CloseTipGroup(bool isImmediate = false)
        {
            this.PlayUIProcess(m_controller.OpenTipGroup(false, isImmediate), true);
            m_controller.ClearError(true, true);
        }

        /// <summary>
        /// Shows exactly one of the dismiss and undismiss buttons: dismiss when no end time is set
        /// (MinValue), undismiss otherwise. The stored end time also drives the OnTick countdown.
        /// </summary>
        private void CheckDismissState()
        {
            m_dismissEndTime = GetPlayerContext().GetLBGuild().GetDismissEndTime();
            m_controller.m_dismissBtn.gameObject.SetActive(DateTime.MinValue == m_dismissEndTime);
            m_controller.m_undismissBtn.gameObject.SetActive(DateTime.MinValue != m_dismissEndTime);
        }

        private void OnYesButtonClick(UIControllerBase controllerBase)
        {
            Submit();
        }

        /// <summary>
        /// Cancelling closes the form and restores its fields from the cached guild data.
        /// </summary>
        private void OnNoButtonClick(UIControllerBase controllerBase)
        {
            CloseTipGroup(false);
            ResetInput();
        }

        /// <summary>
        /// Sends the request that matches the form currently open in the controller.
        /// </summary>
        private void Submit()
        {
            switch (m_controller.m_action)
            {
                case GuildInfoEditorController.GuildInfoEditAction.ChangeName:
                    {
                        // Submitting an unchanged name and code only shows a tip and sends
                        // nothing.
                        if (m_controller.GetModifiedName() == m_playerGuild.Name && m_controller.GetModifiedCode() == m_playerGuild.CodeName)
                        {
                            string hintString = StringTableProvider.GetStringInDefaultStringTable(ConfigDataLoader.GetConfigDataStringTable(566).ValueStrKey);
                            TipWindowUITask.ShowTipWindow(hintString);
                        }
                        else
                        {
                            //检验新名字能用
                            int ret = GetPlayerContext().GetLBGuild().CheckGuildChangeNameAndCode();
                            // A non-zero code from the local check stops the request before
                            // anything is sent.
                            if (ret != 0)
                            {
                                // For insufficient currency the form closes at once and a purchase
                                // offer is shown; cancelling the offer reopens the form.
                                if (ret == ItemNotEnough)
                                {
                                    CloseTipGroup(true);
                                    string message = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GotoBlackMarket_LackOfRealMoney);
                                    MsgBoxUITask.ShowMsgBox(message, () =>
                                    {
                                        CommonUITaskHelper.ToAddCurrency(ConfigData.CurrencyType.CurrencyType_RealMoney, CurrentIntent, (success) =>
                                        {
                                            if (success)
                                            {
                                                this.Pause();
                                            }
                                        });
                                    }, () =>
                                    {
                                        OpenTipGroup(true);
                                    });
                                }
                                else
                                {
                                    TipWindowUITask.ShowTipWindowWithErrorCode(ret);
                                }
                            }
                            else
                            {
                                // The controller's own parameter check must also pass before the
                                // rename is sent.
                                if (m_controller.CheckCreateGuildParameter())
                                {
                                    SendNetTask(new GuildInfoEditNetTask(GuildInfoEditNetTask.GuildInfoEditAction.ChangeName, m_controller.GetModifiedName(), m_controller.GetModifiedCode()));
                                }
                            }
                        }
                    }
                    break;
                case GuildInfoEditorController.GuildInfoEditAction.ChangeAnnouncement:
                    {
                        m_controller.PostProcessAnnouncement(GuildInfoEditorController.GuildInfoEditAction.ChangeAnnouncement);
                        // The cooldown starts when the request is sent, whatever the server
                        // answers.
                        m_nextChangeAnnouncementTime = UnityEngine.Time.realtimeSinceStartup + ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildEditorAnnouncementCountdownTime).Value;
                        SendNetTask(new GuildInfoEditNetTask(GuildInfoEditNetTask.GuildInfoEditAction.ChangeAnnouncement, m_controller.GetModifiedAnnouncement()));
                    }
                    break;
                case GuildInfoEditorController.GuildInfoEditAction.ChangeRegion:
                    {
                        // Region changes have no cooldown and no local check.
                        SendNetTask(new GuildInfoEditNetTask(GuildInfoEditNetTask.GuildInfoEditAction.ChangeRegion, m_controller.GetModifiedLanguageType()));
                    }
                    break;
                case GuildInfoEditorController.GuildInfoEditAction.ChangeManifesto:
                    {
                        m_controller.PostProcessAnnouncement(GuildInfoEditorController.GuildInfoEditAction.ChangeManifesto);
                        m_nextChangeManifestoTime = UnityEngine.Time.realtimeSinceStartup + ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildEditorAnnouncementCountdownTime).Value;
                        SendNetTask(new GuildInfoEditNetTask(GuildInfoEditNetTask.GuildInfoEditAction.ChangeManifesto, m_controller.GetModifiedManifesto()));
                    }
                    break;
                case GuildInfoEditorController.GuildInfoEditAction.Dismiss:
                    {
                        SendNetTask(new GuildInfoEditNetTask(GuildInfoEditNetTask.GuildInfoEditAction.Dismiss, null));
                    }
                    break;
            }
        }

        /// <summary>
        /// Attaches the result handler and starts the task; a null task is ignored. The branch
        /// depends on the controller's action at the time of sending.
        /// </summary>
        private void SendNetTask(GuildInfoEditNetTask netSendTask)
        {
            if (netSendTask != null)
            {
                if (m_controller.m_action == GuildInfoEditorController.GuildInfoEditAction.Dismiss)
                {
                    netSendTask.EventOnStop += (task) =>
                    {
                        GuildInfoEditNetTask detailTask = (GuildInfoEditNetTask)task;
                        int ret = detailTask.m_result;
                        // Network errors end the callback without any UI change.
                        if (detailTask.IsNetworkError)
                        {
                            return;
                        }
                        if (ret == 0)
                        {
                            // After a successful dismissal the button swap and the countdown are
                            // refreshed from the new end time.
                            CheckDismissState();
                            CloseTipGroup(false);
                            m_controller.ClearError(true, true);
                        }
                        else
                        {
                            // DisplayError returning false means the controller could not show the
                            // code in its form, so a tip window shows it instead.
                            if (!m_controller.DisplayError(ret))
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(ret);
                            }
                        }
                    };
                }
                else
                {
                    netSendTask.EventOnStop += (task) =>
                    {
                        int ret = ((GuildInfoEditNetTask)task).m_result;
                        if (((GuildInfoEditNetTask)task).IsNetworkError)
                        {
                            return;
                        }
                        if (ret == 0)
                        {
                            // On success the form closes, and name, announcement and manifesto
                            // changes each get a confirmation tip; region changes get none.
                            CloseTipGroup(false);
                            m_controller.ClearError(true, true);
                            var detailTask = (GuildInfoEditNetTask)task;
                            switch (detailTask.m_action)
                            {
                                case GuildInfoEditNetTask.GuildInfoEditAction.ChangeName:
                                    string msg = StringTableProvider.GetStringInDefaultStringTable(ConfigDataLoader.GetConfigDataStringTable(641).ValueStrKey);
                                    TipWindowUITask.ShowTipWindow(msg);
                                    break;
                                case GuildInfoEditNetTask.GuildInfoEditAction.ChangeAnnouncement:
                                    msg = StringTableProvider.GetStringInDefaultStringTable(ConfigDataLoader.GetConfigDataStringTable(643).ValueStrKey);
                                    TipWindowUITask.ShowTipWindow(msg);
                                    break;
                                case GuildInfoEditNetTask.GuildInfoEditAction.ChangeManifesto:
                                    msg = StringTableProvider.GetStringInDefaultStringTable(ConfigDataLoader.GetConfigDataStringTable(642).ValueStrKey);
                                    TipWindowUITask.ShowTipWindow(msg);
                                    break;
                            }
                        }
                        else if (!m_controller.DisplayError(ret))
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(ret);
                        }
                    };
                }
                netSendTask.Start();
            }
        }

        /// <summary>
        /// Restores the open form's fields from the cached guild; for a name change the
        /// affordability flag is passed as true, not recomputed.
        /// </summary>
        private void ResetInput()
        {
            switch (m_controller.m_action)
            {
                case GuildInfoEditorController.GuildInfoEditAction.ChangeName:
                    m_controller.SetNameAndCode(m_playerGuild.Name, m_playerGuild.CodeName, ChangeNameCostMoney, true);
                    break;
                case GuildInfoEditorController.GuildInfoEditAction.ChangeAnnouncement:
                    m_controller.SetAnnouncement(m_playerGuild.Announcement);
                    break;
                case GuildInfoEditorController.GuildInfoEditAction.ChangeRegion:
                    m_controller.SetLanguageType(m_playerGuild.LanguageType);
                    break;
                case GuildInfoEditorController.GuildInfoEditAction.ChangeManifesto:
                    m_controller.SetManifesto(m_playerGuild.Manifesto);
                    break;
            }
        }

        /// <summary>
        /// Sends the join policy change; isFree true requests automatic joining.
        /// </summary>
        private void JoinTypeSwitched(bool isFree)
        {
            GuildInfoEditNetTask netSendTask = new GuildInfoEditNetTask(GuildInfoEditNetTask.GuildInfoEditAction.SetJoinRight, isFree);
            netSendTask.EventOnStop += (task) =>
            {
                GuildInfoEditNetTask detailTask = (GuildInfoEditNetTask)task;
                int ret = detailTask.m_result;
                if (detailTask.IsNetworkError)
                {
                    return;
                }
                if (ret == 0)
                {
                    // The switch is refreshed from the guild base info after success instead of
                    // from isFree.
                    m_controller.SetJoinPolicy(GetPlayerContext().GetLBGuild().GetGuildBaseInfo().m_joinPllicy == GuildJoinPolicy.AutoJoin);
                    m_controller.ClearError(true, true);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(ret);
                }
            };
            netSendTask.Start();
        }

        /// <summary>
        /// Sends the quit request; on success it clears errors and shows a tip, otherwise it shows
        /// the error in the form or as a tip.
        /// </summary>
        private void GuildQuit()
        {
            GuildInfoEditNetTask netSendTask = new GuildInfoEditNetTask(GuildInfoEditNetTask.GuildInfoEditAction.Quit, null);
            netSendTask.EventOnStop += (task) =>
            {
                int ret = ((GuildInfoEditNetTask)task).m_result;
                if (ret == 0)
                {
                    m_controller.ClearError(true, true);
                    string msg = StringTableProvider.GetStringInDefaultStringTable(ConfigDataLoader.GetConfigDataStringTable(640).ValueStrKey);
                    TipWindowUITask.ShowTipWindow(msg);
                }
                else if (!m_controller.DisplayError(ret))
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(ret);
                }
            };
            netSendTask.Start();
        }

        /// <summary>
        /// Cancels a pending dismissal; on success CheckDismissState rereads the end time and swaps
        /// the buttons back.
        /// </summary>
        private void Undismiss()
        {
            GuildInfoEditNetTask netSendTask = new GuildInfoEditNetTask(GuildInfoEditNetTask.GuildInfoEditAction.Undismiss, null);
            netSendTask.EventOnStop += (task) =>
            {
                int ret = ((GuildInfoEditNetTask)task).m_result;
                if (ret == 0)
                {
                    CheckDismissState();
                    m_controller.ClearError(true, true);
                }
                else if (!m_controller.DisplayError(ret))
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(ret);
                }
            };
            netSendTask.Start();
        }

        /// <summary>
        /// Plays the close state, pauses, and returns to the previous task only when the current
        /// intent is returnable; otherwise the task just stays paused.
        /// </summary>
        private void CloseWindow()
        {
            CommonUIStateEffectProcess uiProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Serial,
                new UIPlayingEffectInfo[]
                {
                    new UIPlayingEffectInfo(m_controller.m_stateCtrl,PanelStateClose, false, true),
                });
            this.PlayUIProcess(uiProcess, true, (proc, res) =>
            {
                this.Pause();
                UIIntentReturnable retInent = this.m_currIntent as UIIntentReturnable;
                if (null != retInent)
                {
                    UIManager.Instance.ReturnUITask(retInent.PrevTaskIntent);
                }
            });
        }

        /// <summary>
        /// Used when the dismissal countdown ends: plays the close state, pauses and goes to the
        /// basic UI task.
        /// </summary>
        private void GoBack()
        {
            CommonUIStateEffectProcess uiProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
               UIProcess.ProcessExecMode.Serial,
               new UIPlayingEffectInfo[]
               {
                    new UIPlayingEffectInfo(m_controller.m_stateCtrl,PanelStateClose, false, true),
               });
            this.PlayUIProcess(uiProcess, true, (proc, res) =>
            {
                this.Pause();
                CommonUITaskHelper.ReturnToBasicUITask();
            });
        }

        /// <summary>
        /// Only the war button's red point is refreshed, from the guild showdown time check.
        /// </summary>
        private void UpdateViewForAllRedPoints()
        {
            var isWarRedPoint = GetPlayerContext().GetLBRedPoint().IsRedPointVisibleForGuildShowDownTime();
            m_controller.SetWarRedPoint(isWarRedPoint);
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray { get { return m_layerDescArray; } }
        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray { get { return m_uiCtrlDescArray; } }

        /// <summary>
        /// Returns null when the game's player context is not a ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext GetPlayerContext()
        {
            return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        }
        /// <summary>
        /// One UI layer loaded from m_resPath; the controller descriptions attach to it by this
        /// name.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = { new UITaskBase.LayerDesc { m_layerName = "GuildInfoEditorUILayer", m_layerResPath = m_resPath, m_isUILayer = true } };
        /// <summary>
        /// The editor controller must stay first, since InitAllUIControllers takes index 0; the
        /// second controller sits on the region dropdown inside the tip group.
        /// </summary>
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = { new UITaskBase.UIControllerDesc { m_attachLayerName = "GuildInfoEditorUILayer", m_attachPath = "GuildInfoEditorUIPrefab",
            m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildInfoEditorController"), m_ctrlName = "GuildInfoEditorController" },
            new UITaskBase.UIControllerDesc { m_attachLayerName = "GuildInfoEditorUILayer", m_attachPath = "GuildInfoEditorUIPrefab/TipGroup/RegionGroup/Dropdown",
            m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildRegionController"), m_ctrlName = "GuildRegionController" } };
        /// <summary>
        /// DateTime.MinValue means no dismissal is pending; CheckDismissState sets it and OnTick
        /// resets it after the countdown ends.
        /// </summary>
        public DateTime m_dismissEndTime = DateTime.MinValue;
        private GuildInfoEditorController m_controller;
        /// <summary>
        /// Set in UpdateView and read by the edit handlers.
        /// </summary>
        private GuildClient m_playerGuild = null;

        /// <summary>
        /// Cooldown deadlines in seconds since startup; 0 means no cooldown yet.
        /// </summary>
        private float m_nextChangeAnnouncementTime = 0f;
        private float m_nextChangeManifestoTime = 0f;
        /// <summary>
        /// Error codes compared with local and server results; NoPermission is also shown directly
        /// when a permission check fails.
        /// </summary>
        private const int NoPermission = -1807;
        private const int ItemNotEnough = -1827;
        /// <summary>
        /// State names played on the controller's state control to show or hide the panel.
        /// </summary>
        private const string PanelStateOpen = "Show";
        private const string PanelStateClose = "Close";
    }
}

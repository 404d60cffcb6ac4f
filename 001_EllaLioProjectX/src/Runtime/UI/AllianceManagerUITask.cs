/*
 * Runs an alliance management screen. On prepare it requires the player's guild logic block and
 * fetches the alliance data from the server when none is cached. It loads one UI layer holding a
 * main controller and a region dropdown controller, and blurs the 3D scene while the screen is
 * started or resumed. Edit buttons open a subpanel and record the pending action in the main
 * controller's m_activeAction; the shared yes buttons then send the matching name, region,
 * announcement or dismiss request. UpdateView sets each button mask from permission checks and
 * closes the screen when the player's current alliance differs from the cached one.
 */
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AllianceManagerUITask : UITaskBase
    {
        /// <summary>
        /// Holds a single layer descriptor built in the constructor and handed to the base class
        /// through LayerDescArray.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray;
        /// <summary>
        /// Descriptor order matters: InitAllUIControllers takes element 0 of the built controller
        /// array as the main controller.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray;
        private AllianceManagerUIController m_mainCtrl;
        /// <summary>
        /// The next six names are UI state names passed to SetToUIStateExtra on the subpanel state
        /// controller or the subpanel root state controller.
        /// </summary>
        private const string ShowStr = "Show";
        private const string CloseStr = "Close";
        private const string ModificationName = "ModificationName";
        private const string ModificationRegion = "ModificationRegion";
        private const string ModificationAnnouncement = "ModificationAnnouncement";
        private const string Dismiss = "Dismiss";
        /// <summary>
        /// Same text as the task name literal that StartTask puts into its intent.
        /// </summary>
        public const string TaskName = "AllianceManagerUITask";

        /// <summary>
        /// Both controllers attach to the one layer. The region controller sits on the Dropdown
        /// under the ModificationRegion group of the prefab.
        /// </summary>
        public AllianceManagerUITask(string name) : base(name)
        {
            this.m_layerDescArray = new LayerDesc[] { new LayerDesc { m_layerName = "AllianceManagerUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Alliance/AllianceInfoEditorUIPrefab.prefab", m_isUILayer = true } };
            this.m_uiCtrlDescArray = new UIControllerDesc[] { new UIControllerDesc { m_attachLayerName = "AllianceManagerUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("EllaLio.ProjectX.Runtime.UI.AllianceManagerUIController"), m_ctrlName = "AllianceManagerUIController" }
            , new UIControllerDesc { m_attachLayerName = "AllianceManagerUILayer", m_attachPath = "./TipGroup/ContentGroup/ModificationRegion/Dropdown", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildRegionController"), m_ctrlName = "GuildRegionController" }
        };
        }
        /// <summary>
        /// Read from the configurable constant table on every access rather than cached. It becomes
        /// the Cost of the logo editor's cost button, paid in guild trade money.
        /// </summary>
        private static int ChangeLogoCost
        {
            get
            {
                return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((ConfigDataConfigableConstInfo.ID)ConfigableConstId.ConfigableConstId_AllianceLogoChangeGuildTradeMoneyCost).Value;
            }
        }
        /// <summary>
        /// Read from the same table on every access and cast to ulong, because SetChangeNameCost
        /// takes that type.
        /// </summary>
        private static ulong ChangeNameCost
        {
            get
            {
                return ((ulong)ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((ConfigDataConfigableConstInfo.ID)ConfigableConstId.ConfigableConstId_AllianceNameChangeGuildTradeMoneyCost).Value);
            }
        }

        /// <summary>
        /// Wrapping preIntent in a returnable intent lets Close later go back to the caller through
        /// PrevTaskIntent.
        /// </summary>
        public static void StartTask(UIIntent preIntent, Action<bool> onPipeLineEnd = null)
        {
            UIIntentReturnable intent = new UIIntentReturnable(preIntent, "AllianceManagerUITask", null);
            UIManager.Instance.StartUITaskWithPrepare(intent, null, true, onPipeLineEnd, null);
        }

        /// <summary>
        /// Reports false when the player has no guild logic block. When alliance data is already
        /// cached it reports true at once. Otherwise it requests the data by the player's alliance
        /// id and reports success only if a non-null info comes back.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            LogicBlockGuildBase lBGuild = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild();
            if (lBGuild == null)
            {
                onPrepareEnd(false);
            }
            else if (this.AllianceInfo == null)
            {
                AllianceInfoReqNetworkTask.StartTask(lBGuild.GetAllianceId(), info =>
                {
                    onPrepareEnd(info != null);
                });
            }
            else
            {
                onPrepareEnd(true);
            }
        }

        /// <summary>
        /// Blur is turned on only when the base start succeeded, so a failed start leaves the scene
        /// unblurred.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            bool isStarted = base.OnStart(intent, onPipelineEnd);
            if (isStarted)
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            return isStarted;
        }

        /// <summary>
        /// On resume, the layer is pushed again if it is no longer in the scene stack. This happens
        /// after this task has paused itself to run the logo editor, the mail screen or the Close
        /// path. The main-state open effect is then replayed.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.m_layerArray[0]);
            }
            SceneManager.Instance.Enable3DLayerBlur(true);
            // The controller is null until InitAllUIControllers has run, so the effect is skipped
            // in that case.
            if (this.m_mainCtrl != null)
            {
                UIPlayingEffectInfo effectInfo = this.m_mainCtrl.GetMainStateEffectInfo(true);
                CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { effectInfo });
                base.PlayUIProcess(process, true, null, false);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Unregistering comes before base.OnStop, and it needs m_mainCtrl, which is why the null
        /// check guards it. Blur is turned off last.
        /// </summary>
        protected override void OnStop()
        {
            if (this.m_mainCtrl != null)
            {
                this.UnregisterEvents();
            }
            base.OnStop();
            SceneManager.Instance.Enable3DLayerBlur(false);
        }
        /// <summary>
        /// Turns blur off so the screen started on top of this one is not blurred. OnResume turns
        /// it on again.
        /// </summary>
        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        /// <summary>
        /// Dynamic resources load only on the first pipeline and on resume. UpdateView uses the
        /// same condition to pass the loaded cache to the language type controller.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return ((base.m_currPipeLineCtx.m_isInitPipeLine || base.m_currPipeLineCtx.m_isTaskResume));
        }

        /// <summary>
        /// Collects the paths of every region resource so the region dropdown can show any region
        /// without loading on demand.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            GuildUIHelper.GetAllRegionResources(resPathList);
            return resPathList;
        }

        /// <summary>
        /// Looks the data up through the player context on each access, so each handler sees the
        /// latest cached alliance data. It assumes the guild block exists, which
        /// PrepareForStartOrResume checks before the task starts.
        /// </summary>
        private AllianceInfo AllianceInfo
        {
            get
            {
                return (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild().GetAllianceInfo();
            }
        }

        /// <summary>
        /// Casts the first built controller to the main controller and wires every button to a
        /// handler by field name. The two yes buttons share one handler and the two no buttons
        /// share another; the costed variants behave exactly like the plain ones here.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (this.m_uiCtrlArray == null)
            {
                return;
            }
            this.m_mainCtrl = (this.m_uiCtrlArray[0] as AllianceManagerUIController);
            if (this.m_mainCtrl == null)
            {
                // A missing main controller is treated as fatal, because every handler and
                // UpdateView dereference it.
                throw new Exception("AllianceInfoUITask m_mainCtrl == null");
            }

            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.SetButtonClickListener("m_closeButton", new Action<UIControllerBase>(this.OnCloseButtonClick));
                this.m_mainCtrl.SetButtonClickListener("m_backButton", new Action<UIControllerBase>(this.OnBackButtonClick));
                this.m_mainCtrl.SetButtonClickListener("m_changeNameBtn", new Action<UIControllerBase>(this.OnChangeNameClick));
                this.m_mainCtrl.SetButtonClickListener("m_changeRegionBtn", new Action<UIControllerBase>(this.OnChangeRegionClick));
                this.m_mainCtrl.SetButtonClickListener("m_changeAnnouncementBtn", new Action<UIControllerBase>(this.OnChangeAnnouncementClick));
                this.m_mainCtrl.SetButtonClickListener("m_changeLogoBtn", new Action<UIControllerBase>(this.OnChangeLogoClick));
                this.m_mainCtrl.SetButtonClickListener("m_dismissBtn", new Action<UIControllerBase>(this.OnDismissClick));
                this.m_mainCtrl.SetButtonClickListener("m_quitBtn", new Action<UIControllerBase>(this.OnQuitClick));
                this.m_mainCtrl.SetButtonClickListener("m_sendMailBtn", new Action<UIControllerBase>(this.OnSendMailClick));
                this.m_mainCtrl.SetButtonClickListener("m_noBtn", new Action<UIControllerBase>(this.OnCloseEditorClick));
                this.m_mainCtrl.SetButtonClickListener("m_costedNoBtn", new Action<UIControllerBase>(this.OnCloseEditorClick));
                this.m_mainCtrl.SetButtonClickListener("m_yesBtn", new Action<UIControllerBase>(this.OnConfirmEditorClick));
                this.m_mainCtrl.SetButtonClickListener("m_costedYesBtn", new Action<UIControllerBase>(this.OnConfirmEditorClick));
                this.m_mainCtrl.ClearAllEvents();
            }
        }

        /// <summary>
        /// Clears the same thirteen button names that InitAllUIControllers wired, then calls
        /// ClearAllEvents as the init path does. It requires m_mainCtrl to be non-null.
        /// </summary>
        protected void UnregisterEvents()
        {
            this.m_mainCtrl.SetButtonClickListener("m_closeButton", null);
            this.m_mainCtrl.SetButtonClickListener("m_backButton", null);
            this.m_mainCtrl.SetButtonClickListener("m_changeNameBtn", null);
            this.m_mainCtrl.SetButtonClickListener("m_changeRegionBtn", null);
            this.m_mainCtrl.SetButtonClickListener("m_changeAnnouncementBtn", null);
            this.m_mainCtrl.SetButtonClickListener("m_dismissBtn", null);
            this.m_mainCtrl.SetButtonClickListener("m_quitBtn", null);
            this.m_mainCtrl.SetButtonClickListener("m_changeLogoBtn", null);
            this.m_mainCtrl.SetButtonClickListener("m_sendMailBtn", null);
            this.m_mainCtrl.SetButtonClickListener("m_noBtn", null);
            this.m_mainCtrl.SetButtonClickListener("m_costedNoBtn", null);
            this.m_mainCtrl.SetButtonClickListener("m_yesBtn", null);
            this.m_mainCtrl.SetButtonClickListener("m_costedYesBtn", null);
            this.m_mainCtrl.ClearAllEvents();
        }

        /// <summary>
        /// With no cached alliance info the screen simply closes.
        /// </summary>
        protected override void UpdateView()
        {
            if (this.AllianceInfo != null)
            {
                ProjectXPlayerContext pXCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                // Handles a player who is no longer in the alliance being shown: the cached info's
                // id differs from the guild block's current alliance id. A tip is shown and the
                // screen returns to the previous task instead of drawing stale data.
                if (pXCtx == null || pXCtx.GetLBGuild() == null || pXCtx.GetLBGuild().GetAllianceId() != AllianceInfo.m_allianceId)
                {
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CannotViewMemberForNotInAMember));
                    this.Close();
                    return;
                }

                // On the first open and on resume, the effects run in series: the subpanel root
                // closes first, then the main state opens. The screen therefore appears with no
                // edit panel left showing.
                if (this.m_currPipeLineCtx.m_isInitPipeLine ||
                (this.m_currPipeLineCtx.m_isTaskResume))
                {
                    m_mainCtrl.m_languageTypeController.UpdateResDict(this.m_dynamicResCacheDict);
                    UIPlayingEffectInfo mainStateEffectInfo = this.m_mainCtrl.GetMainStateEffectInfo(true);
                    CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, new UIPlayingEffectInfo[] { this.m_mainCtrl.OpenCloseSubpanelRoot(false, true), mainStateEffectInfo });
                    base.PlayUIProcess(process, true, null, false);
                }
                // Each mask is shown when its action is not allowed. The dismiss mask hides only
                // for players allowed to dismiss.
                m_mainCtrl.m_dismissBtnMask.SetActive(!AllianceHelper.CanOperateDismiss(AllianceInfo));
                // Players allowed to dismiss may not quit, so quit is masked for them as well as
                // for players lacking join/leave permission. For example, a player with both
                // permissions still sees quit masked, which matches the transfer-leader tip in
                // OnQuitClick.
                m_mainCtrl.m_quitBtnMask.SetActive(!AllianceHelper.CanOperateJoinLeaveAlliance() || AllianceHelper.CanOperateDismiss(AllianceInfo));
                m_mainCtrl.m_changeNameBtnMask.SetActive(!AllianceHelper.CanOperateInfoEdit(AllianceInfo));
                m_mainCtrl.m_changeLogoBtnMask.SetActive(!AllianceHelper.CanOperateInfoEdit(AllianceInfo));
                m_mainCtrl.m_changeAnnouncementBtnMask.SetActive(!AllianceHelper.CanOperateInfoEdit(AllianceInfo));
                m_mainCtrl.m_changeRegionBtnMask.SetActive(!AllianceHelper.CanOperateInfoEdit(AllianceInfo));
                m_mainCtrl.m_sendMailBtnMask.SetActive(!AllianceHelper.CanOperateMailSend(AllianceInfo));

            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Permission is checked again at click time because masks only cover the buttons visually.
        /// </summary>
        private void OnChangeNameClick(UIControllerBase ctrl)
        {
            if (!AllianceHelper.CanOperateInfoEdit(AllianceInfo))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LessAllianceOperationPermission));
                return;
            }
            // Falls back to m_mainCtrl when the sender is not the main controller type, so the
            // subpanel always opens on a real controller.
            AllianceManagerUIController controller = (ctrl as AllianceManagerUIController) ?? this.m_mainCtrl;
            controller.m_subpanelStateController.SetToUIStateExtra(ModificationName, false, true, null);
            controller.m_subpanelRootStateController.SetToUIStateExtra(ShowStr, false, true, null);
            // Records the pending action so that OnConfirmEditorClick knows which request a yes
            // click should send.
            controller.m_activeAction = AllianceManagerUIController.DoingAction.ChangeName;
            // Resets the editor inputs from the current basic info before the user edits them.
            controller.ResetAllianceInfo(AllianceInfo.m_basicInfo);
            controller.SetChangeNameCost(ChangeNameCost);
        }

        /// <summary>
        /// Same flow as the name change: check permission, show the ModificationRegion subpanel,
        /// record ChangeRegion and reset the inputs. No cost is set for this action.
        /// </summary>
        private void OnChangeRegionClick(UIControllerBase ctrl)
        {
            if (!AllianceHelper.CanOperateInfoEdit(AllianceInfo))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LessAllianceOperationPermission));
                return;
            }
            AllianceManagerUIController controller = (ctrl as AllianceManagerUIController) ?? this.m_mainCtrl;
            controller.m_subpanelStateController.SetToUIStateExtra(ModificationRegion, false, true, null);
            controller.m_subpanelRootStateController.SetToUIStateExtra(ShowStr, false, true, null);
            controller.m_activeAction = AllianceManagerUIController.DoingAction.ChangeRegion;
            controller.ResetAllianceInfo(AllianceInfo.m_basicInfo);
        }

        /// <summary>
        /// Same flow again for the announcement subpanel, recording ChangeAnnouncement.
        /// </summary>
        private void OnChangeAnnouncementClick(UIControllerBase ctrl)
        {
            if (!AllianceHelper.CanOperateInfoEdit(AllianceInfo))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LessAllianceOperationPermission));
                return;
            }
            AllianceManagerUIController controller = (ctrl as AllianceManagerUIController) ?? this.m_mainCtrl;
            controller.m_subpanelStateController.SetToUIStateExtra(ModificationAnnouncement, false, true, null);
            controller.m_subpanelRootStateController.SetToUIStateExtra(ShowStr, false, true, null);
            controller.m_activeAction = AllianceManagerUIController.DoingAction.ChangeAnnouncement;
            controller.ResetAllianceInfo(AllianceInfo.m_basicInfo);
        }

        /// <summary>
        /// Does not use the subpanel. It seeds a logo from the alliance's current background,
        /// painting and colour ids and opens the separate logo editor task with the guild trade
        /// money cost.
        /// </summary>
        private void OnChangeLogoClick(UIControllerBase ctrl)
        {
            if (!AllianceHelper.CanOperateInfoEdit(AllianceInfo))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LessAllianceOperationPermission));
                return;
            }
            AllianceLogoInfo currLogoInfo = AllianceInfo.m_basicInfo.m_logoInfo;
            LogoHelper.LogoInfo logo = new LogoHelper.LogoInfo
            {
                Type = LogoHelper.LogoUsageType.Alliance,
                BgId = LogoInfoExt.GetBgId(currLogoInfo),
                BgColorId = LogoInfoExt.GetBgColor(currLogoInfo),
                PaintingId = LogoInfoExt.GetPaintingId(currLogoInfo),
                PaintingColorId = LogoInfoExt.GetPaintingColor(currLogoInfo),
            };
            LogoHelper.CostButtonInfo costInfo = new LogoHelper.CostButtonInfo
            {
                CurrencyType = CommonUIUtil.CostCurrencyType.GuildTradeMoney,
                Cost = ChangeLogoCost
            };
            // Pausing before the editor starts turns blur off. OnResume later re-pushes this layer
            // when the editor returns.
            this.Pause();
            GuildLogoEditorUITask.StartTask(this.m_currIntent, logo, costInfo, () =>
            {
                // The editor's confirm callback sends the logo built here. A nonzero result code
                // is shown through the error-code tip, and success shows nothing from this
                // handler.
                LogoSetReqNetworkTask.Start(logo, (result) =>
                {
                    if (result != 0)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    }
                });
            }, null);
        }

        /// <summary>
        /// Only opens the dismiss confirmation subpanel and records the action. The dismiss request
        /// itself is sent from OnConfirmEditorClick.
        /// </summary>
        private void OnDismissClick(UIControllerBase ctrl)
        {
            if (!AllianceHelper.CanOperateDismiss(AllianceInfo))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LessAllianceOperationPermission));
                return;
            }
            AllianceManagerUIController controller = (ctrl as AllianceManagerUIController) ?? this.m_mainCtrl;
            controller.m_subpanelStateController.SetToUIStateExtra(Dismiss, false, true, null);
            controller.m_subpanelRootStateController.SetToUIStateExtra(ShowStr, false, true, null);
            controller.m_activeAction = AllianceManagerUIController.DoingAction.Dismiss;
        }
        /// <summary>
        /// Checks run in order and stop at the first failure: leave permission, then leadership (a
        /// player who can dismiss must transfer leadership first), then station presence. Station
        /// presence also offers a box to enter a station. Only after all checks pass is a confirm
        /// box shown with the alliance name formatted into the message.
        /// </summary>
        private void OnQuitClick(UIControllerBase ctrl)
        {
            if (!AllianceHelper.CanOperateJoinLeaveAlliance())
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LessAllianceOperationPermission));
                return;
            }
            if (AllianceHelper.CanOperateDismiss(AllianceInfo))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MustTransferLeaderToOther));
                return;
            }
            if (!(GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBStationContext().IsInSpaceStation())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_OnlyInStationCanOperate);
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(false, true, null);
                return;
            }
            MsgBoxUITask.ShowMsgBox(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ConfirmQuitAlliance), AllianceInfo.m_basicInfo.m_name), () =>
            {
                // The quit tip, the cache clear and the return to the basic screen happen only
                // when the server accepts the request.
                AllianceLeaveReqNetworkTask.StartTask(res =>
                {
                    if (!res)
                    {
                        return;
                    }
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AllianceQuited));
                    AllianceInfoDataDict.ClearAllianceInfo();
                    // Alliance data is cleared before returning so this screen cannot reopen on
                    // stale data. Once back at the basic screen, the guild manager opens in
                    // ModeInfo if the player still has a guild id above zero.
                    CommonUITaskHelper.ReturnToBasicUITask(isSuccess =>
                    {
                        if (isSuccess)
                        {
                            ProjectXPlayerContext pXCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                            if (pXCtx != null)
                            {
                                uint guildId = pXCtx.GetLBGuild().GetGuildId();
                                if (guildId > 0)
                                {
                                    GuildManagerUITask.StartGuildManagerUITaskWithPrepare(guildId, null, "ModeInfo", null, null, true, null);
                                }
                            }
                        }
                    });
                });
            }, null);
        }
        /// <summary>
        /// Pauses this task before opening the mail screen in alliance-send mode, so returning from
        /// mail goes through OnResume.
        /// </summary>
        private void OnSendMailClick(UIControllerBase ctrl)
        {
            if (AllianceHelper.CanOperateMailSend(AllianceInfo))
            {
                this.Pause();
                MailUITask.StartTask(this.m_currIntent, MailUITask.Mode.SendAlliance, null, null);
            }
            else
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LessAllianceOperationPermission));
            }
        }

        /// <summary>
        /// Hides the subpanel root and resets the action to None. A later yes click then falls into
        /// the default branch and does nothing.
        /// </summary>
        private void OnCloseEditorClick(UIControllerBase ctrl)
        {
            AllianceManagerUIController controller = (ctrl as AllianceManagerUIController) ?? this.m_mainCtrl;
            controller.m_subpanelRootStateController.SetToUIStateExtra(CloseStr, false, true, null);
            controller.m_activeAction = AllianceManagerUIController.DoingAction.None;
        }

        /// <summary>
        /// Dispatches on the pending action. Each branch checks permission again, because it may
        /// have changed while the subpanel was open. When the permission check or the request
        /// fails, the subpanel stays open and the action is kept, so the user can retry.
        /// </summary>
        private void OnConfirmEditorClick(UIControllerBase ctrl)
        {
            AllianceManagerUIController control = (ctrl as AllianceManagerUIController) ?? this.m_mainCtrl;
            switch (control.m_activeAction)
            {
                case AllianceManagerUIController.DoingAction.ChangeName:
                    {
                        if (AllianceHelper.CanOperateInfoEdit(AllianceInfo))
                        {
                            AllianceNameSetReqNetworkTask.StartTask(control.GetNameInput(), res =>
                            {
                                if (res)
                                {
                                    control.m_subpanelRootStateController.SetToUIStateExtra(CloseStr, false, true, null);
                                    control.m_activeAction = AllianceManagerUIController.DoingAction.None;
                                }
                            });
                        }
                        break;
                    }
                case AllianceManagerUIController.DoingAction.ChangeAnnouncement:
                    {
                        if (AllianceHelper.CanOperateInfoEdit(AllianceInfo))
                        {
                            // The request carries both region and announcement. This branch keeps
                            // the current language type and sends the new announcement text.
                            AllianceSetRegionAndAnnouncementReqNetworkTask.StartTask((int)AllianceInfo.m_basicInfo.m_languageType, control.GetAnnouncementInput(), res =>
                            {
                                if (res)
                                {
                                    control.m_subpanelRootStateController.SetToUIStateExtra(CloseStr, false, true, null);
                                    control.m_activeAction = AllianceManagerUIController.DoingAction.None;
                                }
                            });
                        }
                        break;
                    }
                case AllianceManagerUIController.DoingAction.ChangeRegion:
                    {
                        if (AllianceHelper.CanOperateInfoEdit(AllianceInfo))
                        {
                            // The mirror case: it sends the language picked in the dropdown
                            // together with the unchanged current announcement. For example,
                            // changing only the region leaves the announcement text exactly as
                            // stored.
                            AllianceSetRegionAndAnnouncementReqNetworkTask.StartTask((int)control.GetModifiedLanguageType(), AllianceInfo.m_basicInfo.m_announcement, res =>
                            {
                                if (res)
                                {
                                    control.m_subpanelRootStateController.SetToUIStateExtra(CloseStr, false, true, null);
                                    control.m_activeAction = AllianceManagerUIController.DoingAction.None;
                                }
                            });
                        }
                        break;
                    }
                case AllianceManagerUIController.DoingAction.Dismiss:
                    {
                        if (AllianceHelper.CanOperateDismiss(AllianceInfo))
                        {
                            // On success the subpanel is not simply closed. The whole screen plays
                            // its closing effect, the cached alliance data is cleared, and control
                            // returns to the basic screen.
                            AllianceDismissReqNetworkTask.StartTask(AllianceInfo.m_allianceId, res =>
                            {
                                if (res)
                                {
                                    UIPlayingEffectInfo mainStateEffectInfo = this.m_mainCtrl.GetMainStateEffectInfo(false);
                                    CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { mainStateEffectInfo, this.m_mainCtrl.OpenCloseSubpanelRoot(false, false) });
                                    this.PlayUIProcess(process, true, delegate (UIProcess proc, bool bo)
                                    {
                                        AllianceInfoDataDict.ClearAllianceInfo();
                                        CommonUITaskHelper.ReturnToBasicUITask(null);
                                    }, false);
                                }
                            });
                        }
                        break;
                    }
                // Reached when the pending action is None, so a yes click with no open editor does
                // nothing.
                default:
                    break;
            }
        }

        /// <summary>
        /// Unlike the back button, closing clears the cached alliance data and returns to the basic
        /// screen rather than to the previous task.
        /// </summary>
        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            // Clicks are ignored while IsUIInputEnable is false.
            if (!this.IsUIInputEnable)
            {
                return;
            }
            UIPlayingEffectInfo mainStateEffectInfo = this.m_mainCtrl.GetMainStateEffectInfo(false);
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { mainStateEffectInfo, this.m_mainCtrl.OpenCloseSubpanelRoot(false, false) });
            this.PlayUIProcess(process, true, delegate (UIProcess proc, bool bo)
            {
                AllianceInfoDataDict.ClearAllianceInfo();
                CommonUITaskHelper.ReturnToBasicUITask(null);
            }, false);
        }

        /// <summary>
        /// Returns to the task that opened this one, through Close.
        /// </summary>
        private void OnBackButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }
            this.Close();
        }

        /// <summary>
        /// Plays the closing effect first, and only in its completion callback pauses this task and
        /// returns to the stored previous intent. If the current intent is not returnable, the task
        /// ends up paused without returning anywhere.
        /// </summary>
        private void Close()
        {
            UIPlayingEffectInfo mainStateEffectInfo = this.m_mainCtrl.GetMainStateEffectInfo(false);
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { mainStateEffectInfo, this.m_mainCtrl.OpenCloseSubpanelRoot(false, false) });
            this.PlayUIProcess(process, true, delegate (UIProcess proc, bool bo)
            {
                this.Pause();
                UIIntentReturnable m_currIntent = this.m_currIntent as UIIntentReturnable;
                if (m_currIntent != null)
                {
                    UIManager.Instance.ReturnUITask(m_currIntent.PrevTaskIntent, null);
                }
            }, false);
        }

        /// <summary>
        /// Gives the base class the descriptors built in the constructor.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }
    }
}

/*
 * Drives the team overview screen: it builds display data for the local player and every other
 * team member, loads their icons, and hands both to a single TeamMainUIController for drawing.
 * Start and resume subscribe to team join and leave notifications, and each notification reruns
 * the update pipeline so the lists are rebuilt. In that pipeline, UpdateDataCache fills
 * m_selfUIInfo and m_otherUIInfoList, CollectAllDynamicResForLoad reads them to gather icon paths,
 * and UpdateView pushes the data and loaded resources into the controller. Most button handlers
 * first play the hide effect through SetMainWindowState, then pause this task and open another one
 * with a returnable intent, so returning resumes this task.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Protocol;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// UI task for the team screen; it also serves as the strike source that CommonStrikeUtil calls
    /// back into while approaching a team member.
    /// </summary>
    public class TeamMainUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        /// <summary>
        /// Declares one UI layer and one controller. The controller's m_attachLayerName must equal
        /// the layer's m_layerName, and "./" attaches it at the layer prefab's root.
        /// </summary>
        public TeamMainUITask(string name)
            : base(name)
        {
            m_layerDescArray = new UITaskBase.LayerDesc[]
            {
                new UITaskBase.LayerDesc()
                {
                    m_layerName = "TeamMainUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Team/TeamMainUIPrefab.prefab",
                    m_isUILayer = true,
                }
            };

            m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
            {
                new UITaskBase.UIControllerDesc()
                {
                    m_attachLayerName = "TeamMainUILayer",
                    m_attachPath = @"./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TeamMainUIController"),
                    m_ctrlName = "TeamMainUIController",
                }
            };
        }

        /// <summary>
        /// Registers the only mode this task knows. The switches in UpdateDataCache,
        /// CollectAllDynamicResForLoad and UpdateView compare m_currMode against the same literal,
        /// so the string has to match in all four places.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            RegisterModesDefine(m_teamMainUITaskModeNormal);
        }

        /// <summary>
        /// The pipeline context is fetched only here and is reused by OnResume, so resuming depends
        /// on an earlier start. Setting the init-window mask makes UpdateView play the show effect
        /// on this first pass.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();
            m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);

            // 手工添加事件监听：已经报名的成员数变化；队员变化
            PlayerCtx.EventOnTeamMemberAddNtf += OnTeamMemberAddNtf;
            PlayerCtx.EventOnTeamMemberLeaveNtf += OnTeamMemberLeaveNtf;

            SceneManager.Instance.Enable3DLayerBlur(true);

            // The returned bool and onPipelineEnd are passed on from the base pipeline unchanged.
            return StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        /// <summary>
        /// Runs when a task opened with a returnable intent returns here. It subscribes again to
        /// the team events that OnPause removed and sets the mask again so the window animates back
        /// in.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);

            // 手工添加事件监听：已经报名的成员数变化；队员变化
            PlayerCtx.EventOnTeamMemberAddNtf += OnTeamMemberAddNtf;
            PlayerCtx.EventOnTeamMemberLeaveNtf += OnTeamMemberLeaveNtf;

            // The intent that is returned to may carry a background manager. It is told to
            // re-enter under TaskName, which balances the OnLeaveBackground call in the solar
            // system handler.
            if (intent is UIIntentCustom)
            {
                m_backgroundManager = (intent as UIIntentCustom).GetClassParam<IUIBackgroundManager>(ParamKeyBackgroundManager);
                if (m_backgroundManager != null)
                {
                    m_backgroundManager.OnReEnterBackground(TaskName);
                }
            }

            // While another task had the screen, this task's layer may have left the scene stack,
            // so it is pushed back before the view updates.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            SceneManager.Instance.Enable3DLayerBlur(true);

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Removes the team listeners so that a paused task does not refresh in response to member
        /// changes, and turns off the 3D blur that start and resume turn on.
        /// </summary>
        protected override void OnPause()
        {
            PlayerCtx.EventOnTeamMemberAddNtf -= OnTeamMemberAddNtf;
            PlayerCtx.EventOnTeamMemberLeaveNtf -= OnTeamMemberLeaveNtf;

            SceneManager.Instance.Enable3DLayerBlur(false);

            base.OnPause();
        }

        /// <summary>
        /// Clears the controller before the base stop. Unsubscribing also happens here, for the
        /// case where the task stops without passing through OnPause.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }

            // 放在OnStop，避免OnPause和OnResume被调用时丢失事件监听
            if (PlayerCtx != null)
            {
                PlayerCtx.EventOnTeamMemberAddNtf -= OnTeamMemberAddNtf;
                PlayerCtx.EventOnTeamMemberLeaveNtf -= OnTeamMemberLeaveNtf;
            }

            SceneManager.Instance.Enable3DLayerBlur(false);

            base.OnStop();
        }

        /// <summary>
        /// Always true, so every pipeline run, including those triggered by team notifications,
        /// rebuilds the member data from scratch.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }
        
        /// <summary>
        /// Clears the old data first, so a mode other than Normal ends with a null self entry and
        /// an empty other-member list.
        /// </summary>
        protected override void UpdateDataCache()
        {
            UpdateDataCahce_ClearBeforeUpdate();

            // Read again on each update, so whatever manager the current intent carries replaces
            // the stored one.
            if (m_currIntent is UIIntentCustom)
            {
                m_backgroundManager = (m_currIntent as UIIntentCustom).GetClassParam<IUIBackgroundManager>(ParamKeyBackgroundManager);
            }

            switch (m_currMode)
            {
                case "TeamMainUITaskMode_Normal":
                    {
                        UpdateDataCache_NormalMode();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Resets the cache. The list is cleared in place rather than replaced, so it is never
        /// null.
        /// </summary>
        protected void UpdateDataCahce_ClearBeforeUpdate()
        {
            m_selfUIInfo = null;
            m_otherUIInfoList.Clear();
        }

        /// <summary>
        /// Builds the self entry from the player context and one entry for each other member. For
        /// example, a team of three that includes the local player produces two entries in
        /// m_otherUIInfoList. ToArray takes a snapshot, so the loop works on a copy of the team
        /// list.
        /// </summary>
        protected void UpdateDataCache_NormalMode()
        {
            m_selfUIInfo = CreateSelfTeamMemberUIInfo();

            TeamMemberInfo[] teamMemberInfoArray = LbTeamClient.GetTeamMemberList().ToArray();
            foreach (TeamMemberInfo info in teamMemberInfoArray)
            {
                // The local player is matched by game user id and shown only through m_selfUIInfo,
                // never in the other-member list.
                if (info.m_playerGameUserId == PlayerCtx.m_gameUserId)
                {
                    continue;
                }

                m_otherUIInfoList.Add(CreateTeamMemberUIInfo(info));
            }
        }

        /// <summary>
        /// Always true, so CollectAllDynamicResForLoad runs on every pipeline pass and picks up
        /// icons for members who just joined.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Gathers every sprite path the view needs in Normal mode. Any other mode returns an empty
        /// list, and nothing is loaded.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList = new List<string>();

            switch (m_currMode)
            {
                case "TeamMainUITaskMode_Normal":
                    {
                        StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
                        CollectAllDynamicResForLoad_AllTeamMemberRes(resList);
                        NpcUIHelper.CollectProfessionTypeIconResPath(resList);
                        // The error icon is always loaded, whatever the member data contains.
                        resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_Item_Error.png@Icon_Item_Error");
                    }
                    break;
                default:
                    break;

            }
            return resList;
        }

        /// <summary>
        /// Reads m_selfUIInfo without a null check, so it depends on UpdateDataCache_NormalMode
        /// having built the self entry in the same pass. Paths that are null or empty are skipped;
        /// this covers ship fields left unset for anyone not in space and character icons without
        /// config. The Contains check adds each path once: if two members fly the same ship config,
        /// its icon path appears once in the list.
        /// </summary>
        protected void CollectAllDynamicResForLoad_AllTeamMemberRes(List<string> resList)
        {
            if (!string.IsNullOrEmpty(m_selfUIInfo.m_characterIconPath) && !resList.Contains(m_selfUIInfo.m_characterIconPath))
            {
                resList.Add(m_selfUIInfo.m_characterIconPath);
            }
            if (!string.IsNullOrEmpty(m_selfUIInfo.m_shipIconPath) && !resList.Contains(m_selfUIInfo.m_shipIconPath))
            {
                resList.Add(m_selfUIInfo.m_shipIconPath);
            }
            if (!string.IsNullOrEmpty(m_selfUIInfo.m_shipTypeIconPath) && !resList.Contains(m_selfUIInfo.m_shipTypeIconPath))
            {
                resList.Add(m_selfUIInfo.m_shipTypeIconPath);
            }
            if (!string.IsNullOrEmpty(m_selfUIInfo.m_shipBgIconPath) && !resList.Contains(m_selfUIInfo.m_shipBgIconPath))
            {
                resList.Add(m_selfUIInfo.m_shipBgIconPath);
            }

            // Runs the same four checks for each other member, in list order.
            foreach (var otherUIInfo in m_otherUIInfoList)
            {
                if (!string.IsNullOrEmpty(otherUIInfo.m_characterIconPath) && !resList.Contains(otherUIInfo.m_characterIconPath))
                {
                    resList.Add(otherUIInfo.m_characterIconPath);
                }
                if (!string.IsNullOrEmpty(otherUIInfo.m_shipIconPath) && !resList.Contains(otherUIInfo.m_shipIconPath))
                {
                    resList.Add(otherUIInfo.m_shipIconPath);
                }
                if (!string.IsNullOrEmpty(otherUIInfo.m_shipTypeIconPath) && !resList.Contains(otherUIInfo.m_shipTypeIconPath))
                {
                    resList.Add(otherUIInfo.m_shipTypeIconPath);
                }
                if (!string.IsNullOrEmpty(otherUIInfo.m_shipBgIconPath) && !resList.Contains(otherUIInfo.m_shipBgIconPath))
                {
                    resList.Add(otherUIInfo.m_shipBgIconPath);
                }
            }
        }

        /// <summary>
        /// Only one controller descriptor exists, so index 0 is the TeamMainUIController. If the
        /// cast fails, m_mainCtrl stays null and no button events are connected.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as TeamMainUIController;

                if (m_mainCtrl != null)
                {
                    m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
                    m_mainCtrl.EventOnInviteButtonClick += OnInviteButtonClick;
                    m_mainCtrl.EventOnLeaveTeamButtonClick += OnLeaveTeamButtonClick;
                    m_mainCtrl.EventOnTeamStarfieldInfoButtonClick += OnTeamStarfieldInfoButtonClick;

                    m_mainCtrl.EventOnTeamMemberInfoUICharacterInfoButtonClick += OnTeamMemberInfoUI_CharacterIconButtonClick;
                    m_mainCtrl.EventOnTeamMemberInfoUIMoveToPlayerPosButtonClick += OnTeamMemberInfoUI_MoveToTeamMemberButtonClick;
                    m_mainCtrl.EventOnTeamMemberInfoUIShipInfoButtonClick += OnTeamMemberInfoUI_ShipIconButtonClick;
                    m_mainCtrl.EventOnTeamMemberInfoUISolarSystemInfoButtonClick += OnTeamMemberInfoUI_SolarSystemInfoButtonClick;
                }
            }
        }

        /// <summary>
        /// Fills the controller from the cached data and m_dynamicResCacheDict, which holds the
        /// resources loaded from CollectAllDynamicResForLoad's list. The starfield name is looked
        /// up from the player's current solar system.
        /// </summary>
        protected override void UpdateView()
        {
            switch (m_currMode)
            {
                case "TeamMainUITaskMode_Normal":
                    {
                        GDBStarfieldsInfo starfieldInfo = PlayerCtx.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(PlayerCtx.CurrSolarSystemId);
                        m_mainCtrl.SetStarfieldName(StarMapUIHelper.GetStarfieldName(starfieldInfo));

                        m_mainCtrl.UpdateSelfTeamMemberUIInfo(m_selfUIInfo, m_dynamicResCacheDict);
                        m_mainCtrl.UpdateOtherTeamMemberUIInfoList(m_otherUIInfoList, m_dynamicResCacheDict);
                    }
                    break;
                default:
                    break;
            }

            // The show effect plays only when this pass carries the init-window mask that OnStart
            // and OnResume set. Refreshes from team notifications add no mask here.
            if (m_currPipeLineCtx.IsNeedUpdate(m_initWindowFlagIndex))
            {
                SetMainWindowState();
            }
        }

        #region Event Handlers

        /// <summary>
        /// Starts an approach toward the selected member. CommonStrikeUtil calls back into
        /// BeforeChooseShipForStrike and OnStrikeEnd on this task.
        /// </summary>
        private void OnTeamMemberInfoUI_MoveToTeamMemberButtonClick(TeamMemberInfoItemUIController uiCtrl)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            // 接近目标人
            CommonStrikeUtil.StrikeForTeamMember(this, uiCtrl.m_teamMemberGameUserId);
        }

        /// <summary>
        /// For the self entry it opens the character screen directly and passes the background
        /// manager along. For another member it first checks that the member is still in the team,
        /// then requests observe data from the server and opens the character screen only once the
        /// request succeeds.
        /// </summary>
        private void OnTeamMemberInfoUI_CharacterIconButtonClick(TeamMemberInfoItemUIController uiCtrl)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (uiCtrl.m_isSelfInfoItemUI == true)
            {
                SetMainWindowState(false, () =>
                {
                    Pause();
                    // The returnable intent wraps m_currIntent, so closing the character screen
                    // returns to this task through OnResume.
                    UIIntentReturnable intentForCharacterInfoUITask = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", CharacterInfoUITask.CharacterUITaskMode_Self);
                    intentForCharacterInfoUITask.SetParam(TeamMainUITask.ParamKeyBackgroundManager, m_backgroundManager);
                    UIManager.Instance.StartUITask(intentForCharacterInfoUITask, true);
                });
            }
            else
            {
                // The member may have left since the list was drawn. In that case an error tip is
                // shown and nothing opens.
                var teamMemberInfo = LbTeamClient.GetTeamMemberByGameUserId(uiCtrl.m_teamMemberGameUserId);
                if (null == teamMemberInfo)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1258);
                    return;
                }

                CharactorObserveReqNetTas task = new CharactorObserveReqNetTas(uiCtrl.m_teamMemberGameUserId);
                // Runs when the network task stops. On a network error it returns without any tip,
                // on OK it shows the other player's info with the received ack, and on any other
                // result it shows a tip for that result code.
                task.EventOnStop += (Task returnTask) =>
                {
                    var scopeTask = returnTask as CharactorObserveReqNetTas;
                    if (scopeTask != null && scopeTask.IsNetworkError)
                    {
                        return;
                    }

                    if (scopeTask != null && scopeTask.m_ackResult == (int) ErrorCodes.OK)
                    {
                        SetMainWindowState(false, () =>
                        {
                            Pause();
                            CharactorObserverAck ackInfo = scopeTask.m_charactorObserverAckInfo;
                            UIIntentReturnable intentForCharacterInfoUITask =
                                new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", CharacterInfoUITask.CharacterUITaskMode_AnotherPlayer);
                            intentForCharacterInfoUITask.SetParam(CharacterInfoUITask.AnotherPlayerInfoParamName, ackInfo);
                            UIManager.Instance.StartUITask(intentForCharacterInfoUITask, true);
                        });
                    }
                    else if (scopeTask != null)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(scopeTask.m_ackResult);
                    }
                };

                task.Start();
            }
        }

        /// <summary>
        /// Shows item details for the clicked member's current ship. The three checks run in order:
        /// the member must still be in the team, the local player must be in space to inspect their
        /// own ship, and another member must have a non-zero ship config id.
        /// </summary>
        private void OnTeamMemberInfoUI_ShipIconButtonClick(TeamMemberInfoItemUIController uiCtrl)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            var teamMemberInfo = LbTeamClient.GetTeamMemberByGameUserId(uiCtrl.m_teamMemberGameUserId);
            if (null == teamMemberInfo)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1258);
                return;
            }

            if (uiCtrl.m_isSelfInfoItemUI == true && !PlayerCtx.GetLBCharacter().IsInSpace())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1259);
                return;
            }

            if (uiCtrl.m_isSelfInfoItemUI == false && teamMemberInfo.m_currShipConfigId == 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1260);
                return;
            }
            
            // Your own ship comes from the live SelfShip; another member's ship is only looked up
            // from config by id.
            var shipConfigInfo = uiCtrl.m_isSelfInfoItemUI ? PlayerCtx.SelfShip.ConfInfo : ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(teamMemberInfo.m_currShipConfigId);
            if (shipConfigInfo == null)
            {
                Debug.LogError("TeamMainUITask.OnTeamMemberInfoUI_ShipIconButtonClick failed!");
                return;
            }

            // Wraps the ship config in a store item so that the generic item detail screen can
            // display it.
            var fakeShip = new FakeLBStoreItem(shipConfigInfo, StoreItemType.StoreItemType_Ship);

            SetMainWindowState(false, () =>
            {
                Pause();
                ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(fakeShip, CurrentIntent);
            });
        }

        /// <summary>
        /// Unlike the other handlers, this one hides and pauses before validating. Every failure
        /// path therefore sends the player back to the previous task through the returnable intent
        /// instead of leaving this task paused.
        /// </summary>
        private void OnTeamMemberInfoUI_SolarSystemInfoButtonClick(TeamMemberInfoItemUIController uiCtrl)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }
            
            SetMainWindowState(false, () =>
            {
                Pause();
                var teamMemberInfo = PlayerCtx.GetLBTeamClient().GetTeamMemberByGameUserId(uiCtrl.m_teamMemberGameUserId);
                if (null == teamMemberInfo)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1258);
                    UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
                    if (intent != null)
                    {
                        UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                    }
                }
                else
                {
                    var functionOpenState = PlayerCtx.GetLBFunctionOpenState();
                    if (!functionOpenState.IsFunctionOpen(SystemFuncType.SystemFuncType_StarMap))
                    {
                        TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_StarMap);
                        UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
                        if (intent != null)
                        {
                            UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                        }
                    }
                    else
                    {
                        // Tells the background manager this task is leaving before the star map
                        // opens. OnResume later calls OnReEnterBackground on return.
                        if(m_backgroundManager != null)
                        {
                            m_backgroundManager.OnLeaveBackground(TaskName);
                        }

                        // If the member is in the player's own solar system, the solar system map
                        // opens. Otherwise the starfield map opens with the player's system and
                        // the member's system as the two ids, using the security-level brush.
                        if (PlayerCtx.CurrSolarSystemId == teamMemberInfo.m_currSolarSystemId)
                        {
                            StarMapManagerUITask.StartStarMapForSolarSystemUITask(StarMapManagerUITask.StarMapForSolarSystemMode_NormalMode, PlayerCtx.CurrSolarSystemId,
                                m_currIntent);
                        }
                        else
                        {
                            StarMapManagerUITask.StartStarMapForStarfieldUITask(m_currIntent, (int) StarMapMode.Normal, PlayerCtx.CurrSolarSystemId,
                                teamMemberInfo.m_currSolarSystemId,
                                GEBrushType.GEBrushType_SecurityLevel);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Hides the window, then pauses and returns to the task that opened this one. If the
        /// intent is not returnable, the task is left paused with no return requested.
        /// </summary>
        private void OnCloseButtonClick()
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            SetMainWindowState(false, () =>
            {
                Pause();

                UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
                if (intent != null)
                {
                    UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                }
            });
        }

        private void OnInviteButtonClick()
        {
            if (IsUIInputEnable == false)
            {
                return;
            }
        }

        /// <summary>
        /// Opens the leave confirmation window as a separate task. This task is not paused; it
        /// waits for the success event to close itself.
        /// </summary>
        private void OnLeaveTeamButtonClick()
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            var task = UIManager.Instance.StartUITask(new UIIntent("TeamLeaveWindowUITask")) as TeamLeaveWindowUITask;
            if (task != null)
            {
                task.EventOnTeamLeaveSuccessed += OnTeamLeaveSuccessed;
            }
        }

        /// <summary>
        /// Checks that the star map function is open before any animation, so a rejected click
        /// leaves the window visible. The starfield map opens with both system ids set to 0.
        /// </summary>
        private void OnTeamStarfieldInfoButtonClick()
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            var functionOpenState = PlayerCtx.GetLBFunctionOpenState();
            if (!functionOpenState.IsFunctionOpen(SystemFuncType.SystemFuncType_StarMap))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_StarMap);
                return;
            }

            SetMainWindowState(false, () =>
            {
                Pause();
                StarMapManagerUITask.StartStarMapForStarfieldUITask(m_currIntent, (int) StarMapMode.Normal, 0, 0, GEBrushType.GEBrushType_SecurityLevel);
            });
        }

        #endregion

        /// <summary>
        /// Builds a show or hide effect from the controller, plays it as a parallel process, and
        /// invokes action once it finishes. The callback ignores isOk, so action runs whether or
        /// not the process reports success. With no arguments it plays the show effect, which is
        /// how UpdateView uses it.
        /// </summary>
        void SetMainWindowState(bool isShow = true, System.Action action = null)
        {
            var mainWindonEffect = m_mainCtrl.CreatMainWondonEffectInfo(isShow);
            var showmainWinEffect = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, mainWindonEffect);
            PlayUIProcess(showmainWinEffect, true, (uiProcess, isOk) =>
            {
                if (action != null)
                {
                    action();
                }
            });
        }

        #region CommonStrikeUtil.IStrikeSrcUITask Impl

        /// <summary>
        /// Called by CommonStrikeUtil when an approach finishes. A failure leaves this task as it
        /// was. On success the task pauses, and it returns to the previous task only when the
        /// player is now in space.
        /// </summary>
        public void OnStrikeEnd(bool success)
        {
            if (success)
            {
                Pause();

                if (PlayerCtx.GetLBCharacter().IsInSpace())
                {
                    UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
                    if (intent != null)
                    {
                        UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                    }
                }
            }
        }

        /// <summary>
        /// Hides and pauses before ship selection, then hands this task's intent back with true so
        /// the strike flow can return here.
        /// </summary>
        public void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd)
        {
            SetMainWindowState(false, () =>
            {
                Pause();
                onEnd(CurrentIntent, true);
            });
        }

        public void BeforeEnterSpaceStationUITask(Action onEnd)
        {
        }

        #endregion

        #region Create UI info

        /// <summary>
        /// Both descriptor overrides return the arrays built in the constructor.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Builds the self entry from live player state. Ship fields are filled only when the
        /// character is in space, so docked players keep null ship paths, which the resource
        /// collector skips. The avatar config lookup result is used without a null check.
        /// </summary>
        private TeamMainUIController.TeamMemberUIItemInfo CreateSelfTeamMemberUIInfo()
        {
            TeamMainUIController.TeamMemberUIItemInfo uiInfo = new TeamMainUIController.TeamMemberUIItemInfo();

            var configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(PlayerCtx.m_avatarId);
            uiInfo.m_characterIconPath = CommonLogicUtil.GetSquareIconSpriteResFullPath(@"Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", configInfo.ResPath);
            uiInfo.m_professionIconPath = NpcUIHelper.GetNpcProfessionIconResPath(PlayerCtx.m_profession);
            uiInfo.m_gameUserId = PlayerCtx.m_gameUserId;
            uiInfo.m_characterLevel = PlayerCtx.GetLBCharacter().GetLevel();
            uiInfo.m_characterName = PlayerCtx.m_playerName;
            uiInfo.m_isInSpace = PlayerCtx.GetLBCharacter().IsInSpace();
            uiInfo.m_guildId = PlayerCtx.GetLBGuild().GetGuildId();
            uiInfo.m_guildCodeName = PlayerCtx.GetLBGuild().GetGuildCodeName();

            if (uiInfo.m_isInSpace)
            {
                var ship = PlayerCtx.SelfShip;
                uiInfo.m_shipIconPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Ship, ship.ConfInfo);
                uiInfo.m_shipName = ship.GetLBSpaceObject().GetName();
                uiInfo.m_shipRank = ship.ConfInfo.Rank;
                var configTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipTypeInfo((int)ship.ConfInfo.Type);
                var shipTypeName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configTypeInfo.NameStrKey);
                uiInfo.m_shipTypeName = shipTypeName;
                uiInfo.m_shipTypeIconPath = ClientStoreItemBaseHelper.GetShipTypeIconByShipType(ship.ConfInfo.Type);
                uiInfo.m_shipBgIconPath = StoreItemUIHelper.GetShipBGIconPathByFaction(ship.ConfInfo.GrandFaction);
            }

            uiInfo.m_solarSystemName = StarMapUIHelper.GetSolarSystemName(PlayerCtx.CurrSolarSystemInfo);

            return uiInfo;
        }

        /// <summary>
        /// Builds an entry for another member from the data the team client holds. A missing avatar
        /// config leaves the character icon path null, so no icon is loaded for that member.
        /// </summary>
        private TeamMainUIController.TeamMemberUIItemInfo CreateTeamMemberUIInfo(TeamMemberInfo info)
        {
            TeamMainUIController.TeamMemberUIItemInfo uiInfo = new TeamMainUIController.TeamMemberUIItemInfo();

            var configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(info.m_charAvatarId);
            if (null == configInfo)
            {
                uiInfo.m_characterIconPath = null;
            }
            else
            {
                uiInfo.m_characterIconPath = CommonLogicUtil.GetSquareIconSpriteResFullPath(@"Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", configInfo.ResPath);
            }

            uiInfo.m_professionIconPath = NpcUIHelper.GetNpcProfessionIconResPath(info.m_profession);
            uiInfo.m_gameUserId = info.m_playerGameUserId;
            uiInfo.m_characterLevel = info.m_charLevel;
            uiInfo.m_characterName = info.m_playerName;
            uiInfo.m_isInSpace = info.m_isInSpace;
            uiInfo.m_guildId = info.m_guildId;
            uiInfo.m_guildCodeName = info.m_guildCodeName;

            // The ship config is looked up by m_currShipConfigId, and its Type is then used for
            // the type name and the type icon.
            if (uiInfo.m_isInSpace)
            {
                var configShip = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(info.m_currShipConfigId);
                var configTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipTypeInfo((int)configShip.Type);
                uiInfo.m_shipIconPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Ship, configShip);
                var shipDefaultName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configShip.NameStrKey);
                // A custom ship name takes priority. For example, an empty m_shipName falls back
                // to the string-table name found by the config's NameStrKey.
                uiInfo.m_shipName = !string.IsNullOrEmpty(info.m_shipName) ? info.m_shipName : shipDefaultName;
                uiInfo.m_shipRank = configShip.Rank;
                var shipTypeName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configTypeInfo.NameStrKey);
                uiInfo.m_shipTypeName = shipTypeName;
                uiInfo.m_shipTypeIconPath = ClientStoreItemBaseHelper.GetShipTypeIconByShipType(configShip.Type);
                uiInfo.m_shipBgIconPath = StoreItemUIHelper.GetShipBGIconPathByFaction(configShip.GrandFaction);
            }

            // The solar system name is set only when GDB data exists for the member's system;
            // otherwise it stays unset.
            var gdbData = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(info.m_currSolarSystemId);
            if (gdbData != null)
            {
                uiInfo.m_solarSystemName = StarMapUIHelper.GetSolarSystemName(gdbData);
            }
            

            return uiInfo;
        }

        /// <summary>
        /// Raised by TeamLeaveWindowUITask after leaving succeeds. It hides this window and returns
        /// to the previous task, in the same way as the close button.
        /// </summary>
        private void OnTeamLeaveSuccessed()
        {
            SetMainWindowState(false, () =>
            {
                Pause();

                UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
                if (intent != null)
                {
                    UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                }
            });
        }

        /// <summary>
        /// Both team notifications ignore their arguments and simply rerun the full pipeline, which
        /// rebuilds the whole member list.
        /// </summary>
        void OnTeamMemberAddNtf(string gameUserId, string userName)
        {
            StartUpdatePipeLine();
        }

        void OnTeamMemberLeaveNtf(string gameUserId, string userName)
        {
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Read from GameManager on every access instead of being cached, so it reflects the
        /// current context. The result is null when the context is not a ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Fetched once from the player context, then cached in m_lbTeamClient for the lifetime of
        /// the task.
        /// </summary>
        private LogicBlockTeamClient LbTeamClient
        {
            get
            {
                if (m_lbTeamClient == null)
                {
                    m_lbTeamClient = PlayerCtx.GetLBTeamClient();
                }
                return m_lbTeamClient;
            }
        }

        /// <summary>
        /// Intent parameter key under which the background manager is passed between tasks.
        /// CharacterInfoUITask receives it under the same key.
        /// </summary>
        public const string ParamKeyBackgroundManager = "BackgroundManager";
        /// <summary>
        /// Identifies this task to the background manager in both the leave and the re-enter calls.
        /// </summary>
        public const string TaskName = "TeamMainUITask";

        public static string m_teamMainUITaskModeNormal = "TeamMainUITaskMode_Normal";

        private TeamMainUIController m_mainCtrl;
        private UITaskBase.LayerDesc[] m_layerDescArray;
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;

        private LogicBlockTeamClient m_lbTeamClient;

        /// <summary>
        /// Update-mask index that marks a pipeline pass needing the window show effect. It is set
        /// in OnStart and OnResume and tested in UpdateView.
        /// </summary>
        int m_initWindowFlagIndex = 0;

        /// <summary>
        /// Built in UpdateDataCache and read by both the resource collector and UpdateView. It is
        /// null between clearing and rebuilding.
        /// </summary>
        private TeamMainUIController.TeamMemberUIItemInfo m_selfUIInfo;
        private List<TeamMainUIController.TeamMemberUIItemInfo> m_otherUIInfoList = new List<TeamMainUIController.TeamMemberUIItemInfo>();

        /// <summary>
        /// Taken from the current or resumed intent, and passed on when opening the character
        /// screen for the self entry.
        /// </summary>
        private IUIBackgroundManager m_backgroundManager;

        #endregion
    }
}

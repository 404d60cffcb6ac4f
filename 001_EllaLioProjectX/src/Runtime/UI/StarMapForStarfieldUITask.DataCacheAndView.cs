/*
 * Drives the starfield star map screen through the UI task pipeline. InitAllUIControllers resolves
 * the two controllers, hands them cached materials and subscribes every task handler to their
 * events. Each refresh then runs UpdateDataCache to copy intent parameters and player state into
 * fields, and UpdateView to push the layers and build the map from those fields.
 * PostUpdateViewBeforeClearContext fires guide triggers and clears the saved camera state. The
 * handlers near the end gate themselves on IsUIInputEnable and drive the solar system pop menu,
 * the transition into a solar system map and pinch scaling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class StarMapForStarfieldUITask : UITaskBase
    {
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Controller slot 0 is read as the main star map controller and slot 1 as the button
            // window controller, so the prefab's controller array order must match these indices.
            if (this.m_uiCtrlArray.Length != 0)
            {
                this.m_mainCtrl = this.m_uiCtrlArray[0] as StarMapForStarfieldUIController;
                this.m_uiCtrl = this.m_uiCtrlArray[1] as StarMapForStarfieldButtonWndUIController;
                // The line material is declared outside the block below, but all five materials
                // are passed on inside it; any material missing from the dynamic resource cache is
                // passed as null.
                UnityEngine.Material starfieldLineMat = null;
                {//**START추加一些Mat。
                    UnityEngine.Object resGo;
                    if (this.m_dynamicResCacheDict.TryGetValue("Assets/GameProject/RuntimeAssets/UI/Material_ABS/StarfieldLineMat.mat", out resGo)) {
                        starfieldLineMat = resGo as UnityEngine.Material;
                    }
                    UnityEngine.Material starfieldPointMat = null;
                    if (this.m_dynamicResCacheDict.TryGetValue("Assets/GameProject/RuntimeAssets/UI/Material_ABS/StarfieldPointMat.mat", out resGo)) {
                        starfieldPointMat = resGo as UnityEngine.Material;
                    }
                    UnityEngine.Material starfieldNavigationLineMat = null;
                    if (this.m_dynamicResCacheDict.TryGetValue("Assets/GameProject/RuntimeAssets/UI/Material_ABS/StarfieldNavigationLineMat.mat", out resGo)) {
                        starfieldNavigationLineMat = resGo as UnityEngine.Material;
                    }
                    UnityEngine.Material startfieldGuildTerritoryMat = null;
                    // The guild territory and event point materials are looked up by the same
                    // cache key as the point material, so all three get the same cached object
                    // when it exists.
                    if (this.m_dynamicResCacheDict.TryGetValue("Assets/GameProject/RuntimeAssets/UI/Material_ABS/StarfieldPointMat.mat", out resGo)) {
                        startfieldGuildTerritoryMat = resGo as UnityEngine.Material;
                    }
                    UnityEngine.Material startfieldSSEventPointMat = null;
                    if (this.m_dynamicResCacheDict.TryGetValue("Assets/GameProject/RuntimeAssets/UI/Material_ABS/StarfieldPointMat.mat", out resGo)) {
                        startfieldSSEventPointMat = resGo as UnityEngine.Material;
                    }//**END**。
                    this.m_mainCtrl.SetStarMapDrawingRes(starfieldLineMat, starfieldPointMat, starfieldNavigationLineMat, startfieldGuildTerritoryMat, startfieldSSEventPointMat);
                }
                // Pop menu, gesture and close events from the main controller all route back into
                // this task; the close button and the button window's home button share
                // OnHomeButtonClick.
                this.m_mainCtrl.EventOnEmptyAreaClick += this.OnEmptyAreaClick;
                this.m_mainCtrl.EventOnSolarSystemNodeClick += this.OnSolarSystemSelected;
                this.m_mainCtrl.EventOnSolarSystemNode3DTouch += this.OnSolarSystem3DTouch;
                this.m_mainCtrl.EventOnSSNodePopMenu_DetailInfoButtonClick += this.OnSSNodePopMenu_DetailInfoButtonClick;
                this.m_mainCtrl.EventOnSSNodePopMenu_EnterStarMapForSSButtonClick += this.OnSSNodePopMenu_EnterStarMapForSSButtonClick;
                this.m_mainCtrl.EventOnSSNodePopMenu_TunnelJumpButtonClick += this.OnSSNodePopMenu_TunnelJumpButtonClick;
                this.m_mainCtrl.EventOnSSNodePopMenu_JumpButtonClick += this.OnSSNodePopMenu_JumpButtonClick;
                this.m_mainCtrl.EventOnSSNodePopMenu_BaseRedeployButtonClick += this.OnSSNodePopMenuBaseRedeployButtonClick;
                this.m_mainCtrl.EventOnTransformGestureScale += this.OnScreenScaleOperationHappend;
                this.m_mainCtrl.EventOnTransformGestureSlipping += this.OnScreenSlippingOperationHappend;
                this.m_mainCtrl.EventOnCloseButtonClick += this.OnHomeButtonClick;
                this.m_mainCtrl.EventOnStarMapItemLocationUIClick += this.OnStarMapItemLocationUIClick;
                this.m_mainCtrl.EventOnBaseRedeployInfoButtonClick += this.OnBaseRedeployInfoButtonClick;
                this.m_mainCtrl.m_brushInfoUICtrl.EventOnBrushTypeChanged += OnBrushTypeChanged;
                this.m_mainCtrl.EventOnDrawingSolarSystemListChanged += this.OnDrawingSolarSystemListChanged;
                this.m_uiCtrl.EventOnBackToPreviousStarMapButtonClick += this.OnBackToPreviousStarMapButtonClick;
                this.m_uiCtrl.EventOnSetUpButtonClick += this.OnSetUpButtonClick;
                this.m_uiCtrl.EventOnOrientationButtonClick += OnOrientationButtonClick;
                this.m_uiCtrl.EventOnHomeButtonClick += this.OnHomeButtonClick;
                this.m_uiCtrl.EventOnSSDetailInfoWnd_BackgroundClick += this.OnSSDetailInfoWnd_BackgroundClick;
                this.m_uiCtrl.EventOnSSDetailInfoWnd_EnterStarMapForSSButtonClick += this.OnSSDetailInfoWnd_EnterStarMapForSSButtonClick;
                this.m_uiCtrl.EventOnSSDetailInfoWnd_JumpButtonClick += this.OnSSDetailInfoWnd_JumpButtonClick;
                this.m_uiCtrl.EventOnOrientedTargetSelectWnd_CommanderButtonClick += this.OnOrientedTargetSelectWnd_CommanderButtonClick;
                this.m_uiCtrl.EventOnOrientedTargetSelectWnd_MotherShipButtonClick += this.OnOrientedTargetSelectWnd_MotherShipButtonClick;
                this.m_uiCtrl.EventOnOrientedTargetSelectWnd_GuildBaseButtonClick += this.OnOrientedTargetSelectWnd_GuildBaseButtonClick;
                this.m_uiCtrl.EventOnOrientedTargetSelectWnd_BackgroundButtonClick += this.OnOrientedTargetSelectWnd_BackgroundButtonClick;
                this.m_uiCtrl.EventOnSSDetailInfoWnd_SendToChatButtonClick += this.OnSSDetailInfoWnd_SendToChatButtonClick;
                // search
                this.m_mainCtrl.m_searchFieldUICtr.EventOnItemClicked += this.OnSearchItemClick;
                this.m_mainCtrl.m_searchFieldUICtr.EventOnSearchClicked += this.OnSearchButtonClick;
                this.m_mainCtrl.m_searchFieldUICtr.SearchListScrollViewClick.EventOnScrollViewDragBegin += this.OnScrollviewDragBegin;
                this.m_mainCtrl.m_searchFieldUICtr.SearchListScrollViewClick.EventOnScrollViewDragEnd += this.OnScrollviewDragEnd;
                // 菜单 tip
                this.m_mainCtrl.m_SSNodePopMenuCtrl.m_ScrollViewHandler.EventOnScrollViewDragBegin += this.OnScrollviewDragBegin;
                this.m_mainCtrl.m_SSNodePopMenuCtrl.m_ScrollViewHandler.EventOnScrollViewDragEnd += this.OnScrollviewDragEnd;
                // These are added alongside the handlers subscribed above, so an empty area tap, a
                // slide or a pinch runs both its own handler and ClearSearchScrollItem.
                this.m_mainCtrl.EventOnEmptyAreaClick += ClearSearchScrollItem;
                this.m_mainCtrl.EventOnTransformGestureSlipping += ClearSearchScrollItem;
                this.m_mainCtrl.EventOnTransformGestureScale += ClearSearchScrollItem;
            }
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Returning true makes the pipeline call UpdateDataCache on every refresh and not only
            // on the first show.
            return true;
        }

        protected override void UpdateDataCache()
        {
            // The intent is cast without a null check, and every step below dereferences it except
            // the location item step.
            var intent = this.m_currIntent as UIIntentCustom;
            // Brush type is cached first; the remaining steps each read their own intent parameter
            // or player state. The location item step reads the trade ship and hangar display
            // flags, which UpdateView sets at its end, so those flags reach this list only on a
            // later refresh.
            this.UpdateDataCache_BrushType(intent);
            this.UpdateDataCache_NavigationInfo(intent);
            this.UpdateDataCache_QuestInfo(intent);
            this.UpdateDataCache_OrientedSolarSystem(intent);
            this.UpdateDataCache_LocationUIItemInfo();
            this.UpdateDataCache_FadeIn(intent);
            this.UpdateDataCache_SaveFlag(intent);
            this.UpdateDataCache_RepeatableUserGuide(intent);
        }

        protected void UpdateDataCache_NavigationInfo(UIIntentCustom intent)
        {
            // Resetting to null first means no path is drawn unless the intent supplies a pair or
            // a navigation is running.
            this.m_navigationInfo = null;
            System.Object objValue;
            if (intent.TryGetParam(ParamKeyNavigationInfo, out objValue))
            {
                // An explicit intent pair (Key is the start system id, Value the end system id)
                // wins over live navigation, and it also clears the followed trade ship id.
                this.m_navigationInfo = (KeyValuePair<int, int>)objValue;
                this.m_followingTradeShipId = 0;
            }
            else if (this.PlayerCtx.GetLBNavigation().IsNavigationInProcess())
            {
                // Without an intent pair, a navigation that is in progress is shown using its own
                // start and end systems.
                this.m_navigationInfo = new KeyValuePair<int, int>(
                    this.PlayerCtx.GetLBNavigation().StartSolarSystemId,
                    this.PlayerCtx.GetLBNavigation().EndSolarSystemId);
            }
        }

        protected void UpdateDataCache_BrushType(UIIntentCustom intent)
        {
            this.m_brushType = this.GetBrushType(intent);
        }

        protected void UpdateDataCache_OrientedSolarSystem(UIIntentCustom intent)
        {
            // The oriented id resets on every update and is nonzero only when this intent carries
            // it; UpdateView writes 0 back into the intent after using it, so orientation happens
            // once.
            this.m_orientedSolarSystemId = 0;
            System.Object valueObj;
            if (intent.TryGetParam(ParamKeyOrientedSolarSystemId, out valueObj))
            {
                this.m_orientedSolarSystemId = (int)valueObj;
            }
        }

        protected void UpdateDataCache_QuestInfo(UIIntentCustom intent)
        {
            // Unlike the oriented id, the quest instance id is not reset when the parameter is
            // missing, so a previously selected quest stays selected across refreshes.
            System.Object valueObj;
            if (intent.TryGetParam(ParamKeyQuestInstaceId, out valueObj))
            {
                this.m_selQuestInstanceId = (int)valueObj;
            }
        }

        protected void UpdateDataCache_LocationUIItemInfo()
        {
            // The list is rebuilt from scratch each refresh, so stale location items never linger.
            this.m_locationUIInfoList.Clear();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                var starMapInfo = ctx.GetLBStarMapInfo();
                var itemInfoDict = new Dictionary<int, LogicBlockStarMapInfoClient.LocationItemInfo>();
                // The two display flags decide whether trade ship and flag ship hangar locations
                // are included in the calculated items.
                starMapInfo.CalcLocationItemInfos(itemInfoDict, this.m_shouldTradeShipDisplay, this.m_shouldFlagShipHangarDisplay);

                // The per-item dictionary is flattened into a list; list order follows the
                // dictionary's enumeration order.
                foreach (var kv in itemInfoDict)
                {
                    this.m_locationUIInfoList.Add(kv.Value);
                }
            }
        }

        protected void UpdateDataCache_FadeIn(UIIntentCustom intent)
        {
            // The fade-in length controls whether UpdateView plays the enter transition; it counts
            // as a fade only above 0.01 seconds.
            this.m_fadeInTimeLength = intent.GetStructParam<float>(ParamKeyFadeInEffectTimeLength);
        }

        protected void UpdateDataCache_SaveFlag(UIIntentCustom intent)
        {
            // Whether position and scale should be saved when paused is taken straight from the
            // intent.
            this.m_isNeedSavePosAndScale = intent.GetStructParam<bool>(ParamKeyNeedSavePosAndScaleWhenPause);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            // Resources are gathered only on the initial pipeline; later refreshes and resumes use
            // what is already in m_dynamicResCacheDict.
            if (this.m_currPipeLineCtx.m_isInitPipeLine)
            {
                // Logo
                StarMapUIHelper.GetStarfieldStarMapIconResPath(resPathList);

                // mineral icon
                StoreItemUIHelper.CollectMineralTypeIconResPath(resPathList);

                //bg
                var gdbGalaxyInfo = ConfigDataHelper.GDBDataLoader.GetGDBGalaxyInfo();
                // The color block template chosen by the galaxy info supplies the background mesh
                // and border line mesh paths; UpdateView looks them up in the cache under the same
                // full path form.
                var templateInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGEStarfieldColorBlockTemplateInfo(gdbGalaxyInfo.ColorBlockTemplateId);
                if (templateInfo != null)
                {
                    if (!string.IsNullOrEmpty(templateInfo.ColorBlockMeshResPath)&& !resPathList.Contains(templateInfo.ColorBlockMeshResPath))
                    {
                        // Only non-empty template paths are added, each converted to a full path
                        // under the runtime assets root.
                        resPathList.Add(CommonLogicUtil.GetOtherArtResFullPath("Assets/GameProject/RuntimeAssets/", templateInfo.ColorBlockMeshResPath));
                    }
                    if (!string.IsNullOrEmpty(templateInfo.BorderLineMeshResPath)&& !resPathList.Contains(templateInfo.BorderLineMeshResPath))
                    {
                        resPathList.Add(CommonLogicUtil.GetOtherArtResFullPath("Assets/GameProject/RuntimeAssets/", templateInfo.BorderLineMeshResPath));
                    }
                }

                // Every configured guild logo background and painting is preloaded so the guild
                // and alliance views can draw any guild emblem from the cache.
                var guildIconBGListDict = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildIconBGList();
                foreach (var kv in guildIconBGListDict) {
                    var BGResPath = GuildUIHelper.GetLogoResPathById(kv.Key, LogoHelper.LogoPositionType.BG, LogoHelper.LogoUsageType.Guild);
                    if (!string.IsNullOrEmpty(BGResPath)) {
                        resPathList.Add(BGResPath);
                    }
                }
                var guildIconPaintingListDict = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildIconPaintingList();
                foreach (var kv in guildIconPaintingListDict) {
                    string textureResPath = GuildUIHelper.GetLogoResPathById(kv.Key, LogoHelper.LogoPositionType.Painting, LogoHelper.LogoUsageType.Guild);
                    if (!string.IsNullOrEmpty(textureResPath)) {
                        resPathList.Add(textureResPath);
                    }
                }
            }
            return resPathList;
        }

        protected override void UpdateView()
        {
            // Each of the two layers is pushed only when it is not already in the stack, so
            // repeated refreshes do not push it twice.
            if(this.m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.m_layerArray[0]);
            }
            if (this.m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.m_layerArray[1]);
            }

            // The main controller needs the main layer's canvas and camera to place its UI.
            this.m_mainCtrl.SetUICanvas(((UISceneLayer)MainLayer).LayerCanvas);
            this.m_mainCtrl.SetUICamera(((UISceneLayer)MainLayer).LayerCamera);

            var intent = this.CurrentIntent as UIIntentCustom;
            // Tunnel display type defaults to 0 when there is no custom intent.
            this.m_mainCtrl.m_showTunnelType = intent == null ? 0 : intent.GetStructParam<int>(ParamKeyShowTunnelType);

            int completeSSId = 0;
            // When a quest is selected, its completion solar system is passed to the map; a quest
            // that is no longer processing gives 0.
            if (this.m_selQuestInstanceId != 0)
            {
                LBProcessingQuestBase quest = this.PlayerCtx.GetLBQuest().GetProcessingQuestByInstanceId(this.m_selQuestInstanceId);
                completeSSId = quest == null ? 0 : quest.GetCompleteSolarSystemId();
            }

            // For example, a length of 0.005 gives no fade while 0.5 plays the enter transition
            // below.
            bool isFadeIn = this.m_fadeInTimeLength > 0.01f;

            switch (this.m_currMode)
            {
                case StarMapForStarfieldMode_NormalMode:
                    {
                        int centerSolarSystemId = 0;
                        List<GDBSolarSystemSimpleInfo> path = null;
                        // The map centers on the navigation's end system; a path is searched only
                        // when start and end differ, so a zero-length navigation centers without
                        // drawing a route.
                        if (this.m_navigationInfo != null)
                        {
                            if (this.m_navigationInfo.Value.Key != this.m_navigationInfo.Value.Value)
                            {
                                path = this.PlayerCtx.GDBHelper.FindPath(this.m_navigationInfo.Value.Key, this.m_navigationInfo.Value.Value);
                            }
                            centerSolarSystemId = this.m_navigationInfo.Value.Value;
                        }
                        var gdbGalaxyInfo = ConfigDataHelper.GDBDataLoader.GetGDBGalaxyInfo();
                        var templateInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGEStarfieldColorBlockTemplateInfo(gdbGalaxyInfo.ColorBlockTemplateId);
                        string backgroundResPath = CommonLogicUtil.GetOtherArtResFullPath("Assets/GameProject/RuntimeAssets/", templateInfo.ColorBlockMeshResPath);
                        // Background and border objects come from the cache filled in
                        // CollectAllDynamicResForLoad, keyed by the same full path; a miss leaves
                        // them null.
                        m_dynamicResCacheDict.TryGetValue(backgroundResPath, out UnityEngine.Object background);

                        string borderLineResPath = CommonLogicUtil.GetOtherArtResFullPath("Assets/GameProject/RuntimeAssets/", templateInfo.BorderLineMeshResPath);
                        m_dynamicResCacheDict.TryGetValue(borderLineResPath, out UnityEngine.Object border);
                        
                        var orientedSolarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(this.m_orientedSolarSystemId);
                        // With an oriented system, the map centers on that system's galaxy
                        // coordinates scaled by 0.1 (a GLocationX of 1200 becomes 120) at the
                        // configured orientation zoom.
                        if(this.m_orientedSolarSystemId != 0)
                        {
                            this.m_mainCtrl.InitStarMapForStarfield(completeSSId, centerSolarSystemId,
                                this.m_brushType,
                                background as UnityEngine.GameObject,
                                border as UnityEngine.GameObject,
                                this.m_mainCtrl.m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_orientationScaleValue,
                                orientedSolarSystemInfo.GLocationX * 0.1f, orientedSolarSystemInfo.GLocationZ * 0.1f,
                                path);
                            (this.m_currIntent as UIIntentCustom).SetParam(ParamKeyOrientedSolarSystemId, 0);
                        }
                        else
                        {
                            // Without an orientation, center and scale come from helpers that are
                            // told whether the fade-in is about to play.
                            var centerPos = this.GetStarMapInitCenterPos(isFadeIn);
                            var scale = this.GetStarMapInitScale(isFadeIn);
                            this.m_mainCtrl.InitStarMapForStarfield(completeSSId, centerSolarSystemId,
                                this.m_brushType,
                                background as UnityEngine.GameObject,
                                border as UnityEngine.GameObject,
                                scale, centerPos.x, centerPos.y, path);
                        }
                        break;
                    }
            }
            // Orientation markers use the location list rebuilt in UpdateDataCache.
            this.m_mainCtrl.UpdateOrientationUIInfo(this.m_locationUIInfoList);
            this.m_mainCtrl.ShowBaseRedeployInfo(this.PlayerCtx.GetLBMotherShipBasic().GetRedeployInfo());

            if (isFadeIn)
            {
                // When the enter transition finishes, the camera snaps to its final state and the
                // fade mask is cleared, whatever the process result.
                this.PlayUIProcess(this.GetEnterFromSolarSystemStarMapProcess(), true, (UIProcess p, bool r) =>
                {
                    this.m_mainCtrl.SetFinalCameraStateDirectly();
                    this.ClearFadeInEffectMask();
                });
            }
            // On the first show or a resume, the PVE, quest probe, PVP and guild sentry signal
            // overlays all start disabled.
            if (this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume)
            {
                this.EnabledPveSignal(false);
                this.EnabledStarMapQuestProbe(false);
                this.EnabledPvpSignal(false);
                this.EnabledStarMapGuildSentrySignalProbe(false);
            }
            UpdateFunctionOpenStateInview();
            UpdateView_RepeatableUserGuide();
            if(this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume) {
                // The guild and alliance views get the resource cache holding the preloaded guild
                // logos.
                this.m_mainCtrl.m_guildView.SetResDict(this.m_dynamicResCacheDict);
                this.m_mainCtrl.m_allianceView.SetResDict(this.m_dynamicResCacheDict);
            }
            // Under the sovereign brush, trade ship display is turned on once the transport info
            // task ends whatever its result, while hangar display follows the sync result; every
            // other brush turns both off.
            if (m_brushType == GEBrushType.GEBrushType_Sovereign)
            {
                GetGuildTradeTransportInfoListNetTask.StartTask((bool res) =>
                {
                    SetTradeShipDisplay(true);
                });

                UpdateFlagShipHangarList((bool res) =>
                {
                    SetFlagShipHangarDisplay(res);
                });
            }
            else
            {
                SetTradeShipDisplay(false);
                SetFlagShipHangarDisplay(false);
            }
            SetTunnelEffect();
        }

        /// <summary>
        /// Runs a flag ship hangar sync task and reports through onEnd: false on network error or
        /// when the stopped task is not this type, otherwise true only when Result is 0.
        /// </summary>
        void UpdateFlagShipHangarList(Action<bool> onEnd)
        {
            GuildFlagShipHangarDataSyncNetTask task = new GuildFlagShipHangarDataSyncNetTask(true);
            task.EventOnStop += delegate (Task TaskToStop)
            {
                GuildFlagShipHangarDataSyncNetTask task1 = TaskToStop as GuildFlagShipHangarDataSyncNetTask;
                if (task1 == null || task1.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }
                if (onEnd != null)
                {
                    onEnd(task1.Result == 0);
                }
            };
            task.Start();
        }

        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            // Function open effects are played from the state infos gathered while updating the
            // view.
            FunctionOpenStateUtil.PlayFunctionOpenEffect(this, this.m_functionOpenStateDisplayInfos);
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                // On the first show or a resume, the task marks its initial show as finished and
                // fires guide triggers for this screen and for the StarMapManagerUITask, found by
                // name.
                m_currPipeLineCtx.m_taskNotifyDesc = PipeLineCtxTaskNotifyDescInitShowEnd;
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterStarMapForStarFieldUI);
                UserGuideUITask.ExecuteUserGuideTriggerPoint(UIManager.Instance.FindUITaskWithName("StarMapManagerUITask", true), UserGuideTriggerPoint.UserGuideTriggerPoint_EnterStarMapUI);
            }

            // The saved pre-fade-out camera state is cleared once the view has been built, so
            // later refreshes cannot reuse it.
            this.m_starMapCenterPosBeforeFadeOut = null;
            this.m_starMapScaleBeforeFadeOut = null;
        }

        public override void EnableUIInput(bool isEnable)
        {
            // Brush toggles are switched with the rest of the UI input; the null checks cover
            // calls made before controllers are set up.
            if (this.m_mainCtrl != null && this.m_mainCtrl.m_brushInfoUICtrl != null)
            {
                this.m_mainCtrl.m_brushInfoUICtrl.EnableToggles(isEnable);
            }
            base.EnableUIInput(isEnable);
        }

        public override void EnableUIInput(bool isEnable, bool isGlobalEnable)
        {
            if(this.m_mainCtrl != null && this.m_mainCtrl.m_brushInfoUICtrl != null)
            {
                this.m_mainCtrl.m_brushInfoUICtrl.EnableToggles(isEnable);
            }
            base.EnableUIInput(isEnable, isGlobalEnable);
        }

        void OnBackToPreviousStarMapButtonClick()
        {
            Debug.Log("OnBackToPreviousStarMapButtonClick");

            // Like every handler here, it does nothing while UI input is disabled.
            if (!this.IsUIInputEnable)
            {
                return;
            }
           
            // The task pauses before the back callback runs, so the callback acts on a paused
            // task.
            this.Pause();

            if (this.OnBackBarButtonClick != null)
            {
                this.OnBackBarButtonClick();
            }
        }

        void OnSetUpButtonClick()
        {
            Debug.Log("OnSetUpButtonClick");

            if (!this.IsUIInputEnable)
            {
                return;
            }
        }

        void OnSolarSystemSelected(GDBSolarSystemSimpleInfo solarSystemInfo)
        {
            Debug.Log("OnSolarSystemSelected");

            if (!this.IsUIInputEnable)
            {
                return;
            }

            // Direct taps go through the shared implementation without a completion callback.
            OnSolarSystemSelectedImp(solarSystemInfo, null);
        }

        void OnSolarSystemSelectedImp(GDBSolarSystemSimpleInfo solarSystemInfo, Action<UIProcess, bool> onEnd = null)
        {
            // The guild occupancy lookup is asynchronous; the jump panel and pop menu are updated
            // only when its callback runs.
            StarMapUIHelper.GetStarFieldGuildOccupyInfoBySSystemId(solarSystemInfo.Id, (int result) =>
            {
                var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var logicBlockGuild = ctx.GetLBGuild();
                if (logicBlockGuild != null)
                {
                    // Without a guild logic block, the jump panel is set without teleport tunnel
                    // info.
                    this.m_mainCtrl.SetJumpPanel(solarSystemInfo, logicBlockGuild.GetCurrAvailableTeleportTunnelInfo());
                }
                else
                {
                    this.m_mainCtrl.SetJumpPanel(solarSystemInfo, null);
                }
                if (!this.m_mainCtrl.IsSSNodeClickPopMenuEnable())
                {
                    // If the pop menu is closed, it is simply shown for the tapped system.
                    PlayUIProcess(this.m_mainCtrl.ShowSSNodeClickPopMenu(solarSystemInfo.Id, this.m_dynamicResCacheDict), true, onEnd, false);
                }
                else
                {
                    // If a menu is already open, a serial process hides it first and then shows it
                    // for the new system, so the two animations do not overlap.
                    CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                        UIProcess.ProcessExecMode.Serial, new UIPlayingEffectInfo[] { });
                    process.AddChild(this.m_mainCtrl.HideSSNodeClickPopMenu(true));
                    process.AddChild(this.m_mainCtrl.ShowSSNodeClickPopMenu(solarSystemInfo.Id, this.m_dynamicResCacheDict));
                    PlayUIProcess(process, true, onEnd, false);
                }
            });
            
        }

        void OnSolarSystem3DTouch(GDBSolarSystemSimpleInfo solarSystemInfo)
        {
            Debug.Log("OnSolarSystem3DTouch");

            if (!this.IsUIInputEnable)
            {
                return;
            }

            // A 3D touch on a node enters that solar system's star map in its normal mode.
            PlayUIProcess(this.GetEnterSolarSystemStarMapProcess(
                "StarMapForSolarSystemMode_NormalMode",
                solarSystemInfo.Id), true);
        }

        void OnEmptyAreaClick()
        {
            Debug.Log("OnEmptyAreaClick");

            if (!this.IsUIInputEnable)
            {
                return;
            }

            // Tapping empty space only hides an open pop menu; with no menu open nothing happens.
            if (!this.m_mainCtrl.IsSSNodeClickPopMenuEnable())
            {
                return;
            }

            PlayUIProcess(this.m_mainCtrl.HideSSNodeClickPopMenu(false), true);
        }

        void OnScreenScaleOperationHappend(float deltaScale)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            // Pinch scaling is also ignored while slipping and scaling are disabled.
            if (this.m_isSlippingScaleDisable)
            {
                return;
            }

            // The pinch delta is amplified 20 times, so a delta of 0.05 becomes a scale step of
            // 1.0.
            this.m_mainCtrl.DoScale(deltaScale * 20);
        }
    }
}

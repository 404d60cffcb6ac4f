/*
 * Keeps the star map's starfield view in sync with server data, handles the screen transitions to
 * and from a single solar system's map, reacts to function-unlock events for the map buttons, and
 * searches solar systems by name. Finished data requests refresh shared guild and alliance
 * occupancy dictionaries, pass them to the view for the active brush, and then start the newest
 * queued request for that brush. Entering a solar system saves the current map center and scale,
 * and these saved values decide how the map fades back in and where it starts. Search builds a
 * name-to-id cache once per localization and sorts the matches before handing them to the search
 * field UI.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EllaLio.ConfigData;
using EllaLio.Utils;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class StarMapForStarfieldUITask : UITaskBase
    {
        /// <summary>
        /// Runs when a data request finishes: it clears the in-flight flag, rebuilds occupancy data
        /// for sovereignty brushes, asks for a redraw, runs the caller's callback and only then
        /// moves on to the next queued request, so the callback always sees the refreshed data
        /// before another request can start.
        /// </summary>
        private void OnRequestStarMapDataEnd(GEBrushType brushType,Action onEnd)
        {
            Debug.Log("StarMapForStarfieldUITask:: OnRequestStarMapDataEnd brushType: " + brushType);
            m_isDuringRequestData = false;
            if (brushType == GEBrushType.GEBrushType_Sovereign || brushType == GEBrushType.GEBrushType_AllianceSovereign)
            {
                RefreshGuildAllianceOccupyInfo();
                // Compares against the current m_brushType, not the brushType argument, so if the
                // user changed brush while the request was in flight, neither sovereignty view is
                // handed data for a brush it no longer shows.
                if (m_brushType == GEBrushType.GEBrushType_Sovereign)
                {
                    m_mainCtrl.m_guildView.OnStarFieldDataShouldRefresh(m_guildOccupyInfoDict, m_allianceOccupyInfoDict, m_solarSystemGuildMappingDict);
                }
                if (m_brushType == GEBrushType.GEBrushType_AllianceSovereign)
                {
                    m_mainCtrl.m_allianceView.OnStarFieldDataShouldRefresh(m_guildOccupyInfoDict, m_allianceOccupyInfoDict, m_solarSystemGuildMappingDict);
                }
                UpdateBrushType();
            }
            m_mainCtrl.SetStarfieldNeedRedraw();
            if (onEnd != null)
            {
                onEnd();
            }
            ProcessNextRequest();
        }

        /// <summary>
        /// Scans the queue from the end for the newest item whose brush matches the current brush,
        /// then drops it along with every older item. For example, with [A:Sovereign, B:Other,
        /// C:Sovereign, D:Other] and the current brush Sovereign, lastIdx is 2, so A, B and C are
        /// removed, D stays and only C is requested.
        /// </summary>
        private void ProcessNextRequest()
        {
            if (m_starfieldDataRequestCacheItems.Count > 0)
            {
                int lastIdx = -1;
                StarfieldDataRequestCacheItem lastItem = null;
                for (int i = m_starfieldDataRequestCacheItems.Count - 1; i >= 0; --i)
                {
                    if (m_brushType == m_starfieldDataRequestCacheItems[i].m_brushType)
                    {
                        lastIdx = i;
                        lastItem = m_starfieldDataRequestCacheItems[i];
                        break;
                    }
                }
                // With no match lastIdx stays -1, so RemoveRange(0, 0) removes nothing and the
                // whole queue is kept for a later brush change.
                m_starfieldDataRequestCacheItems.RemoveRange(0, lastIdx + 1);
                if (lastItem != null)
                {
                    RequestStarMapData4BrushType(lastItem.m_brushType, lastItem.m_onEnd);
                }
            }
        }

        /// <summary>
        /// Gathers the owning starfield id of each solar system being drawn. The set removes
        /// duplicates, so ten drawn systems spread over two starfields give two ids.
        /// </summary>
        private void PrepareStarfieldIdSet4Viewport()
        {
            m_starfieldIdSet4Viewport.Clear();
            var ssList = m_mainCtrl.GetDrawingSolarSystemList();
            foreach (var id in ssList)
            {
                m_starfieldIdSet4Viewport.Add(id.OwnerStarfieldId);
            }

            foreach (var v in m_starfieldIdSet4Viewport)
            {
                Debug.Log("StarMapForStarfieldUITask:: requestdata for starfieldId:" + v);
            }
        }

        /// <summary>
        /// Refreshes the starfields marked dirty by the occupancy request, then any starfield in
        /// the viewport that has never been cached. A starfield that is both dirty and uncached is
        /// refreshed once, because the first pass adds it to the cache set and the second pass then
        /// skips it.
        /// </summary>
        private void RefreshGuildAllianceOccupyInfo()
        {
            var fset = m_dataRequest4GuildOccupy.DirtyStarfieldIdSet;
            foreach (var starfieldId in fset)
            {
                RefreshGuildAllianceOccupyInfo4Starfield(starfieldId);
            }

            foreach (var fid in m_starfieldIdSet4Viewport)
            {
                if (!m_cachedStarfileIdSet.Contains(fid))
                {
                    RefreshGuildAllianceOccupyInfo4Starfield(fid);
                }
            }
        }

        /// <summary>
        /// Merges one starfield's static occupancy into the shared dictionaries. The starfield is
        /// marked cached before the lookup, so a starfield with no info is not retried by the
        /// viewport pass and is refreshed again only if it turns up in the dirty set. Nothing is
        /// removed here, so a solar system keeps the last guild or alliance id written for it until
        /// another entry overwrites it.
        /// </summary>
        private void RefreshGuildAllianceOccupyInfo4Starfield(int starfieldId)
        {
            m_cachedStarfileIdSet.Add(starfieldId);
            var lbGuildOccupy = PlayerCtx.GetLBStarMapGuildOccupy();
            var info = lbGuildOccupy.GetStarMapGuildOccupyStaticInfo(starfieldId);
            if (info != null)
            {
                foreach (var item in info.m_guildOccupyInfoList)
                {
                    GuildAllianceOccupyInfo gdInfo;
                    // A guild seen for the first time gets its own entry, and later starfields add
                    // to that same entry through UpdateStarfieldOccupyInfo keyed by starfieldId.
                    if (!m_guildOccupyInfoDict.TryGetValue(item.m_guildId, out gdInfo))
                    {
                        gdInfo = new GuildAllianceOccupyInfo(item.m_guildId);
                        m_guildOccupyInfoDict[item.m_guildId] = gdInfo;
                    }

                    if (gdInfo != null)
                    {
                        gdInfo.UpdateStarfieldOccupyInfo(starfieldId, item.m_solarSystemIdList);
                    }

                    // Each solar system has one GuildAllianceId object shared by both loops. This
                    // loop sets only GuildId and the alliance loop sets only AllianceId, so
                    // neither overwrites the other's field. If two guilds list the same system,
                    // the later entry wins.
                    foreach (var ssId in item.m_solarSystemIdList)
                    {
                        GuildAllianceId id;
                        if (!m_solarSystemGuildMappingDict.TryGetValue(ssId, out id))
                        {
                            id = new GuildAllianceId();
                            m_solarSystemGuildMappingDict[ssId] = id;
                        }
                        id.GuildId = item.m_guildId;
                    }
                }

                // Same merge as the guild loop, keyed by alliance id, filling the alliance
                // dictionary and the AllianceId half of the per-system mapping.
                foreach (var item in info.m_allianceOccupyInfoList)
                {
                    GuildAllianceOccupyInfo gdInfo;
                    if (!m_allianceOccupyInfoDict.TryGetValue(item.m_allianceId, out gdInfo))
                    {
                        gdInfo = new GuildAllianceOccupyInfo(item.m_allianceId);
                        m_allianceOccupyInfoDict[item.m_allianceId] = gdInfo;
                    }
         
                    if (gdInfo != null)
                    {
                        gdInfo.UpdateStarfieldOccupyInfo(starfieldId, item.m_solarSystemIdList);
                    }

                    foreach (var ssId in item.m_solarSystemIdList)
                    {
                        GuildAllianceId id;
                        if (!m_solarSystemGuildMappingDict.TryGetValue(ssId, out id))
                        {
                            id = new GuildAllianceId();
                            m_solarSystemGuildMappingDict[ssId] = id;
                        }
                        id.AllianceId = item.m_allianceId;
                    }
                }
            }
        }


        /// <summary>
        /// Records the map scale and center before anything fades, since the return trip and the
        /// init getters read these saved values. The three steps run serially: the starfield
        /// fade-out around the target system, then the screen fade-out, then entering the solar
        /// system map.
        /// </summary>
        private UIProcess GetEnterSolarSystemStarMapProcess(
            string mode,
            int solarSystemId,
             StarMapForSolarSystemUITask.SignalAutoScanIntent autoScanIntent = null,
             StarMapForSolarSystemUITask.RepeatableUserGuideIntent repeatableUserGuideIntent = null,
            string defaultSelectedTab = null
            )
        {

            m_starMapScaleBeforeFadeOut = m_mainCtrl.GetCurrStarMapScale();
            m_starMapCenterPosBeforeFadeOut = m_mainCtrl.GetCurrStarMapCenterPos();

            return UIProcessFactory.CreateExecutorProcess(
                UIProcess.ProcessExecMode.Serial,
                 m_mainCtrl.GetStarfieldFadeOutProcessExecutor(solarSystemId),
                GetFadeOutProcessExecutor(),
                GetEnterSolaySystemStarMapProcessExecutor(mode, solarSystemId, autoScanIntent, repeatableUserGuideIntent, defaultSelectedTab));
        }

        /// <summary>
        /// Picks one of three fade-ins. With no saved target, or with an oriented solar system set,
        /// it fades in around m_orientedSolarSystemId. If the map already sits at the saved target,
        /// it animates from the pre-fade-out view to the target. Otherwise it animates from the
        /// current view to the target.
        /// </summary>
        private UIProcess GetEnterFromSolarSystemStarMapProcess()
        {
           
            if (m_starMapCenterPos == null || m_starMapScale == null || m_orientedSolarSystemId!=0)
            {
                return UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Parallel,
                    m_mainCtrl.GetStarfieldFadeInProcessExecutor(m_orientedSolarSystemId),
                    GetFadeInProcessExecutor());
            }
            
            Vector2 starMapTargetCenterPos = m_starMapCenterPos.Value;
            float starMapTargetScale = m_starMapScale.Value;
            var currStarMapCenterPos = m_mainCtrl.GetCurrStarMapCenterPos();
            var currStarMapScale = m_mainCtrl.GetCurrStarMapScale();


            // Unity's Vector2 equality already allows a tiny tolerance, while a scale difference
            // below float.Epsilon amounts to exact equality, so the two values are checked with
            // different strictness.
            if (currStarMapCenterPos == starMapTargetCenterPos && Math.Abs(currStarMapScale - starMapTargetScale) < float.Epsilon)
            {
                // When nothing was saved before the fade-out, the current values are used instead,
                // so the start and end points match and the map does not move during the fade-in.
                var starMapCenterPosBeforeFadeOut = m_starMapCenterPosBeforeFadeOut ?? m_mainCtrl.GetCurrStarMapCenterPos();
                var starMapScaleBeforeFadeOut = m_starMapScaleBeforeFadeOut ?? m_mainCtrl.GetCurrStarMapScale();
                return UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Parallel,
                    m_mainCtrl.GetStarfieldFadeInProcessExecutor(starMapTargetCenterPos, starMapTargetScale,
                                                starMapCenterPosBeforeFadeOut, starMapScaleBeforeFadeOut),
                    GetFadeInProcessExecutor());
            }
            else
            {
                // NOTE: 还原starmap时， 如果starmap的参数和当前starmap状态一致证明starmap已经被还原过了不用再执行还原过程
                return UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Parallel,
                    m_mainCtrl.GetStarfieldFadeInProcessExecutor(currStarMapCenterPos, currStarMapScale,
                        starMapTargetCenterPos, starMapTargetScale),
                    GetFadeInProcessExecutor());
            }
        }

        /// <summary>
        /// Wraps the screen fade-out as a process step that reports success once the fade has
        /// finished. Its length comes from the main controller, while the fade-in below uses the
        /// m_fadeInTimeLength field.
        /// </summary>
        private CustomUIProcess.UIProcessExecutor GetFadeOutProcessExecutor()
        {
            return new UIProcessExecutor((execEnd) => {
                
                ScreenFadeInOutUITask.StartManualFadeOut(
                    m_mainCtrl.GetFadeOutEffectTimeLength(),
                    () =>
                    {
                        if (execEnd != null)
                        {
                            execEnd(true);
                        }
                    },
                    true
                );
            });
        }

        /// <summary>
        /// Screen fade-in step. Because the processes built above run it in parallel with the
        /// starfield fade-in, both animations play at the same time.
        /// </summary>
        private CustomUIProcess.UIProcessExecutor GetFadeInProcessExecutor()
        {
            return new UIProcessExecutor((execEnd) => {

                ScreenFadeInOutUITask.StartManualFadeIn(
                            m_fadeInTimeLength,
                            () =>
                            {
                                if (execEnd != null)
                                {
                                    execEnd(true);
                                }
                            },
                            true
                        );
            });

        }

        /// <summary>
        /// Delays the switch by one tick and passes onend on to StartEnterSolarSystemStarMap, so
        /// the serial process finishes only when that call invokes it, not when this lambda
        /// returns.
        /// </summary>
        private CustomUIProcess.UIProcessExecutor GetEnterSolaySystemStarMapProcessExecutor(
            string mode,
            int solarSystemId,
            StarMapForSolarSystemUITask.SignalAutoScanIntent autoScanIntent,
            StarMapForSolarSystemUITask.RepeatableUserGuideIntent repeatableUserGuideIntent,
            string defaultSelectedTab
            )
        {
            return new UIProcessExecutor((onend) => {

                ExecAfterTicks(
                   () =>
                   {
                       StartEnterSolarSystemStarMap(
                               mode,
                               solarSystemId,
                               autoScanIntent,
                               m_mainCtrl.GetFadeInEffectTimeLength(),
                              repeatableUserGuideIntent,
                              onend,
                              defaultSelectedTab
                           );
                   },
                   1
               );

            });

        }

        /// <summary>
        /// Picks the first center in this order: the value saved before the fade-out (or the live
        /// center if an animation will move it from there), then m_starMapCenterPos, then
        /// Vector2.zero. For example, with nothing saved but m_starMapCenterPos at (5, 3), the
        /// result is (5, 3) whatever needShowAnim is.
        /// </summary>
        private Vector2 GetStarMapInitCenterPos(bool needShowAnim)
        {
            var centerPos = Vector2.zero;
            if (m_starMapCenterPosBeforeFadeOut != null)
            {
                centerPos = needShowAnim ? m_mainCtrl.GetCurrStarMapCenterPos() : m_starMapCenterPosBeforeFadeOut.Value;
                
            }
            else if (m_starMapCenterPos != null)
            {
                centerPos = m_starMapCenterPos.Value;
            }

            return centerPos;
        }

        private float GetStarMapInitScale(bool needShowAnim)
        {
            // Starts from the configured default scale, which is kept only when neither a
            // pre-fade-out scale nor m_starMapScale is set. The order is the same as for the
            // center position.
            var scale = m_mainCtrl.m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_defaultScaleValue;
            if (m_starMapScaleBeforeFadeOut != null)
            {
                scale = needShowAnim ? m_mainCtrl.GetCurrStarMapScale() :m_starMapScaleBeforeFadeOut.Value;
            }
            else if (m_starMapScale != null)
            {
                scale = m_starMapScale.Value;
            }

            return scale;
        }
        /// <summary>
        /// Refreshes function lock states only when the pipeline runs for first-time init or a task
        /// resume, not on ordinary view updates.
        /// </summary>
        private void UpdateFunctionOpenStateInview()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                FunctionOpenStateUtil.UpdateFunctionOpenStateInview(m_functionOpenStateDisplayInfos);
            }
        }
        /// <summary>
        /// Registers the functions whose lock state this task displays. The star map entry is bound
        /// to EnabledStarMap and UnLockUniverseStarMap, while the wormhole entry is tracked with no
        /// actions attached.
        /// </summary>
        private void InitFunctionOpenStateDisplayInfo()
        {
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
            {
                m_funcType = SystemFuncType.SystemFuncType_StarMap,
                m_enableAction = EnabledStarMap,
                m_unLockAction = UnLockUniverseStarMap
            });
            
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
            {
                m_funcType = SystemFuncType.SystemFuncType_WormHole,
                m_enableAction = null,
                m_unLockAction = null
            });
        }

        /// <summary>
        /// Stores the visibility flag for the quest probe button and shows or hides the button to
        /// match.
        /// </summary>
        private void EnabledStarMapQuestProbe(bool enable)
        {
            m_isQuestFunButtonShow = enable;
            UnityUtil.SetGameObjectActive(m_uiCtrl.m_commonButtonGroupCtrl.m_manualSignalScanProbeButton.gameObject, enable);
        }
        /// <summary>
        /// If m_mainCtrl is null, the flag is set and onEnd runs at once with no effect played.
        /// Otherwise the unlock effect plays on the probe button, which is passed as both
        /// RectTransform arguments. The flag is set right after the effect starts, without waiting
        /// for onEnd.
        /// </summary>
        private void UnLockQuestSignal(Action onEnd = null)
        {
            if (m_mainCtrl == null)
            {
                m_isQuestFunButtonShow = true;
                if (onEnd != null)
                {
                    onEnd();
                }
                return;
            }
            
            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                            GameFunctionLockEffectType.UnLock, 
                            this, 
                            LockLayerName, 
                            new List<string>() { QuestSingnalFunName },
                            new List<RectTransform>() { m_uiCtrl.m_commonButtonGroupCtrl.m_manualSignalScanProbeButton.transform as RectTransform },
                            new List<RectTransform>() { m_uiCtrl.m_commonButtonGroupCtrl.m_manualSignalScanProbeButton.transform as RectTransform },
                            false,
                            onEnd);
            m_isQuestFunButtonShow = true;
        }
   
        /// <summary>
        /// Visibility handler for the guild sentry probe button, following the same pattern as the
        /// quest probe handler.
        /// </summary>
        private void EnabledStarMapGuildSentrySignalProbe(bool enable)
        {
            m_isGuildSentryFuncButtonShow = enable;
            UnityUtil.SetGameObjectActive(m_uiCtrl.m_commonButtonGroupCtrl.m_guildSentrySignalProbeButton.gameObject, enable);
        }
        /// <summary>
        /// Same unlock flow as the quest signal, applied to the guild sentry probe button and its
        /// function name.
        /// </summary>
        private void UnLockGuildSentrySignal(Action onEnd = null)
        {
            if (m_mainCtrl == null)
            {
                m_isGuildSentryFuncButtonShow = true;
                if (onEnd != null)
                {
                    onEnd();
                }
                return;
            }

            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                             GameFunctionLockEffectType.UnLock,
                             this,
                             LockLayerName,
                             new List<string>() { GuildSentryFunc },
                             new List<RectTransform>() { m_uiCtrl.m_commonButtonGroupCtrl.m_guildSentrySignalProbeButton.transform as RectTransform },
                             new List<RectTransform>() { m_uiCtrl.m_commonButtonGroupCtrl.m_guildSentrySignalProbeButton.transform as RectTransform },
                             false,
                             onEnd);
            m_isGuildSentryFuncButtonShow = true;
        }

        /// <summary>
        /// Writes enable into the quest button flag and turns the orientation button on whatever
        /// enable is.
        /// </summary>
        private void EnabledStarMap(bool enable)
        {
            m_isQuestFunButtonShow = enable;
            m_uiCtrl.m_commonButtonGroupCtrl.m_orientationButton.gameObject.SetActive(true);
        }
        /// <summary>
        /// Unlike the other unlock handlers, this one sets no flag in either path. Both paths only
        /// involve the orientation button, and the button is activated after the unlock effect
        /// starts.
        /// </summary>
        private void UnLockUniverseStarMap(Action onEnd = null)
        {
            if (m_mainCtrl == null)
            {
                if (onEnd != null)
                {
                    onEnd();
                }
                return;
            }
            
            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                GameFunctionLockEffectType.UnLock,
                this,
                LockLayerName,
                new List<string>() { UniverseStarMapFunName },
                new List<RectTransform>() { m_uiCtrl.m_commonButtonGroupCtrl.m_orientationButton.transform as RectTransform },
                new List<RectTransform>() { m_uiCtrl.m_commonButtonGroupCtrl.m_orientationButton.transform as RectTransform },
                false,
                onEnd);
            m_uiCtrl.m_commonButtonGroupCtrl.m_orientationButton.gameObject.SetActive(true);
        }
        /// <summary>
        /// Visibility handler for the PVE scan probe button.
        /// </summary>
        private void EnabledPveSignal(bool enable)
        {
            m_isPveFunButtonShow = enable;
            UnityUtil.SetGameObjectActive(m_uiCtrl.m_commonButtonGroupCtrl.m_pveScanProbeButton.gameObject, enable);
        }

        /// <summary>
        /// Unlock flow for the PVE scan probe button. The flag is set in both paths, as in the
        /// quest handler.
        /// </summary>
        private void UnLockPveSignal(Action onEnd = null)
        {
            if (m_mainCtrl == null)
            {
                m_isPveFunButtonShow = true;
                if (onEnd != null)
                {
                    onEnd();
                }
                return;
            }
           
           GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                            GameFunctionLockEffectType.UnLock,
                            this,
                            LockLayerName,
                            new List<string>() { PveFunName },
                            new List<RectTransform>() { m_uiCtrl.m_commonButtonGroupCtrl.m_pveScanProbeButton.transform as RectTransform },
                            new List<RectTransform>() { m_uiCtrl.m_commonButtonGroupCtrl.m_pveScanProbeButton.transform as RectTransform },
                            false,
                            onEnd);
           m_isPveFunButtonShow = true;
        }

        /// <summary>
        /// Visibility handler for the PVP scan probe button.
        /// </summary>
        private void EnabledPvpSignal(bool enable)
        {
            m_isPvpFunButtonShow = enable;
            UnityUtil.SetGameObjectActive(m_uiCtrl.m_commonButtonGroupCtrl.m_pvpScanProbeButton.gameObject, enable);
        }

        /// <summary>
        /// Unlock flow for the PVP scan probe button, following the same pattern as the PVE
        /// handler.
        /// </summary>
        private void UnLockPvPignal(Action onEnd = null)
        {
            if (m_mainCtrl == null)
            {
                m_isPvpFunButtonShow = true;
                if (onEnd != null)
                {
                    onEnd();
                }
                return;
            }
            
            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                GameFunctionLockEffectType.UnLock,
                this,
                LockLayerName,
                new List<string>() { PvpFunName },
                new List<RectTransform>() { m_uiCtrl.m_commonButtonGroupCtrl.m_pvpScanProbeButton.transform as RectTransform },
                new List<RectTransform>() { m_uiCtrl.m_commonButtonGroupCtrl.m_pvpScanProbeButton.transform as RectTransform },
                false,
                onEnd);
            m_isPvpFunButtonShow = true;
        }

        /// <summary>
        /// Moves the map to the chosen item first, then clears the search control, passing true.
        /// </summary>
        private void OnSearchItemClick(int id)
        {
            OnStarMapItemLocationUIClick(id);

            m_mainCtrl.m_searchFieldUICtr.ClearSearchControl(true);
        }

        /// <summary>
        /// Resets the comparer to null, and List&lt;int&gt;.Sort with a null comparer falls back to
        /// ascending id order until a comparer is set again.
        /// </summary>
        public void ClearSearchTask()
        {
            m_solarSimpleInfoCompare = null;
            m_findedNameIDList.Clear();
            m_strIndexlist.Clear();
        }

        /// <summary>
        /// While a scroll view drag is active, the (x, y) overload below leaves the search results
        /// alone.
        /// </summary>
        void OnScrollviewDragBegin()
        {
            m_isSlippingScaleDisable = true;
            
        }

        void OnScrollviewDragEnd()
        {
            m_isSlippingScaleDisable = false;
        }

        /// <summary>
        /// Clears the results and the drag flag unconditionally. The float overload does the same
        /// in the opposite order.
        /// </summary>
        void ClearSearchScrollItem()
        {
            m_isSlippingScaleDisable = false;
            m_mainCtrl.m_searchFieldUICtr.ClearSearchControl(false);
        }

        void ClearSearchScrollItem(float scale)
        {
            m_mainCtrl.m_searchFieldUICtr.ClearSearchControl(false);
            m_isSlippingScaleDisable = false;
        }

        /// <summary>
        /// The only clear that checks the drag flag, so results stay open while a scroll view drag
        /// is in progress.
        /// </summary>
        void ClearSearchScrollItem(float x, float y)
        {
            if (!m_isSlippingScaleDisable)
            {
                m_mainCtrl.m_searchFieldUICtr.ClearSearchControl(false);
            }
        }

        //输入搜索内容后点击搜索触发
        private List<int> OnSearchButtonClick(string findStr)
        {
            // Rebuilds the cached name string and the name-to-id dictionary when either is empty
            // or the localization has changed. The dictionary is emptied first so that names from
            // the previous language do not stay in it.
            if (string.IsNullOrEmpty(m_sSolarSystemNameStrings) || string.IsNullOrEmpty(m_sCurrLangType) || !m_sCurrLangType.Equals( GameManager.Instance.CurrLocalization) )
            {
                m_sCurrLangType = GameManager.Instance.CurrLocalization;
                m_solarSystemIDNameDic.Clear();
                m_sSolarSystemNameStrings = GetSolarSystemNames();
            }

            // Clears the control before searching so that an empty result shows only the tip, not
            // the previous hits.
            m_mainCtrl.m_searchFieldUICtr.ClearSearchControl(true);

            FindPatternStringIndexInFile(findStr);
            // Reads the hits from m_findedNameIDList after FindPatternStringIndexInFile has run,
            // sorting them with m_solarSimpleInfoCompare before passing them to the search UI.
            if (m_findedNameIDList.Count > 0)
            {
                m_findedNameIDList.Sort(m_solarSimpleInfoCompare);
                m_mainCtrl.m_searchFieldUICtr.UpdateItemSearchList(m_findedNameIDList);
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_SearchMapResultIsNull);
            }

            // Returns the shared field itself, so the caller's list changes with the next search
            // or ClearSearchTask.
            return m_findedNameIDList;
        }

        //获取星系名字 并赋值m_solarSystemIDNameDic 用作查找匹配
        private string GetSolarSystemNames()
        {
            StringBuilder sb = new StringBuilder();
            var dict = ConfigDataHelper.GDBDataLoader.GetAllGDBSolarSystemSimpleInfo();
            int addCount = 0;
            foreach (var v in dict)
            {
                var simpleInfo = v.Value;
                if (!simpleInfo.IsHide)
                {
                    var name = CommonLogicUtil.GetSolarSystemName(simpleInfo);
                    // For a duplicate name the dictionary keeps the first id and logs a warning,
                    // but the name is still appended to the string, so the string can contain it
                    // more than once.
                    if (m_solarSystemIDNameDic.ContainsKey(name))
                    {
                        Debug.LogWarning("StarMapForStarfieldUITask_Search   SameKey:" + name);
                    }
                    else
                    {
                        m_solarSystemIDNameDic.Add(name, v.Key);
                    }
                    // Puts the separator only between names, so the names A and B give "A,B", with
                    // no leading or trailing comma.
                    if (addCount > 0)
                    {
                        sb.Append(',');
                    }

                    sb.Append(name);
                    ++addCount;
                }
            }

            return sb.ToString();
        }

    }
}

/*
 * Shows the member guilds of one alliance and lets the viewer search for guilds to invite, hand
 * over leadership, remove a member guild or leave the alliance. The alliance id is carried in the
 * intent. Before start or resume, the alliance info is fetched, sorted and stored in
 * AllianceInfoDataDict, and the AllianceInfo property reads it back by that id on every access.
 * The display mode, search key, search type and result list are also kept as intent parameters, so
 * a resumed task redraws the same view. Each action that changes server state ends by refetching
 * alliance info and running the update pipeline, which reloads icons and calls UpdateView.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Scene;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ProjectX.PlayerContext;
    using UnityEngine;

    public class AllianceMemberUITask : UITaskBase
    {
        /// <summary>
        /// The single UI layer of this task, loaded from the prefab; its name must equal
        /// m_attachLayerName below so the controller can attach to it.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "AllianceMemberUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Alliance/AllianceMemberUIPrefab.prefab",
                m_isUILayer = true
            }
        };

        /// <summary>
        /// Describes the main controller, attached at the layer root; InitAllUIControllers later
        /// picks it out of m_uiCtrlArray by the CtrlType.Main index.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "AllianceMemberUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("EllaLio.ProjectX.Runtime.UI.AllianceMemberUIController"),
                m_ctrlName = nameof(AllianceMemberUIController)
            }
        };
        
        /// <summary>
        /// Ids of guilds whose invitation has not expired yet, rebuilt by RefreshInvitedGuildIds;
        /// used to order search results and handed to each search row.
        /// </summary>
        private readonly List<uint> m_invitedGuildIds = new List<uint>();
            
        /// <summary>
        /// Assigned in InitAllUIControllers and null before that, which is why OnResume and OnStop
        /// test it before use.
        /// </summary>
        private AllianceMemberUIController m_mainCtrl;

        /// <summary>
        /// Keys of the parameters kept in the current intent, so that state survives a pause and
        /// resume of this task.
        /// </summary>
        private const string AllianceId = "AllianceId";
        private const string ModeKey = "Mode";
        private const string SearchKey = "SearchKey";
        private const string SearchTypeStr = "SearchType";
        private const string SearchResult = "SearchResult";

        /// <summary>
        /// Stored in the intent as an int; DoSearch tells the request to search by name only when
        /// the value equals GuildName, and by code otherwise.
        /// </summary>
        public enum SearchType
        {
            GuildCode,
            GuildName  // 军团名称
        }

        public const string TaskName = "AllianceMemberUITask";
        
        public AllianceMemberUITask(string name) : base(name)
        {
        }
        
        /// <summary>
        /// Wraps the caller's intent in a returnable intent so Close can go back to it later.
        /// Starting with prepare makes PrepareForStartOrResume fetch the alliance before any layer
        /// is shown.
        /// </summary>
        public static void StartTask(uint allianceId, UIIntent preIntent, Action<bool> onPipeLineEnd = null)
        {
            var intent = new UIIntentReturnable(preIntent, TaskName);
            intent.SetParam(AllianceId, allianceId);
            UIManager.Instance.StartUITaskWithPrepare(intent, onPipeLineEnd: onPipeLineEnd);
        }
   
        /// <summary>
        /// The pipeline waits until the request callback calls onPrepareEnd; the callback is the
        /// only place it is called, and it always passes true.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            var allianceId = ((UIIntentCustom)intent).GetStructParam<uint>(AllianceId);
            AllianceInfoReqNetworkTask.StartTask(allianceId,
                info =>
                {
                    // Members are sorted and the invited ids rebuilt before the info is stored, so
                    // every later reader of the store sees the sorted list.
                    GuildListSorter.SortAllianceMember(info);
                    RefreshInvitedGuildIds(info);
                    AllianceInfoDataDict.SetAllianceInfo(info);
                    onPrepareEnd(true);
                });
        }

        /// <summary>
        /// The list is cleared first, so ids from an older fetch never survive. It stays empty when
        /// the player context is not a ProjectXPlayerContext or the info is null. The test is
        /// strict: with server time 1000, an invite expiring at 1001 is kept and one expiring at
        /// 1000 is dropped.
        /// </summary>
        private void RefreshInvitedGuildIds(AllianceInfo allianceInfo)
        {
            m_invitedGuildIds.Clear();
            var pxContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pxContext != null && allianceInfo != null)
            {
                foreach (var inviteInfo in allianceInfo.m_inviteList)
                {
                    if (inviteInfo.m_expireTime > pxContext.GetCurrServerTime())
                    {
                        m_invitedGuildIds.Add(inviteInfo.m_inviteeGuildId);
                    }
                }
            }
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (!base.OnStart(intent, onPipelineEnd))
            {
                return false;
            }
            
            // Background blur stays on while this UI is active; OnPause and OnStop switch it off
            // again.
            SceneManager.Instance.Enable3DLayerBlur(true);
            
            return true;
        }
        
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // While paused, for example after ViewGuild opened another task, the layer can leave
            // the stack, so it is pushed back before drawing.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[(int)LayerIndex.Main]);
            }

            SceneManager.Instance.Enable3DLayerBlur(true);

            // Time has passed during the pause, so expired invites are dropped again and any
            // search results are reordered with the new set.
            if (AllianceInfo != null)
            {
                RefreshInvitedGuildIds(AllianceInfo);
                if (SearchedResultGuildList != null)
                {
                    GuildListSorter.SortGuildList(SearchedResultGuildList, m_invitedGuildIds);                    
                }
            }

            // Replays the opening effect on resume; UpdateView plays it only on the first
            // pipeline.
            if (m_mainCtrl != null)
            {
                var mainUIEffect = m_mainCtrl.GetMainStateEffectInfo(true);
                var mainUIEffectUIProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[]{ mainUIEffect });
                PlayUIProcess(mainUIEffectUIProcess);
            }
            
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // Guards the unregister call, which dereferences m_mainCtrl without checking it.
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
        
#region overrides

        /// <summary>
        /// Icons are loaded on the first run, on resume, and on any update while search results
        /// exist. Other updates, such as switching mode with no results, skip loading.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume || SearchedResultGuildList != null;
        }

        /// <summary>
        /// Gathers the alliance logo, the background and painting sprites of every member guild and
        /// of every search result, and the region resources. The Contains checks keep each sprite
        /// path once, even when many guilds share the same background.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();
            
            if (AllianceInfo != null)
            {
                GuildUIHelper.GetLogoResByLogoInfo(AllianceInfo.m_basicInfo.m_logoInfo, resList);
            }
            
            if (AllianceInfo != null)
            {
                foreach (var allianceMemberInfo in AllianceInfo.m_memberList)
                {
                    // When a guild's background id has no config row, the first entry of the whole
                    // background table is used, so the row can still show an icon.
                    var bgListConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildIconBGList(allianceMemberInfo.m_guildInfo.m_logoInfo.GetBgId());
                    if (bgListConfig == null)
                    {
                        var first = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildIconBGList().First();
                        bgListConfig = first.Value;
                    }
                    
                    var bgPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", bgListConfig.AssetPath);
                    if (!resList.Contains(bgPath))
                    {
                        resList.Add(bgPath);
                    }
                    
                    // Same fallback for the painting layer of the logo.
                    var paintingListConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildIconPaintingList(allianceMemberInfo.m_guildInfo.m_logoInfo.GetPaintingId());
                    if (paintingListConfig == null)
                    {
                        var first = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildIconPaintingList().First();
                        paintingListConfig = first.Value;
                    }
                    
                    var paintingPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", paintingListConfig.AssetPath);
                    if (!resList.Contains(paintingPath))
                    {
                        resList.Add(paintingPath);
                    }
                }
            }

            // Search results need their icons too, so invite rows can draw logos from
            // m_dynamicResCacheDict.
            if (SearchedResultGuildList != null)
            {
                foreach (var guildSimplestInfo in SearchedResultGuildList)
                {
                    var bgListConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildIconBGList(guildSimplestInfo.m_logoInfo.GetBgId());
                    if (bgListConfig == null)
                    {
                        var first = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildIconBGList().First();
                        bgListConfig = first.Value;
                    }
                    
                    var bgPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", bgListConfig.AssetPath);
                    if (!resList.Contains(bgPath))
                    {
                        resList.Add(bgPath);
                    }
                    
                    var paintingListConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildIconPaintingList(guildSimplestInfo.m_logoInfo.GetPaintingId());
                    if (paintingListConfig == null)
                    {
                        var first = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildIconPaintingList().First();
                        paintingListConfig = first.Value;
                    }

                    var paintingPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", paintingListConfig.AssetPath);
                    if (!resList.Contains(paintingPath))
                    {
                        resList.Add(paintingPath);
                    }
                }
            }
            
            GuildUIHelper.GetAllRegionResources(resList);
            
            return resList;
        }

        /// <summary>
        /// The base creates m_uiCtrlArray. If it is null, m_mainCtrl stays null; if the main slot
        /// holds another type, the task throws.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray == null)
            {
                return;
            }
            m_mainCtrl = m_uiCtrlArray[(int)AllianceMemberUIController.CtrlType.Main] as AllianceMemberUIController;
            if (m_mainCtrl == null)
            {
                throw new Exception("AllianceInfoUITask m_mainCtrl == null");
            }
            
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
                m_mainCtrl.SetButtonClickListener("m_searchBtn", OnSearchButtonClick);
                // Events are cleared before the handlers are added, so running init again does not
                // attach the same handler twice.
                m_mainCtrl.ClearAllEvents();
                m_mainCtrl.EventMemberItemFillData += OnMemberItemFill;
                m_mainCtrl.EventSearchGuildResultItemFillData += OnSearchGuildItemFill;
                m_mainCtrl.EventOnChangeMode += OnModeChanged;
            }
        }

        /// <summary>
        /// Relies on m_mainCtrl being set; the caller in OnStop checks this first.
        /// </summary>
        protected void UnregisterEvents()
        {
            m_mainCtrl.SetButtonClickListener("m_closeButton", null);
            m_mainCtrl.SetButtonClickListener("m_searchBtn", null);
            m_mainCtrl.ClearAllEvents();
        }
        
        /// <summary>
        /// Closes the page instead of drawing when the alliance info is missing from the store.
        /// </summary>
        protected override void UpdateView()
        {
            if (AllianceInfo == null)
            {
                Close();
                return;
            }
            
            // 自己不在军队里 只能关闭页面
            var pxContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The viewer's own guild must belong to this alliance; otherwise a tip is shown and
            // the page closes.
            if (pxContext == null || pxContext.GetLBGuild() == null || pxContext.GetLBGuild().GetAllianceId() != AllianceInfo.m_allianceId)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CannotViewMemberForNotInAMember));
                Close();
                return;
            }
            
            // The opening effect plays only on the first pipeline; later updates such as a search
            // or a mode switch do not replay it.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                var mainUIEffect = m_mainCtrl.GetMainStateEffectInfo(true);
                var mainUIEffectUIProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[]{ mainUIEffect });
                PlayUIProcess(mainUIEffectUIProcess);
            }

            // MemberGuild is used only when the intent is not a UIIntentCustom; otherwise the mode
            // saved by OnModeChanged is used.
            var mode = AllianceMemberUIController.Mode.MemberGuild;
            var uiInt2 = m_currIntent as UIIntentCustom;
            if (uiInt2 != null)
            {
                mode = (AllianceMemberUIController.Mode)uiInt2.GetStructParam<int>(ModeKey);
            }            
            m_mainCtrl.SetMode(mode);
            
            if (mode == AllianceMemberUIController.Mode.MemberGuild)
            {
                m_mainCtrl.SetMemberCount(AllianceInfo.m_memberList.Count);
            }
            else
            {
                // Shows the last search key and type saved by DoSearch, so a resumed task redraws
                // the same search.
                m_mainCtrl.SetKeyText(((UIIntentCustom)m_currIntent).GetClassParam<string>(SearchKey));
                m_mainCtrl.SetSearchType(((UIIntentCustom)m_currIntent).GetStructParam<int>(SearchTypeStr));
                // Shows zero when no search has run yet or when an empty search key cleared the
                // results.
                m_mainCtrl.SetSearchResultCount(SearchedResultGuildList != null ? SearchedResultGuildList.Count : 0);
            }
        }

        /// <summary>
        /// Rows outside the member list are left untouched. Each row gets the callbacks it may use
        /// for view, leader transfer, remove and quit.
        /// </summary>
        private void OnMemberItemFill(AllianceMemberItemUIController ctrl, int index)
        {
            if (index >= 0 && index < AllianceInfo.m_memberList.Count)
            {
                var allianceMemberInfo = AllianceInfo.m_memberList[index];
                ctrl.SetData(allianceMemberInfo, AllianceInfo, m_dynamicResCacheDict, 
                    ViewGuild, LeaderTransfer, RemoveGuild, QuitGuild);
            }
        }

        /// <summary>
        /// Passes this task's intent as the previous one, so the guild page can return here. This
        /// task pauses only if the guild page started.
        /// </summary>
        private void ViewGuild(uint guildId)
        {            
            GuildManagerUITask.StartGuildManagerUITaskWithPrepare(guildId, m_currIntent, "ModeInfo", res =>
            {
                if (res)
                {
                    Pause();
                }
            });
        }

        /// <summary>
        /// Used after every successful change. It refetches the info, reorders members and search
        /// results with the fresh invite set, replaces the stored entry, then reruns the pipeline
        /// to reload icons and redraw.
        /// </summary>
        private void UpdateAllianceInfo()
        {
            var allianceId = ((UIIntentCustom)m_currIntent).GetStructParam<uint>(AllianceId);
            AllianceInfoReqNetworkTask.StartTask(allianceId,
                info =>
                {
                    GuildListSorter.SortAllianceMember(info);
                    RefreshInvitedGuildIds(info);
                    if (SearchedResultGuildList != null)
                    {
                        GuildListSorter.SortGuildList(SearchedResultGuildList, m_invitedGuildIds);
                    }
                    AllianceInfoDataDict.UpdateAllianceInfo(info);
                    StartUpdatePipeLine();
                });
        }
        
        /// <summary>
        /// Like RemoveGuild and QuitGuild, this works only inside a space station; elsewhere it
        /// shows a tip and offers to enter one. The guild name fills the confirmation text, and the
        /// view refreshes only if the server reports success.
        /// </summary>
        private void LeaderTransfer(uint guildId, string guildName)
        {
            if (!((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBStationContext().IsInSpaceStation())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_OnlyInStationCanOperate);
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation();
                return;
            }
            
            MsgBoxUITask.ShowMsgBox(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ConfirmLeaderTransfer), guildName), () =>
            {
                AllianceLeaderTransferReqNetworkTask.StartTask(guildId,
                    res =>
                    {
                        if (res)
                        {
                            UpdateAllianceInfo();
                        }
                    });
            });
        }
        
        /// <summary>
        /// Same station check and confirmation flow as LeaderTransfer, followed by the remove
        /// request.
        /// </summary>
        private void RemoveGuild(uint guildId, string guildName)
        {
            if (!((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBStationContext().IsInSpaceStation())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_OnlyInStationCanOperate);
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation();
                return;
            }
            
            MsgBoxUITask.ShowMsgBox(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ConfirmRemoveFromAlliance), guildName), () =>
            {
                AllianceMemberRemoveReqNetworkTask.StartTask(guildId,
                    res =>
                    {
                        if (res)
                        {
                            UpdateAllianceInfo();
                        }
                    });
            });
        }
        
        /// <summary>
        /// After a successful leave, the cached alliance info is cleared and the basic UI restored.
        /// If the player still has a guild (id above 0), its manager page opens with no previous
        /// intent, so it does not return here.
        /// </summary>
        private void QuitGuild()
        {
            if (!((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBStationContext().IsInSpaceStation())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_OnlyInStationCanOperate);
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation();
                return;
            }
            
            MsgBoxUITask.ShowMsgBox(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ConfirmQuitAlliance), AllianceInfo.m_basicInfo.m_name), () =>
            {
                AllianceLeaveReqNetworkTask.StartTask(
                    res =>
                    {
                        if (res)
                        {
                            AllianceInfoDataDict.ClearAllianceInfo();
                            CommonUITaskHelper.ReturnToBasicUITask(isSuccess =>
                            {
                                if (isSuccess)
                                {
                                    var pxPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                                    if (pxPlayerCtx != null)
                                    {
                                        var guildId = pxPlayerCtx.GetLBGuild().GetGuildId();
                                        if (guildId > 0)
                                        {
                                            GuildManagerUITask.StartGuildManagerUITaskWithPrepare(guildId, null, "ModeInfo");
                                        }
                                    }
                                }
                            });
                        }
                    });
            });
        }

        /// <summary>
        /// Also checks that results exist, because the list is null before the first search. Rows
        /// get the invited ids so they can show which guilds already have an invitation.
        /// </summary>
        private void OnSearchGuildItemFill(AllianceGuildForInviteItemUIController ctrl, int index)
        {
            if (SearchedResultGuildList != null && index >= 0 && index < SearchedResultGuildList.Count)
            {
                var guildSimplestInfo = SearchedResultGuildList[index];
                ctrl.SetData(guildSimplestInfo, AllianceInfo, m_invitedGuildIds, m_dynamicResCacheDict, ViewGuild, InviteGuild);
            }
        }
        
        /// <summary>
        /// A successful invite refetches the alliance, so the new invitation enters
        /// m_invitedGuildIds and the result order.
        /// </summary>
        private void InviteGuild(uint guildId)
        {
            AllianceInviteReqNetworkTask.StartTask(guildId, res =>
            {
                if (res)
                {
                    UpdateAllianceInfo();                    
                }
            });
        }

        /// <summary>
        /// Writes the mode and reruns the pipeline only when it actually changed, which avoids
        /// redundant redraws when the same tab is clicked again.
        /// </summary>
        private void OnModeChanged(AllianceMemberUIController.Mode mode)
        {
            var uiInt = m_currIntent as UIIntentCustom;
            if (uiInt != null && uiInt.GetStructParam<int>(ModeKey) != (int) mode)
            {
                uiInt.SetParam(ModeKey, (int) mode); 
                StartUpdatePipeLine();
            }
        }

        /// <summary>
        /// Ignored while UI input is disabled.
        /// </summary>
        private void OnSearchButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            
            var gbCtrl = ctrl as AllianceMemberUIController;
            if (null != gbCtrl)
            {
                // An empty key clears the saved key and the results, leaving the saved search type
                // as it is. The redraw then shows a count of zero.
                if (string.IsNullOrEmpty(gbCtrl.GetKeyText()))
                {
                    ((UIIntentCustom)m_currIntent).SetParam(SearchKey, null);
                    ((UIIntentCustom)m_currIntent).SetParam(SearchResult, null);
                    StartUpdatePipeLine();
                }
                else
                {
                    DoSearch();
                }
            }
        }

        /// <summary>
        /// Key and type are saved before the request, so the view keeps them even if the request
        /// fails.
        /// </summary>
        private void DoSearch()
        {
            ((UIIntentCustom)m_currIntent).SetParam(SearchKey, m_mainCtrl.GetKeyText());
            ((UIIntentCustom)m_currIntent).SetParam(SearchTypeStr, m_mainCtrl.GetSearchType());

            var netTask = new GuildSearchReqNetTask(m_mainCtrl.GetKeyText(), m_mainCtrl.GetSearchType() == (int) SearchType.GuildName);
            netTask.EventOnStop += (task) =>
            {
                // On a network error the old results stay and no redraw happens.
                if (netTask.IsNetworkError)
                {
                    return;
                }
                // Results are ordered with the current invited ids before they are saved, and the
                // redraw then loads their icons, because IsNeedLoadDynamicRes sees a non-null
                // list.
                GuildListSorter.SortGuildList(netTask.GuildSimplestInfoList, m_invitedGuildIds);
                ((UIIntentCustom) m_currIntent).SetParam(SearchResult, netTask.GuildSimplestInfoList);
                StartUpdatePipeLine();
            };
            netTask.Start();
        }

        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            
            Close();
        }

        /// <summary>
        /// The alliance entry is released and the search state cleared at once. Pausing and
        /// returning to the previous task wait for the closing effect to finish.
        /// </summary>
        private void Close()
        {
            var mainUIEffect = m_mainCtrl.GetMainStateEffectInfo(false);
            var mainUIEffectUIProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[]{ mainUIEffect });
            var allianceId = ((UIIntentCustom)m_currIntent).GetStructParam<uint>(AllianceId);
            AllianceInfoDataDict.ReleaseAllianceInfoById(allianceId);

            ((UIIntentCustom)m_currIntent).SetParam(SearchKey, null);
            ((UIIntentCustom)m_currIntent).SetParam(SearchResult, null);
            // 动画播放完毕再跳转到下个界面
            PlayUIProcess(mainUIEffectUIProcess, onEnd: (proc, bo) =>
            {
                Pause();
                
                // Only a returnable intent, such as the one StartTask builds, knows where to go
                // back; with any other intent the task just pauses.
                var preIntent = m_currIntent as UIIntentReturnable;
                if (preIntent != null)
                {
                    UIManager.Instance.ReturnUITask(preIntent.PrevTaskIntent);
                }
            });
        }
        
#endregion
        
#region property  

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// Not cached: each access looks the id up in the store again, so it always reflects the
        /// last set, update or release.
        /// </summary>
        private AllianceInfo AllianceInfo
        {
            get
            {
                return AllianceInfoDataDict.GetAllianceInfoById(((UIIntentCustom)m_currIntent).GetStructParam<uint>(AllianceId));
            }
        }

        /// <summary>
        /// Null until a search succeeds, and again after an empty search or Close.
        /// </summary>
        private List<GuildSimplestInfo> SearchedResultGuildList
        {
            get { return ((UIIntentCustom)m_currIntent).GetClassParam<List<GuildSimplestInfo>>(SearchResult); }
        }
#endregion
    }
}

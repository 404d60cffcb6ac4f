/*
 * Drives a paged diplomacy screen that lists the friendly or hostile players, guilds and alliances
 * of either the player's guild or the player personally, and lets the user search for new targets
 * and change their standing. Entry goes through the two static starters, which run
 * PrepareForStartOrResume to fetch fresh relation data before the layer opens. Tab, filter, search
 * and server notifications feed a shared pair of lists (the full tab list and the filtered or
 * searched list that the rows index into). They then set pipeline mask bits and restart the update
 * pipeline, whose overrides rebuild data, load icons and redraw. Every edit request is sent to the
 * guild or the personal logic block depending on m_isGuildDiplomacy, and its reply updates the
 * matching row.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using EllaLio.ConfigData;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DiplomacyManagementUITask : GuildUITaskBase
    {
        /// <summary>
        /// Each value is used as an int bit index into the pipeline context's update mask, so the
        /// value is an index rather than a flag. Handlers set a bit before calling
        /// StartUpdatePipeLine, and the pipeline overrides test it to decide which stages run.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            OnSelectedTabChanged = 0,
            OnSortFilterChanged,
            OnSearchTypeChanged,
            OnDiplomacyChanged,
        }

        /// <summary>
        /// Player and Alliance each have their own search request, while GuildName and GuildCode
        /// share the guild search request, which is told which field to match.
        /// </summary>
        public enum SearchType
        {
            Player,
            Alliance,
            GuildName,
            GuildCode,
        }

        public DiplomacyManagementUITask(string name)
            : base(name)
        {
        }

        public const string TaskName = "DiplomacyManagementUITask";

        public const string ParamKeyIsGuildDiplomacy = "IsGuildDiplomacy";
        public const string ParamKeySearchType = "SearchType";
        public const string ParamKeySortFilter = "SortFilter";

        public const string TaskModeFriend = "Friend";
        public const string TaskModeEnemy = "Enemy";
        public const string TaskModeSearch = "Search";

        /// <summary>
        /// Cleared by OnSortFilterChange while a background click is being forwarded. This keeps
        /// the sort panel open when the click picked a filter entry, instead of closing every
        /// panel.
        /// </summary>
        private bool m_isCloseTips = false;
        /// <summary>
        /// While true, almost every button and row handler returns at once. It is true while a
        /// background click is being forwarded, so a click that falls through to a control under a
        /// panel does nothing. It stays true after a filter change leaves the panels open, until
        /// the next background click closes them.
        /// </summary>
        private bool m_isAnyTipShow = false;

        /// <summary>
        /// Taken from the first UI controller in InitAllUIControllers. Every view and handler
        /// method uses it without a null check, so they all depend on that step having run.
        /// </summary>
        private DiplomacyManagementUIController m_mainCtrl;

        #region PrepareTask

        /// <summary>
        /// Holds the whole friend or enemy tab in the order players, guilds, alliances. It is only
        /// rebuilt when the tab data is reloaded, so a filter change can re-filter it without
        /// asking the logic blocks again.
        /// </summary>
        private List<DiplomacyItemInfo> m_cachedDiplomacyItemInfoList = new List<DiplomacyItemInfo>();
        /// <summary>
        /// Holds the filtered view of the cached list, or the search results in search mode. Row
        /// controllers report an index into this list, so any change to it must be followed by a
        /// pipeline run that redraws the rows.
        /// </summary>
        private List<DiplomacyItemInfo> m_diplomacyItemInfoList = new List<DiplomacyItemInfo>();

        /// <summary>
        /// Remembers the row whose player popup is open, so diplomacy changes made from the popup
        /// can be applied to that row later.
        /// </summary>
        private DiplomacyItemUIController m_currSelectedPlayerItem = null;
        private CharacterSimpleInfoUITask m_characterSimpleInfoUITask = null;

        private SearchType m_searchType = SearchType.Player;
        /// <summary>
        /// Holds the last key that was sent, so pressing confirm twice with the same text sends
        /// only one request. It is cleared when the search tab is opened or the search type
        /// changes, which allows the same text to be searched again.
        /// </summary>
        private string m_lastSearchingKey = string.Empty;
        /// <summary>
        /// Casting -1 sets every bit of the flags value, so the filter test in
        /// UpdateDiplomacyItemInfoList passes every item type. The tab switches reset it to this
        /// value.
        /// </summary>
        private DiplomacyItemType m_sortFilterType = (DiplomacyItemType)(-1);
        private bool m_isGuildDiplomacy = false;
        /// <summary>
        /// Set when a notification or personal edit has already changed the lists in place.
        /// IsNeedUpdateDataCache reads it so the pipeline still runs, and UpdateDataCache turns it
        /// into the OnDiplomacyChanged mask bit and clears it.
        /// </summary>
        private bool m_isDiplomacyStateChange = false;

        /// <summary>
        /// Opens the guild variant. The IsGuildDiplomacy parameter is what switches every request,
        /// permission check and state calculation to the guild logic block. The filter starts at
        /// all types, and the search type starts at guild code.
        /// </summary>
        public static void StartGuildDiplomacyUITaskWithPrepare(UIIntent returnIntent, string mode = TaskModeFriend, Action<bool> onPrepareEnd = null)
        {
            var currIntent = new UIIntentReturnable(returnIntent, TaskName, mode);
            currIntent.SetParam(ParamKeySearchType, SearchType.GuildCode);
            currIntent.SetParam(ParamKeySortFilter, (DiplomacyItemType)(-1));
            currIntent.SetParam(ParamKeyIsGuildDiplomacy, true);
            UIManager.Instance.StartUITaskWithPrepare(currIntent, onPrepareEnd);
        }

        /// <summary>
        /// Opens the personal variant. It sets the same search type and filter defaults as the
        /// guild starter but does not set the IsGuildDiplomacy parameter.
        /// </summary>
        public static void StartPersonalDiplomacyUITaskWithPrepare(UIIntent returnIntent, string mode = TaskModeFriend, Action<bool> onPrepareEnd = null)
        {
            var currIntent = new UIIntentReturnable(returnIntent, TaskName, mode);
            currIntent.SetParam(ParamKeySearchType, SearchType.GuildCode);
            currIntent.SetParam(ParamKeySortFilter, (DiplomacyItemType)(-1));
            UIManager.Instance.StartUITaskWithPrepare(currIntent, onPrepareEnd);
        }

        #endregion

        #region UITask Life Cycle

        /// <summary>
        /// Search mode needs no server data, so it reports ready at once. Friend and enemy modes
        /// wait for the relation detail request, and onPrepareEnd receives that request's outcome.
        /// The cast assumes the intent came from a starter, since both build a UIIntentReturnable
        /// that carries the parameters.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            if (intent.TargetMode == TaskModeSearch)
            {
                onPrepareEnd(true);
            }
            else
            {
                var intentCustom = (UIIntentCustom)intent;
                SendDiplomacyDetailGetInfoReq(intent.TargetMode == TaskModeFriend, intentCustom.GetStructParam<bool>(ParamKeyIsGuildDiplomacy), onPrepareEnd);
            }
        }

        /// <summary>
        /// Registers Friend together with Enemy and Search as this task's modes. The handlers move
        /// between them by writing TargetMode on the current intent.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(TaskModeFriend, new string[]
            {
                TaskModeEnemy,
                TaskModeSearch,
            });
        }

        /// <summary>
        /// The intent parameters are read before base.OnStart so that the pipeline stages it
        /// triggers already see the right variant, filter and search type. The 3D layer blur is
        /// only turned on outside space, and OnPause and OnStop turn it off under the same test.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromIntet(intent as UIIntentCustom);
            if(!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// PlayerCtx comes from the game manager and can be null while shutting down, so the blur
        /// test is guarded here, unlike in OnPause.
        /// </summary>
        protected override void OnStop()
        {
            if(null != PlayerCtx)
            {
                if(!PlayerCtx.GetLBCharacter().IsInSpace())
                {
                    SceneManager.Instance.Enable3DLayerBlur(false);
                }
            }
            UnRegistNetEvent();
            UnRegistUIEvent();
            base.OnStop();
        }

        /// <summary>
        /// Network notifications are unsubscribed while paused, so changes that arrive in the
        /// meantime are missed. OnResume makes up for this by reloading or recomputing states.
        /// </summary>
        protected override void OnPause()
        {
            UnRegistNetEvent();
            m_isDiplomacyStateChange = false;
            if(!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            base.OnPause();
        }

        /// <summary>
        /// The parameters are read again because the screens opened from here store the current
        /// search type and filter in the intent before pausing.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromIntet(intent as UIIntentCustom);
            if (intent.TargetMode != TaskModeSearch)
            {
                // 返回自定义模式请求数据
                SendDiplomacyDetailGetInfoReq(intent.TargetMode == TaskModeFriend, m_isGuildDiplomacy, (bool res) =>
                {
                    // The layer is pushed only if it left the stack, so it is never pushed twice.
                    // base.OnResume runs inside the callback, after the data arrives. The method
                    // returns true before the reply comes. If the reload fails, the task goes back
                    // to the basic UI instead of showing stale lists.
                    if (res)
                    {
                        if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                        {
                            SceneManager.Instance.PushLayer(MainLayer);
                        }
                        RegistNetEvent();
                        if (!PlayerCtx.GetLBCharacter().IsInSpace())
                        {
                            SceneManager.Instance.Enable3DLayerBlur(true);
                        }
                        base.OnResume(intent, onPipelineEnd);
                    }
                    else
                    {
                        CommonUITaskHelper.ReturnToBasicUITask();
                    }
                });
                return true;
            }
            else
            {
                // Search mode has no reload request, so both lists recompute each item's state
                // from the local logic blocks. This covers relation changes made while paused,
                // when notifications were not received.
                foreach (var info in m_cachedDiplomacyItemInfoList)
                {
                    UpdateDiplomacyState(info);
                }
                foreach (var info in m_diplomacyItemInfoList)
                {
                    UpdateDiplomacyState(info);
                }
                if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(MainLayer);
                }
                if (!PlayerCtx.GetLBCharacter().IsInSpace())
                {
                    SceneManager.Instance.Enable3DLayerBlur(true);
                }
                RegistNetEvent();
                return base.OnResume(intent, onPipelineEnd);
            }
        }

        /// <summary>
        /// Runs the data stage either when the tab list must be rebuilt or when a notification or
        /// personal edit already changed the lists in place.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return NeedRefreshDiplomacyItemDataList() || m_isDiplomacyStateChange;
        }

        /// <summary>
        /// True on the first run, on resume, on a tab switch and on a filter change. These are the
        /// cases where m_diplomacyItemInfoList must be rebuilt from the cached list.
        /// </summary>
        private bool NeedRefreshDiplomacyItemDataList()
        {
            return m_currPipeLineCtx.m_isInitPipeLine
                || m_currPipeLineCtx.m_isTaskResume
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.OnSelectedTabChanged)
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.OnSortFilterChanged);
        }

        protected override void UpdateDataCache()
        {
            switch (m_currMode)
            {
                case TaskModeEnemy:
                case TaskModeFriend:
                    // The cache is rebuilt unless the sort filter bit is set. A first run passes
                    // true and reloads both lists. A filter change alone passes false, so the
                    // cached list is only filtered again.
                    if (NeedRefreshDiplomacyItemDataList())
                    {
                        UpdateDiplomacyItemInfoList(
                            !IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.OnSortFilterChanged));
                    }
                    // Moves the in-place change flag into the OnDiplomacyChanged mask bit, which
                    // makes IsNeedLoadDynamicRes load icons for any item that was just added. The
                    // flag is then cleared so the next pipeline run does not repeat the step.
                    if (m_isDiplomacyStateChange)
                    {
                        EnablePipelineStateMask(PipeLineStateMaskType.OnDiplomacyChanged);
                        m_isDiplomacyStateChange = false;
                    }
                    break;
                case TaskModeSearch:
                    break;
            }
        }

        /// <summary>
        /// The sort filter bit is left out. A filter change only removes entries, so every icon it
        /// needs was already loaded. Search results and in-place changes can bring in new icons.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return m_currPipeLineCtx.m_isInitPipeLine
                || m_currPipeLineCtx.m_isTaskResume
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.OnSelectedTabChanged)
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.OnDiplomacyChanged)
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.OnSearchTypeChanged);
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            var cacheList = new List<string>();
            // The shared item icons and profession icons are only collected on the first run.
            // Later runs only add the icons for the current list entries.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(cacheList);
                NpcUIHelper.CollectProfessionTypeIconResPath(cacheList);
            }

            // The icon source depends on the item type. Players use a square avatar icon, and
            // guilds and alliances add their logo parts through the guild helper, which appends to
            // cacheList itself.
            foreach (var info in m_diplomacyItemInfoList)
            {
                switch (info.DiplomacyItemType)
                {
                    case DiplomacyItemType.Player:
                        cacheList.Add(CharacterUIHelper.GetSquareIconFromAvatarId(info.PlayerSimplestInfo.m_avatarId));
                        break;
                    case DiplomacyItemType.Alliance:
                        GuildUIHelper.GetLogoResByLogoInfo(info.AllianceBasicInfo.m_logoInfo, cacheList);
                        break;
                    case DiplomacyItemType.Guild:
                        GuildUIHelper.GetLogoResByLogoInfo(info.GuildSimplestInfo.m_logoInfo, cacheList);
                        break;
                }
            }

            return cacheList;
        }

        /// <summary>
        /// The UI events are registered here and not in OnStart because this is the first point at
        /// which m_mainCtrl exists.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as DiplomacyManagementUIController;
            }
            RegistUIEvent();
            RegistNetEvent();
        }

        protected override void UpdateView()
        {
            // The panel opens and the list header data is set only on the first run and on resume.
            // Edit permission is always given in personal mode. In guild mode it needs the guild's
            // diplomacy update permission.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                PlayUIProcess(m_mainCtrl.GetDiplomacyPanelUIProcess(true, m_currMode == TaskModeSearch, false, false));
                m_mainCtrl.InitDiplomacyItemListData(PlayerCtx.GetLBGuild().GetGuildId(), PlayerCtx.GetLBGuild().GetAllianceId(),
                    !m_isGuildDiplomacy || PlayerCtx.GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_DiplomacyUpdate), m_isGuildDiplomacy);
            }

            switch (m_currMode)
            {
                case TaskModeEnemy:
                    UpdateView_Relation(false);
                    break;
                case TaskModeFriend:
                    UpdateView_Relation(true);
                    break;
                case TaskModeSearch:
                    UpdateView_Search();
                    break;
            }
        }

        /// <summary>
        /// The three button flags go one per tab, in the order friend, enemy, search, going by how
        /// this and UpdateView_Relation call them. The first list argument marks search mode.
        /// </summary>
        protected void UpdateView_Search()
        {
            m_mainCtrl.SetButtonState(false, false, true);
            m_mainCtrl.UpdateGuildDiplomacyItemList(true, false, m_diplomacyItemInfoList, m_dynamicResCacheDict);
        }

        protected void UpdateView_Relation(bool isFriend)
        {
            m_mainCtrl.SetButtonState(isFriend, !isFriend, false);
            m_mainCtrl.UpdateGuildDiplomacyItemList(false, isFriend, m_diplomacyItemInfoList, m_dynamicResCacheDict);
        }

        /// <summary>
        /// Only the guild variant depends on the player's guild. The personal variant stays open
        /// even when the player has no valid guild.
        /// </summary>
        protected override bool IsSelfGuildInvalid()
        {
            return m_isGuildDiplomacy && base.IsSelfGuildInvalid();
        }

        /// <summary>
        /// Server notifications only touch the guild variant. The personal variant updates itself
        /// from its own request replies and the popup callback.
        /// </summary>
        private void OnGuildDiplomacyUpdateNtf(GuildDiplomacyUpdateNtf ntf)
        {
            if (!m_isGuildDiplomacy)
            {
                return;
            }

            DiplomacyItemType oldItemType;
            switch (m_currMode)
            {
                case TaskModeFriend:
                    // On the friend tab every operation except EnemyRemove concerns this list.
                    // Only FriendAdd adds the entry. FriendRemove and EnemyAdd both take it off
                    // the friend list, since the target has left the friendly side.
                    if (ntf.OptType != (uint)DeplomacyOptType.EnemyRemove)
                    {
                        AddOrRemoveItemToDiplomacyList(ntf.PlayerInfo, ntf.GuildInfo, ntf.AllianceInfo, DiplomacyState.Friend, ntf.OptType == (uint)DeplomacyOptType.FriendAdd);
                        m_isDiplomacyStateChange = true;
                        // The player popup is closed if it is showing the player whose standing
                        // just changed, so it does not show an outdated relation.
                        if (m_characterSimpleInfoUITask != null && ntf.PlayerInfo != null && m_characterSimpleInfoUITask.State == Task.TaskState.Running
                            && m_characterSimpleInfoUITask.GetCurrPlayerUserId() == ntf.PlayerInfo.PlayerGameUserId)
                        {
                            m_characterSimpleInfoUITask.HideCharSimpleInfoPanel();
                        }
                        StartUpdatePipeLine();
                    }
                    break;
                case TaskModeEnemy:
                    // This mirrors the friend tab. EnemyAdd adds the entry, while FriendAdd and
                    // EnemyRemove take it off the enemy list.
                    if (ntf.OptType != (uint)DeplomacyOptType.FriendRemove)
                    {
                        AddOrRemoveItemToDiplomacyList(ntf.PlayerInfo, ntf.GuildInfo, ntf.AllianceInfo, DiplomacyState.Enemy, ntf.OptType == (uint)DeplomacyOptType.EnemyAdd);
                        m_isDiplomacyStateChange = true;
                        if (m_characterSimpleInfoUITask != null && ntf.PlayerInfo != null && m_characterSimpleInfoUITask.State == Task.TaskState.Running
                            && m_characterSimpleInfoUITask.GetCurrPlayerUserId() == ntf.PlayerInfo.PlayerGameUserId)
                        {
                            m_characterSimpleInfoUITask.HideCharSimpleInfoPanel();
                        }
                        StartUpdatePipeLine();
                    }
                    break;
                // The notification's type is taken from whichever info is present, checking
                // player, then guild, then alliance id. Only the first search result of that type
                // has its state recomputed and its row redrawn.
                case TaskModeSearch:
                    oldItemType = 0;
                    if (ntf.PlayerInfo != null)
                    {
                        oldItemType = DiplomacyItemType.Player;
                    }
                    else if (ntf.GuildInfo != null)
                    {
                        oldItemType = DiplomacyItemType.Guild;
                    }
                    else if (ntf.AllienceId > 0)
                    {
                        oldItemType = DiplomacyItemType.Alliance;
                    }
                    foreach (var info in m_diplomacyItemInfoList)
                    {
                        if (oldItemType == info.DiplomacyItemType)
                        {
                            UpdateDiplomacyState(info);
                            m_mainCtrl.UpdateSigleDiplomacyItem(true, info, m_dynamicResCacheDict);
                            break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Pressing the tab that is already open does nothing. Otherwise the data for the other tab
        /// is loaded before the mode changes, in the variant's own way.
        /// </summary>
        private void OnFriendButtonClick(UIControllerBase ctrl)
        {
            if (m_isAnyTipShow)
            {
                return;
            }
            if (m_currMode == TaskModeFriend)
            {
                return;
            }
            if (m_isGuildDiplomacy)
            {
                OnFriendButtonClick_Guild();
            }
            else
            {
                OnFriendButtonClick_Personal();
            }
        }

        private void OnEnemyButtonClick(UIControllerBase ctrl)
        {
            if (m_isAnyTipShow)
            {
                return;
            }
            if (m_currMode == TaskModeEnemy)
            {
                return;
            }
            if (m_isGuildDiplomacy)
            {
                OnEnemyButtonClick_Guild();
            }
            else
            {
                OnEnemyButtonClick_Personal();
            }
        }

        /// <summary>
        /// Search needs no data request, so the tab switches at once. The result list is cleared so
        /// rows from the old tab are not shown. The last key is cleared so the user can search for
        /// the same text again.
        /// </summary>
        private void OnSearchTabButtonClick(UIControllerBase ctrl)
        {
            if (m_isAnyTipShow)
            {
                return;
            }
            if (m_isGuildDiplomacy && !CheckCurrGuild())
            {
                return;
            }
            if (m_currMode == TaskModeSearch)
            {
                return;
            }
            m_isAnyTipShow = false;
            m_lastSearchingKey = string.Empty;
            m_mainCtrl.ChangeSearchState(m_searchType);
            m_diplomacyItemInfoList.Clear();
            m_currIntent.TargetMode = TaskModeSearch;
            EnablePipelineStateMask(PipeLineStateMaskType.OnSelectedTabChanged);
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
            process.AddChild(m_mainCtrl.GetDiplomacyPanelUIProcess(true, true, true, false));
            PlayUIProcess(process);
            StartUpdatePipeLine(m_currIntent);
        }

        /// <summary>
        /// Returns to the previous screen through CloseDiplomacyUITask, after the panel's hide
        /// animation.
        /// </summary>
        private void OnBackButtonClick(UIControllerBase ctrl)
        {
            if (m_isAnyTipShow)
            {
                return;
            }
            CloseDiplomacyUITask();
        }

        /// <summary>
        /// Only the personal variant goes back to the screen that opened it. The guild variant
        /// plays the hide animation and then goes to the basic UI.
        /// </summary>
        protected void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (m_isAnyTipShow)
            {
                return;
            }
            if (!m_isGuildDiplomacy)
            {
                CloseDiplomacyUITask();
            }
            else
            {
                PlayUIProcess(m_mainCtrl.GetDiplomacyPanelUIProcess(false, false, true, false), true,
                (UIProcess p, bool r) =>
                {
                    CommonUITaskHelper.ReturnToBasicUITask();
                });
            }
        }

        private void OnExplainButtonClick(UIControllerBase ctrl)
        {
            if (m_isAnyTipShow)
            {
                return;
            }
            PlayUIProcess(m_mainCtrl.GetIntroducePanelUIProcess(true, false, false));
        }

        /// <summary>
        /// The panel's filter buttons are set from the current filter before the panel opens, so
        /// the panel shows what is applied.
        /// </summary>
        private void OnSortFilterButtonClick(UIControllerBase ctrl)
        {
            if (m_isAnyTipShow)
            {
                return;
            }
            m_mainCtrl.SetFilterButtonState(m_sortFilterType);
            PlayUIProcess(m_mainCtrl.GetSortFilterPanelUIProcess(true, false, false));
        }

        /// <summary>
        /// This handler does not check m_isAnyTipShow, because it is reached while a background
        /// click is forwarded to the open filter panel. Clearing m_isCloseTips keeps that panel
        /// open. If the controller refuses the change, a tip explains that at least one filter must
        /// stay on.
        /// </summary>
        private void OnSortFilterChange(DiplomacyItemType changeType)
        {
            m_isCloseTips = false;
            if (m_mainCtrl.ChangeFilterButtonState(changeType))
            {
                m_sortFilterType = m_mainCtrl.GetFilterType();
                EnablePipelineStateMask(PipeLineStateMaskType.OnSortFilterChanged);
                StartUpdatePipeLine();
            }
            else
            {
                 TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LastFilterShouldRemain));
            }
        }

        /// <summary>
        /// The flags are raised before the click is forwarded, so handlers reached through the
        /// action are blocked, and the filter handler can veto the close. If no handler clears
        /// m_isCloseTips, every panel that is open closes in parallel and input is allowed again.
        /// </summary>
        private void OnBackGroundClick(UnityEngine.EventSystems.PointerEventData pointerData, Action<UnityEngine.EventSystems.PointerEventData> action)
        {
            m_isAnyTipShow = true;
            m_isCloseTips = true;
            if (action != null)
            {
                action(pointerData);
            }
            if (m_isCloseTips)
            {
                var process = 
                    UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
                if (m_mainCtrl.IsIntroducePanelShow())
                {
                    process.AddChild(m_mainCtrl.GetIntroducePanelUIProcess(false, false, false));
                }
                if (m_mainCtrl.IsSortFilterPanelShow())
                {
                    process.AddChild(m_mainCtrl.GetSortFilterPanelUIProcess(false, false, false));
                }
                if (m_mainCtrl.IsSearchTypePanelShow())
                {
                    process.AddChild(m_mainCtrl.GetSearchTypePanelUIProcess(false, false, false));
                }
                m_isAnyTipShow = false;
                PlayUIProcess(process);
            }
        }

        /// <summary>
        /// Empty keys and repeats of the last key send nothing. The key is stored before the
        /// request is sent, so a second press during the request is also ignored.
        /// </summary>
        private void OnSearchComfirmButtonClick(UIControllerBase ctrl)
        {
            if (m_isAnyTipShow)
            {
                return;
            }
            if(m_isGuildDiplomacy && !CheckCurrGuild())
            {
                return;
            }
            string searchKey = m_mainCtrl.GetSearchKey();
            if (string.IsNullOrEmpty(searchKey) || searchKey == m_lastSearchingKey)
            {
                return;
            }
            m_lastSearchingKey = searchKey;

            switch (m_searchType)
            {
                case SearchType.Player:
                    // A player search returns at most one player. A null result leaves an empty
                    // list, and the OnSearchTypeChanged bit still redraws it. The state is worked
                    // out from the player id alone.
                    var playerSearchReqTask = new PlayerSearchReqNetTask(searchKey);
                    playerSearchReqTask.EventOnStop += (Task task) =>
                    {
                        // A network error keeps the old results, which the shown rows still index.
                        PlayerSimplestInfo info = ((PlayerSearchReqNetTask)task).PlayerSimplestInfo;
                        if (((PlayerSearchReqNetTask)task).IsNetworkError)
                        {
                            return;
                        }
                        m_diplomacyItemInfoList.Clear();
                        if (info != null)
                        {
                            m_diplomacyItemInfoList.Add(new DiplomacyItemInfo(false, DiplomacyItemType.Player,
                                CalcDiplomacyType(info.m_gameUserId, 0, 0), info));
                        }
                        EnablePipelineStateMask(PipeLineStateMaskType.OnSearchTypeChanged);
                        StartUpdatePipeLine();
                    };
                    playerSearchReqTask.Start();
                    break;
                case SearchType.GuildName:
                case SearchType.GuildCode:
                    // The second argument is true only for GuildName, which tells the shared guild
                    // search which field to match against the key.
                    var guildSearchReqTask = new GuildSearchReqNetTask(searchKey, m_searchType == SearchType.GuildName);
                    guildSearchReqTask.EventOnStop += (Task task) =>
                    {
                        if (((GuildSearchReqNetTask)task).IsNetworkError)
                        {
                            return;
                        }
                        m_diplomacyItemInfoList.Clear();
                        foreach (var rawInfo in ((GuildSearchReqNetTask)task).GuildSimplestInfoList)
                        {
                            m_diplomacyItemInfoList.Add(new DiplomacyItemInfo(false, DiplomacyItemType.Guild,
                                CalcDiplomacyType(null, rawInfo.m_guild, 0), rawInfo));
                        }
                        EnablePipelineStateMask(PipeLineStateMaskType.OnSearchTypeChanged);
                        StartUpdatePipeLine();
                    };
                    guildSearchReqTask.Start();
                    break;
                case SearchType.Alliance:
                    var allianceSearchReqTask = new AllianceSearchReqNetTask(searchKey);
                    // Each returned alliance replaces the old results, and its state is worked out
                    // from the alliance id alone.
                    allianceSearchReqTask.EventOnStop += (Task task) =>
                    {
                        m_diplomacyItemInfoList.Clear();
                        foreach (var rawInfo in ((AllianceSearchReqNetTask)task).AllianceInfoList)
                        {
                            m_diplomacyItemInfoList.Add(new DiplomacyItemInfo(false, DiplomacyItemType.Alliance,
                                CalcDiplomacyType(null, 0, rawInfo.m_allianceId), rawInfo));
                        }
                        EnablePipelineStateMask(PipeLineStateMaskType.OnSearchTypeChanged);
                        StartUpdatePipeLine();
                    };
                    allianceSearchReqTask.Start();
                    break;
            }
        }

        private void OnSearchTypeButtonClick(UIControllerBase ctrl)
        {
            if (m_isAnyTipShow)
            {
                return;
            }
            PlayUIProcess(m_mainCtrl.GetSearchTypePanelUIProcess(true, false, false));
            m_mainCtrl.SetSearchType(m_searchType);
        }

        /// <summary>
        /// Choosing the same type again changes nothing. A new type clears the last key, so the
        /// same text can be searched under the new type.
        /// </summary>
        private void OnSearchTypeChange(SearchType itemType)
        {
            if (itemType == m_searchType)
            {
                return;
            }
            m_lastSearchingKey = string.Empty;
            m_searchType = itemType;
            m_mainCtrl.ChangeSearchState(m_searchType);
        }

        /// <summary>
        /// The row's index must be valid in m_diplomacyItemInfoList. While a background click is
        /// being forwarded, the row's selector is set back to the stored state, so a click that
        /// fell through does not change it. Choosing the current state sends nothing.
        /// </summary>
        private void OnDiplomacyTypeChanged(DiplomacyState type, DiplomacyItemUIController ctrl)
        {
            Debug.Log("DiplomacyManagementUITask OnDiplomacyTypeChanged");
            var diplomacyItem = m_diplomacyItemInfoList[ctrl.GetItemIndex()];
            if (diplomacyItem == null)
            {
                return;
            }
            var currDiplomaticType = diplomacyItem.DiplomacyState;
            if (m_isAnyTipShow)
            {
                ctrl.SetDiplomacyType(currDiplomaticType);
                return;
            }
            if (currDiplomaticType == type)
            {
                return;
            }

            if (m_isGuildDiplomacy)
            {
                OnDiplomacyTypeChanged_Guild(type, ctrl, diplomacyItem, currDiplomaticType);
            }
            else
            {
                OnDiplomacyTypeChanged_Personal(type, ctrl, diplomacyItem, currDiplomaticType);
            }
        }

        /// <summary>
        /// hasPermission comes from the row controller. Only the guild path checks it. The personal
        /// path always sends the removal.
        /// </summary>
        private void OnDiplomacyRemoveButonClick(DiplomacyItemUIController ctrl, bool hasPermission)
        {
            if (m_isAnyTipShow)
            {
                return;
            }
            var diplomacyItem = m_diplomacyItemInfoList[ctrl.GetItemIndex()];
            if (diplomacyItem == null)
            {
                return;
            }

            if (m_isGuildDiplomacy)
            {
                OnDiplomacyRemoveButonClick_Guild(ctrl, hasPermission, diplomacyItem);
            }
            else
            {
                OnDiplomacyRemoveButonClick_Personal(ctrl, diplomacyItem);
            }

        }

        /// <summary>
        /// Before leaving for another screen, the current search type and filter are stored in the
        /// intent, so OnResume restores them through InitDataFromIntet. The task pauses only after
        /// the next screen reports that it started.
        /// </summary>
        private void OnDiplomacyItemClick(DiplomacyItemUIController ctrl)
        {
            if (m_isAnyTipShow)
            {
                return;
            }
            if(m_isGuildDiplomacy && !CheckCurrGuild())
            {
                return;
            }
            var diplomacyItem = m_diplomacyItemInfoList[ctrl.GetItemIndex()];
            if (diplomacyItem == null)
            {
                return;
            }

            switch (diplomacyItem.DiplomacyItemType)
            {
                case DiplomacyItemType.Alliance:
                    ((UIIntentCustom)m_currIntent).SetParam(ParamKeySearchType, m_searchType);
                    ((UIIntentCustom)m_currIntent).SetParam(ParamKeySortFilter, m_sortFilterType);
                    AllianceInfoUITask.StartTask(diplomacyItem.AllianceBasicInfo.m_allianceId, m_currIntent, (bool res) =>
                    {
                        if(res)
                        {
                            Pause();
                        }
                    });
                    break;
                case DiplomacyItemType.Guild:
                    var guildId = diplomacyItem.GuildSimplestInfo.m_guild;
                    ((UIIntentCustom)m_currIntent).SetParam(ParamKeySearchType, m_searchType);
                    ((UIIntentCustom)m_currIntent).SetParam(ParamKeySortFilter, m_sortFilterType);
                    GuildManagerUITask.StartGuildManagerUITaskWithPrepare(guildId, m_currIntent, "ModeInfo",
                        (bool res) =>
                        {
                            if(res)
                            {
                                Pause();
                            }
                        });
                    break;
                case DiplomacyItemType.Player:
                    // Clicking your own row opens nothing. For any other player, the row's data is
                    // copied into a protocol info for the popup. The row is kept so that popup
                    // callbacks can update it.
                    if (diplomacyItem.PlayerSimplestInfo.m_gameUserId == PlayerCtx.m_gameUserId)
                    {
                        return;
                    } 
                    m_currSelectedPlayerItem = ctrl;
                    var sender = new ProPlayerSimplestInfo();
                    sender.PlayerGameUserId = diplomacyItem.PlayerSimplestInfo.m_gameUserId;
                    sender.Name = diplomacyItem.PlayerSimplestInfo.m_name;
                    sender.AvatarId = diplomacyItem.PlayerSimplestInfo.m_avatarId;
                    sender.Level = diplomacyItem.PlayerSimplestInfo.m_level;
                    sender.GuildId = diplomacyItem.PlayerSimplestInfo.m_guildId;
                    // The integer argument and the position types set where the popup sits next to
                    // the row's icon. The current intent is passed so the popup can open further
                    // screens that return here.
                    m_characterSimpleInfoUITask = CharacterSimpleInfoUITask.ShowCharacterSimpleInfoPanel("StartByChatPanel", sender, ctrl.GetSimpleCharacterPos(),
                            ctrl.GetCharacterIconSize(), 40, CharacterSimpleInfoUITask.PostionType.Right, CharacterSimpleInfoUITask.DiplomacyPostionType.Right,
                            m_currIntent);
                    RegisterCharacterSimpleInfoEvent();
                    break;
            }
        }

        /// <summary>
        /// The guild path checks guild membership first, because the player may have left the guild
        /// while the screen was open.
        /// </summary>
        private void OnDiplomacyTypeChanged_Guild(DiplomacyState type, DiplomacyItemUIController ctrl,
                    DiplomacyItemInfo item, DiplomacyState oldDiplomaticType)
        {
            Debug.Log("DiplomacyManagementUITask OnDiplomacyTypeChanged_Guild");
            if (!CheckCurrGuild())
            {
                return;
            }
            // The item's state is recomputed from local guild data first. If it has already become
            // the requested state, for example shown as Neutral but already Enemy after another
            // member's change, a tip says so and no request is sent.
            UpdateDiplomacyState(item);
            var newDiplomaticType = item.DiplomacyState;
            if (oldDiplomaticType != newDiplomaticType && type == newDiplomaticType)
            {
                switch (type)
                {
                    case DiplomacyState.Enemy:
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetDiplomacyEnemyRepetitively));
                        break;
                    case DiplomacyState.Friend:
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetDiplomacyFriendRepetitively));
                        break;
                    case DiplomacyState.Neutral:
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetDiplomacyNeutralRepetitively));
                        break;
                }
                return;
            }
            // Picking None only shows the missing permission tip. Neutral is sent as a removal
            // from whichever side the item was on before, EnemyRemove if it was Enemy and
            // FriendRemove otherwise.
            switch (type)
            {
                case DiplomacyState.None:
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetNeedPermissionStrByPermission(GuildPermission.GuildPermission_DiplomacyUpdate));
                    break;
                case DiplomacyState.Enemy:
                    SendGuildDiplomacyUpdateReq(item, DiplomacyState.Enemy, DeplomacyOptType.EnemyAdd, ctrl);
                    break;
                case DiplomacyState.Friend:
                    SendGuildDiplomacyUpdateReq(item, DiplomacyState.Friend, DeplomacyOptType.FriendAdd, ctrl);
                    break;
                case DiplomacyState.Neutral:
                    SendGuildDiplomacyUpdateReq(item, DiplomacyState.Neutral,
                        oldDiplomaticType == DiplomacyState.Enemy ? DeplomacyOptType.EnemyRemove : DeplomacyOptType.FriendRemove, ctrl);
                    break;
            }
        }

        /// <summary>
        /// Removal needs the row's permission flag. The operation follows the open tab, EnemyRemove
        /// on the enemy tab and FriendRemove otherwise.
        /// </summary>
        private void OnDiplomacyRemoveButonClick_Guild(DiplomacyItemUIController ctrl, bool hasPermission, DiplomacyItemInfo item)
        {
            if(!CheckCurrGuild())
            {
                return;
            }
            if (!hasPermission)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetNeedPermissionStrByPermission(GuildPermission.GuildPermission_DiplomacyUpdate));
                return;
            }
            SendGuildDiplomacyUpdateReq(item, DiplomacyState.None,
                m_currMode == TaskModeEnemy ? DeplomacyOptType.EnemyRemove : DeplomacyOptType.FriendRemove, ctrl);
        }

        /// <summary>
        /// The mode changes only after the detail request succeeds, so a failed reload keeps the
        /// current tab. The filter goes back to all types, because each tab starts unfiltered.
        /// </summary>
        private void OnFriendButtonClick_Guild()
        {
            if (!CheckCurrGuild())
            {
                return;
            }
            SendGuildDiplomacyDetailInfoReq(true, (bool res) =>
            {
                if (res)
                {
                    m_sortFilterType = (DiplomacyItemType)(-1);
                    m_currIntent.TargetMode = TaskModeFriend;
                    EnablePipelineStateMask(PipeLineStateMaskType.OnSelectedTabChanged);
                    var process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                        UIProcess.ProcessExecMode.Serial);
                    process.AddChild(m_mainCtrl.GetDiplomacyPanelUIProcess(true, false, true, false));
                    PlayUIProcess(process);
                    StartUpdatePipeLine(m_currIntent);
                }
            });
        }

        /// <summary>
        /// Same flow as the friend button, but it loads the enemy detail and switches to the enemy
        /// tab.
        /// </summary>
        private void OnEnemyButtonClick_Guild()
        {
            if (!CheckCurrGuild())
            {
                return;
            }
            m_isAnyTipShow = false;
            SendGuildDiplomacyDetailInfoReq(false, (bool res) =>
            {
                if (res)
                {
                    m_sortFilterType = (DiplomacyItemType)(-1);
                    m_currIntent.TargetMode = TaskModeEnemy;
                    EnablePipelineStateMask(PipeLineStateMaskType.OnSelectedTabChanged);
                    var process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                        UIProcess.ProcessExecMode.Serial);
                    process.AddChild(m_mainCtrl.GetDiplomacyPanelUIProcess(true, false, true, false));
                    PlayUIProcess(process);
                    StartUpdatePipeLine(m_currIntent);
                }
            });
        }

        /// <summary>
        /// Unlike the guild path, there is no membership check and no recheck of the local state.
        /// The request is sent straight away, and a Neutral pick becomes a removal from the item's
        /// previous side.
        /// </summary>
        private void OnDiplomacyTypeChanged_Personal(DiplomacyState type, DiplomacyItemUIController ctrl,
            DiplomacyItemInfo item, DiplomacyState oldDiplomaticType)
        {
            Debug.Log("DiplomacyManagementUITask OnDiplomacyTypeChanged_Personal");
            switch (type)
            {
                case DiplomacyState.None:
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetNeedPermissionStrByPermission(GuildPermission.GuildPermission_DiplomacyUpdate));
                    break;
                case DiplomacyState.Enemy:
                    SendPersonalDiplomacyUpdateReq(item, DiplomacyState.Enemy, DeplomacyOptType.EnemyAdd, ctrl);
                    break;
                case DiplomacyState.Friend:
                    SendPersonalDiplomacyUpdateReq(item, DiplomacyState.Friend, DeplomacyOptType.FriendAdd, ctrl);
                    break;
                case DiplomacyState.Neutral:
                    SendPersonalDiplomacyUpdateReq(item, DiplomacyState.Neutral,
                        oldDiplomaticType == DiplomacyState.Enemy ? DeplomacyOptType.EnemyRemove : DeplomacyOptType.FriendRemove, ctrl);
                    break;
            }
        }

        /// <summary>
        /// Removes the entry from the side matching the open tab, with no permission check.
        /// </summary>
        private void OnDiplomacyRemoveButonClick_Personal(DiplomacyItemUIController ctrl, DiplomacyItemInfo item)
        {
            SendPersonalDiplomacyUpdateReq(item, DiplomacyState.None,
                m_currMode == TaskModeEnemy ? DeplomacyOptType.EnemyRemove : DeplomacyOptType.FriendRemove, ctrl);
        }

        /// <summary>
        /// The personal data is refreshed through the three simple info requests before the tab
        /// switches. The filter is reset to all types, as in the guild path.
        /// </summary>
        private void OnFriendButtonClick_Personal()
        {
            SendPersonalDiplomacyDetailInfoReq(true, (bool res) =>
            {
                if (res)
                {
                    m_sortFilterType = (DiplomacyItemType)(-1);
                    m_currIntent.TargetMode = TaskModeFriend;
                    EnablePipelineStateMask(PipeLineStateMaskType.OnSelectedTabChanged);
                    var process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                        UIProcess.ProcessExecMode.Serial);
                    process.AddChild(m_mainCtrl.GetDiplomacyPanelUIProcess(true, false, true, false));
                    PlayUIProcess(process);
                    StartUpdatePipeLine(m_currIntent);
                }
            });
        }

        private void OnEnemyButtonClick_Personal()
        {
            SendPersonalDiplomacyDetailInfoReq(false, (bool res) =>
            {
                if (res)
                {
                    m_sortFilterType = (DiplomacyItemType)(-1);
                    m_currIntent.TargetMode = TaskModeEnemy;
                    EnablePipelineStateMask(PipeLineStateMaskType.OnSelectedTabChanged);
                    var process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                        UIProcess.ProcessExecMode.Serial);
                    process.AddChild(m_mainCtrl.GetDiplomacyPanelUIProcess(true, false, true, false));
                    PlayUIProcess(process);
                    StartUpdatePipeLine(m_currIntent);
                }
            });
        }

        /// <summary>
        /// A null intent, meaning one that is not a UIIntentCustom, leaves the current values
        /// unchanged.
        /// </summary>
        private void InitDataFromIntet(UIIntentCustom intent)
        {
            if (intent != null)
            {
                m_sortFilterType = intent.GetStructParam<DiplomacyItemType>(ParamKeySortFilter);
                m_searchType = intent.GetStructParam<SearchType>(ParamKeySearchType);
                m_isGuildDiplomacy = intent.GetStructParam<bool>(ParamKeyIsGuildDiplomacy);
            }
        }

        /// <summary>
        /// Only when updateCacheList is true is the cached list rebuilt from the guild's view info
        /// or from the personal id lists. The displayed list is then always filtered again from the
        /// cache. Search mode returns before filtering, so search results are never replaced here.
        /// </summary>
        void UpdateDiplomacyItemInfoList(bool updateCacheList)
        {
            switch (m_currMode)
            {
                case TaskModeEnemy:  // 敌对列表获取
                    if (updateCacheList)
                    {
                        m_cachedDiplomacyItemInfoList.Clear();

                        List<PlayerSimplestInfo> playerList;
                        List<GuildSimplestInfo> guildList;
                        List<AllianceBasicInfo> allianceList;

                        LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();

                        if (m_isGuildDiplomacy)
                        {
                            playerList = lbGuild.GuildDiplomacyEnemyViewInfo.m_enemyPlayer;
                            guildList = lbGuild.GuildDiplomacyEnemyViewInfo.m_enemyGuild;
                            allianceList = lbGuild.GuildDiplomacyEnemyViewInfo.m_enemyAllience;
                        }
                        else
                        {
                            // These lists are scratch outputs that the cache lookup methods need.
                            // Only the info lists they produce are used here.
                            var guidList = new List<string>();
                            var guildIdList = new List<uint>();
                            var allianceIdList = new List<uint>();
                            var onlineStateList = new List<int>();
                            var lbDiplomacyClient = (LogicBlockDiplomacyClient)(PlayerCtx.GetLBDiplomacy());
                            PlayerCtx.GetLBPlayerInfoCache().TryGetPlayerSimplestInfoList(lbDiplomacyClient.GetPlayerDiplomacyEnemyPlayerIdList(), out playerList, ref guidList, ref onlineStateList);
                            lbGuild.TryGetGuildSimpleInfoList(lbDiplomacyClient.GetPlayerDiplomacyEnemyGuildIdList(), out guildList, ref guildIdList);
                            lbGuild.TryGetGuildSimpleInfoList(lbDiplomacyClient.GetPlayerDiplomacyEnemyAllienceIdList(), out allianceList, ref allianceIdList);
                        }

                        AddPlayerListToDiplomacyCacheList(playerList, DiplomacyState.Enemy);
                        AddGuildListToDiplomacyCacheList(guildList, DiplomacyState.Enemy);
                        AddAllianceListToDiplomacyCacheList(allianceList, DiplomacyState.Enemy);
                    }
                    break;
                case TaskModeFriend: // 友好列表获取
                    if (updateCacheList)
                    {
                        m_cachedDiplomacyItemInfoList.Clear();

                        List<PlayerSimplestInfo> playerList;
                        List<GuildSimplestInfo> guildList;
                        List<AllianceBasicInfo> allianceList;

                        LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();
                        if (m_isGuildDiplomacy)
                        {
                            playerList = lbGuild.GuildDiplomacyFriendlyViewInfo.m_friendlyPlayer;
                            guildList = lbGuild.GuildDiplomacyFriendlyViewInfo.m_friendlyGuild;
                            allianceList = lbGuild.GuildDiplomacyFriendlyViewInfo.m_friendlyAllience;
                        }
                        else
                        {
                            var guidList = new List<string>();
                            var guildIdList = new List<uint>();
                            var allianceIdList = new List<uint>();
                            var onlineStateList = new List<int>();
                            var lbDiplomacyClient = (LogicBlockDiplomacyClient)(PlayerCtx.GetLBDiplomacy());
                            PlayerCtx.GetLBPlayerInfoCache().TryGetPlayerSimplestInfoList(lbDiplomacyClient.GetPlayerDiplomacyFriendPlayerIdList(), out playerList, ref guidList, ref onlineStateList);
                            lbGuild.TryGetGuildSimpleInfoList(lbDiplomacyClient.GetPlayerDiplomacyFriendGuildIdList(), out guildList, ref guildIdList);
                            lbGuild.TryGetGuildSimpleInfoList(lbDiplomacyClient.GetPlayerDiplomacyFriendAllienceIdList(), out allianceList, ref allianceIdList);
                        }

                        AddPlayerListToDiplomacyCacheList(playerList, DiplomacyState.Friend);
                        AddGuildListToDiplomacyCacheList(guildList, DiplomacyState.Friend);
                        AddAllianceListToDiplomacyCacheList(allianceList, DiplomacyState.Friend);
                    }
                    break;
                case TaskModeSearch:
                    return;
            }
            // A flags test keeps an item only when every bit of its type is set in the filter.
            // With the default -1 every item passes, and with a filter holding only the guild bit,
            // only guild items are kept.
            m_diplomacyItemInfoList.Clear();
            foreach (var info in m_cachedDiplomacyItemInfoList)
            {
                if ((m_sortFilterType & info.DiplomacyItemType) == info.DiplomacyItemType)
                {
                    m_diplomacyItemInfoList.Add(info);
                }
            }
        }

        /// <summary>
        /// The first player added carries the group title flag, and later ones do not. An empty
        /// list adds nothing, and the list itself must not be null. The guild and alliance versions
        /// below work the same way.
        /// </summary>
        void AddPlayerListToDiplomacyCacheList(List<PlayerSimplestInfo> playerList, DiplomacyState diplomacyState)
        {
            bool showTitleDesc = true;
            foreach (var player in playerList)
            {
                m_cachedDiplomacyItemInfoList.Add(new DiplomacyItemInfo(showTitleDesc, DiplomacyItemType.Player, diplomacyState, player));
                showTitleDesc = false;
            }
        }
        void AddGuildListToDiplomacyCacheList(List<GuildSimplestInfo> guildList, DiplomacyState diplomacyState)
        {
            bool showTitleDesc = true;
            foreach (var guild in guildList)
            {
                m_cachedDiplomacyItemInfoList.Add(new DiplomacyItemInfo(showTitleDesc, DiplomacyItemType.Guild, diplomacyState, guild));
                showTitleDesc = false;
            }
        }
        void AddAllianceListToDiplomacyCacheList(List<AllianceBasicInfo> allianceList, DiplomacyState diplomacyState)
        {
            bool showTitleDesc = true;
            foreach (var alliance in allianceList)
            {
                m_cachedDiplomacyItemInfoList.Add(new DiplomacyItemInfo(showTitleDesc, DiplomacyItemType.Alliance, diplomacyState, alliance));
                showTitleDesc = false;
            }
        }

        /// <summary>
        /// Converts each protocol info that is present into the local info type and applies the
        /// same add or remove to it. A notification can carry more than one kind.
        /// </summary>
        void AddOrRemoveItemToDiplomacyList(ProPlayerSimplestInfo player, ProGuildSimplestInfo guild, ProAllianceBasicInfo alliance, DiplomacyState diplomacyState, bool add)
        {
            if (player != null)
            {
                var playerInfo = CommonLogicUtil.Convert2PlayerSimplestInfo(player);
                AddOrRemovePlayerItemToDiplomacyList(playerInfo, diplomacyState, add);
            }
            if (guild != null)
            {
                var guildInfo = CommonLogicUtil.Convert2GuildSimplestInfo(guild);
                AddOrRemoveGuildItemToDiplomacyList(guildInfo, diplomacyState, add);
            }
            if (alliance != null)
            {
                var allianceInfo = CommonLogicUtil.Convert2AllianceBasicInfo(alliance);
                AddOrRemoveAllianceItemToDiplomacyList(allianceInfo, diplomacyState, add);
            }
        }

        /// <summary>
        /// Overload for infos that are already local, used when a personal edit takes the edited
        /// row off the list.
        /// </summary>
        void AddOrRemoveItemToDiplomacyList(PlayerSimplestInfo player, GuildSimplestInfo guild, AllianceBasicInfo alliance, DiplomacyState diplomacyState, bool add)
        {
            if (player != null)
            {
                AddOrRemovePlayerItemToDiplomacyList(player, diplomacyState, add);
            }
            if (guild != null)
            {
                AddOrRemoveGuildItemToDiplomacyList(guild, diplomacyState, add);
            }
            if (alliance != null)
            {
                AddOrRemoveAllianceItemToDiplomacyList(alliance, diplomacyState, add);
            }
        }

        /// <summary>
        /// An added guild is appended to both lists as the same object, no matter what the sort
        /// filter is. Removal matches on guild id, and when no entry matches, the search gives null
        /// and nothing is removed.
        /// </summary>
        void AddOrRemoveGuildItemToDiplomacyList(GuildSimplestInfo guildSimpleInfo, DiplomacyState diplomacyState, bool add)
        {
            if (add)
            {
                var item = new DiplomacyItemInfo(false, DiplomacyItemType.Guild, diplomacyState, guildSimpleInfo);
                m_diplomacyItemInfoList.Add(item);
                m_cachedDiplomacyItemInfoList.Add(item);
            }
            else
            {
                m_diplomacyItemInfoList.Remove(m_diplomacyItemInfoList.Find(item => item.DiplomacyItemType == DiplomacyItemType.Guild && item.GuildSimplestInfo.m_guild == guildSimpleInfo.m_guild));
                m_cachedDiplomacyItemInfoList.Remove(m_cachedDiplomacyItemInfoList.Find(item => item.DiplomacyItemType == DiplomacyItemType.Guild && item.GuildSimplestInfo.m_guild == guildSimpleInfo.m_guild));
            }

            // After an add or remove, the first guild entry left in the shown list gets the title
            // flag. If the titled entry was removed, the next guild entry takes the title.
            var firstItem = m_diplomacyItemInfoList.Find(item => item.DiplomacyItemType == DiplomacyItemType.Guild);
            if (firstItem != null)
            {
                firstItem.ShowTitle = true;
            }
        }

        /// <summary>
        /// Same add, remove and title handling for players, matched on game user id.
        /// </summary>
        void AddOrRemovePlayerItemToDiplomacyList(PlayerSimplestInfo playerSimpleInfo, DiplomacyState diplomacyState, bool add)
        {
            if (add)
            {
                var item = new DiplomacyItemInfo(false, DiplomacyItemType.Player, diplomacyState, playerSimpleInfo);
                m_diplomacyItemInfoList.Add(item);
                m_cachedDiplomacyItemInfoList.Add(item);
            }
            else
            {
                m_diplomacyItemInfoList.Remove(m_diplomacyItemInfoList.Find(item => item.DiplomacyItemType == DiplomacyItemType.Player && item.PlayerSimplestInfo.m_gameUserId == playerSimpleInfo.m_gameUserId));
                m_cachedDiplomacyItemInfoList.Remove(m_cachedDiplomacyItemInfoList.Find(item => item.DiplomacyItemType == DiplomacyItemType.Player && item.PlayerSimplestInfo.m_gameUserId == playerSimpleInfo.m_gameUserId));
            }

            var firstItem = m_diplomacyItemInfoList.Find(item => item.DiplomacyItemType == DiplomacyItemType.Player);
            if (firstItem != null)
            {
                firstItem.ShowTitle = true;
            }
        }

        /// <summary>
        /// Same add, remove and title handling for alliances, matched on alliance id.
        /// </summary>
        void AddOrRemoveAllianceItemToDiplomacyList(AllianceBasicInfo allianceBasicInfo, DiplomacyState diplomacyState, bool add)
        {
            if (add)
            {
                var item = new DiplomacyItemInfo(false, DiplomacyItemType.Alliance, diplomacyState, allianceBasicInfo);
                m_diplomacyItemInfoList.Add(item);
                m_cachedDiplomacyItemInfoList.Add(item);
            }
            else
            {
                m_diplomacyItemInfoList.Remove(m_diplomacyItemInfoList.Find(item => item.DiplomacyItemType == DiplomacyItemType.Alliance && item.AllianceBasicInfo.m_allianceId == allianceBasicInfo.m_allianceId));
                m_cachedDiplomacyItemInfoList.Remove(m_cachedDiplomacyItemInfoList.Find(item => item.DiplomacyItemType == DiplomacyItemType.Alliance && item.AllianceBasicInfo.m_allianceId == allianceBasicInfo.m_allianceId));
            }

            var firstItem = m_diplomacyItemInfoList.Find(item => item.DiplomacyItemType == DiplomacyItemType.Alliance);
            if (firstItem != null)
            {
                firstItem.ShowTitle = true;
            }
        }

        /// <summary>
        /// The caller passes only one id for the item type, with null or 0 in the others. The state
        /// comes from the guild logic block or the personal diplomacy logic block, depending on the
        /// variant.
        /// </summary>
        DiplomacyState CalcDiplomacyType(string playerId, uint guildId, uint allianceId)
        {
            if (m_isGuildDiplomacy)
            {
                // 计算公会
                LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();
                return lbGuild.GetGuildDiplomacyState(playerId, guildId, allianceId);
            }
            else
            {
                // 计算个人
                LogicBlockDiplomacyClient lbDiplomacy = (LogicBlockDiplomacyClient)(PlayerCtx.GetLBDiplomacy());
                return lbDiplomacy.CalcPersonalDiplomacyState(playerId, guildId, allianceId);
            }
        }
        /// <summary>
        /// Recomputes one item's state from the id that matches its type, so a row reflects local
        /// data that has changed.
        /// </summary>
        void UpdateDiplomacyState(DiplomacyItemInfo item)
        {
            switch (item.DiplomacyItemType)
            {
                case DiplomacyItemType.Player:
                    item.DiplomacyState = CalcDiplomacyType(item.PlayerSimplestInfo.m_gameUserId, 0, 0);
                    break;
                case DiplomacyItemType.Guild:
                    item.DiplomacyState = CalcDiplomacyType(null, item.GuildSimplestInfo.m_guild, 0);
                    break;
                case DiplomacyItemType.Alliance:
                    item.DiplomacyState = CalcDiplomacyType(null, 0, item.AllianceBasicInfo.m_allianceId);
                    break;
            }
        }

        /// <summary>
        /// Every listener and event added here must be removed in UnRegistUIEvent. A subscription
        /// that stays in place would call into this task after it stops.
        /// </summary>
        protected void RegistUIEvent()
        {
            if(null != m_mainCtrl)
            {
                m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
                m_mainCtrl.SetButtonClickListener("m_backButton", OnBackButtonClick);
                m_mainCtrl.SetButtonClickListener("m_friendButton", OnFriendButtonClick);
                m_mainCtrl.SetButtonClickListener("m_enemyButton", OnEnemyButtonClick);
                m_mainCtrl.SetButtonClickListener("m_searchButton", OnSearchTabButtonClick);
                m_mainCtrl.SetButtonClickListener("m_explainButton", OnExplainButtonClick);
                m_mainCtrl.SetButtonClickListener("m_sortButton", OnSortFilterButtonClick);
                m_mainCtrl.SetButtonClickListener("m_searchSortButton", OnSearchTypeButtonClick);
                m_mainCtrl.SetButtonClickListener("m_searchConfrimButton", OnSearchComfirmButtonClick);

                m_mainCtrl.m_passEventCtrl.EventOnPointClick += OnBackGroundClick;
                m_mainCtrl.EventOnDiplomacyTypeChanged += OnDiplomacyTypeChanged;
                m_mainCtrl.EventOnSearchTypeChanged += OnSearchTypeChange;
                m_mainCtrl.EventOnSortFilterChanged += OnSortFilterChange;
                m_mainCtrl.EventOnDiplomacyItemRenoveButtonClick += OnDiplomacyRemoveButonClick;
                m_mainCtrl.EventOnDiplomacyItemClick += OnDiplomacyItemClick;
            }
        }

        /// <summary>
        /// Passing null clears each button listener. The event unsubscriptions mirror RegistUIEvent
        /// one for one.
        /// </summary>
        protected void UnRegistUIEvent()
        {
            if(null != m_mainCtrl)
            {
                m_mainCtrl.SetButtonClickListener("m_closeButton", null);
                m_mainCtrl.SetButtonClickListener("m_backButton", null);
                m_mainCtrl.SetButtonClickListener("m_friendButton", null);
                m_mainCtrl.SetButtonClickListener("m_enemyButton", null);
                m_mainCtrl.SetButtonClickListener("m_searchButton", null);
                m_mainCtrl.SetButtonClickListener("m_explainButton", null);
                m_mainCtrl.SetButtonClickListener("m_sortButton", null);
                m_mainCtrl.SetButtonClickListener("m_searchSortButton", null);
                m_mainCtrl.SetButtonClickListener("m_searchConfrimButton", null);

                m_mainCtrl.m_passEventCtrl.EventOnPointClick -= OnBackGroundClick;
                m_mainCtrl.EventOnDiplomacyTypeChanged -= OnDiplomacyTypeChanged;
                m_mainCtrl.EventOnSearchTypeChanged -= OnSearchTypeChange;
                m_mainCtrl.EventOnSortFilterChanged -= OnSortFilterChange;
                m_mainCtrl.EventOnDiplomacyItemRenoveButtonClick -= OnDiplomacyRemoveButonClick;
                m_mainCtrl.EventOnDiplomacyItemClick -= OnDiplomacyItemClick;
            }
        }

        /// <summary>
        /// Called from InitAllUIControllers and from each resume path, and undone by OnPause and
        /// OnStop. Calling it twice without an unregister in between would subscribe the handler
        /// twice.
        /// </summary>
        protected void RegistNetEvent()
        {
            if(null != PlayerCtx)
            {
                PlayerCtx.EventOnGuildDiplomacyUpdateNtf += OnGuildDiplomacyUpdateNtf;
            }
        }

        protected void UnRegistNetEvent()
        {
            if(null != PlayerCtx)
            {
                PlayerCtx.EventOnGuildDiplomacyUpdateNtf -= OnGuildDiplomacyUpdateNtf;
            }
        }

        /// <summary>
        /// The enum value is passed as the bit index into the current pipeline context's mask.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// The popup's own button bindings are removed first, so its detail, mail, team invite and
        /// diplomacy actions reach this task's handlers.
        /// </summary>
        private void RegisterCharacterSimpleInfoEvent()
        {
            if (m_characterSimpleInfoUITask != null)
            {
                m_characterSimpleInfoUITask.UnRegisterOutSideBindUIEvent();
                m_characterSimpleInfoUITask.EventOnCharacterDetailButtonClick += CharSimpleTask_CharacterDetailButtonClick;
                m_characterSimpleInfoUITask.EventOnSendMailButtonClick += CharSimpleTask_SendMailButtonClick;
                m_characterSimpleInfoUITask.EventOnTeamInviteButtonClick += CharSimpleTask_TeamInviteButtonClick;
                m_characterSimpleInfoUITask.EventOnDiplomacyUpdate += CharSimpleTask_OnDiplomacyUpdate;
            }
        }

        void CharSimpleTask_CharacterDetailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            // The player is treated as the local player when the names match, which opens the self
            // character screen without asking the server.
            if (PlayerCtx.m_playerName == playerInfo.Name)
            {
                Pause();

                ((UIIntentCustom)m_currIntent).SetParam(ParamKeySearchType, m_searchType);
                ((UIIntentCustom)m_currIntent).SetParam(ParamKeySortFilter, m_sortFilterType);
                var nextIntent = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_Self");
                UIManager.Instance.StartUITask(nextIntent, true);
            }
            else
            {
                // For other players, the observe request must succeed before this task pauses. On
                // failure the task stays open and shows the error tip.
                var req = new CharactorObserveReqNetTas(playerInfo.PlayerGameUserId);
                req.EventOnStop += (Task returnTask) =>
                {
                    CharactorObserveReqNetTas task = returnTask as CharactorObserveReqNetTas;

                    if (task == null)
                    {
                        return;
                    }

                    if (task.IsNetworkError)
                    {
                        return;
                    }

                    int result = task.m_ackResult;

                    if (result == (int)ErrorCodes.OK)
                    {
                        Pause();

                        ((UIIntentCustom)m_currIntent).SetParam(ParamKeySearchType, m_searchType);
                        ((UIIntentCustom)m_currIntent).SetParam(ParamKeySortFilter, m_sortFilterType);

                        CharactorObserverAck otherCharacterInfo = task.m_charactorObserverAckInfo;

                        var nextIntent = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_AnotherPlayer");
                        nextIntent.SetParam(CharacterInfoUITask.AnotherPlayerInfoParamName, otherCharacterInfo);
                        UIManager.Instance.StartUITask(nextIntent, true);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(result);
                        Debug.LogError("SpaceStation::CharSimpleTask_CharacterDetailButtonClick CharactorObserveReqNetTas Fail: result " + result);
                    }
                };
                req.Start();
            }
        }

        /// <summary>
        /// The task pauses and stores its search type and filter in the intent, so the mail screen
        /// can return here with them restored.
        /// </summary>
        void CharSimpleTask_SendMailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            Pause();
            ((UIIntentCustom)m_currIntent).SetParam(ParamKeySearchType, m_searchType);
            ((UIIntentCustom)m_currIntent).SetParam(ParamKeySortFilter, m_sortFilterType);
            MailUITask.StartTask(m_currIntent, MailUITask.Mode.SendPrivate, playerInfo);
        }

        /// <summary>
        /// The invite window starts without pausing this task, so the diplomacy screen stays
        /// underneath.
        /// </summary>
        void CharSimpleTask_TeamInviteButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            var tracer = new UIIntentCustom("TeamInviteWindowUITask", "TeamInviteWindowUITaskMode_Normal");
            tracer.SetParam("PlayerName", playerInfo.Name);
            tracer.SetParam("PlayerGameUserId", playerInfo.PlayerGameUserId);
            UIManager.Instance.StartUITask(tracer, false);
        }

        /// <summary>
        /// Asks for confirmation, then sends the member removal. A network error is ignored, and
        /// any other non-OK result shows its error tip.
        /// </summary>
        public void CharSimpleTask_ExpelGuildButtonClick(ProPlayerSimpleInfo playerInfo)
        {
            LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();
            if (lbGuild != null)
            {
                string msg = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ExpelGuild),
                    playerInfo.PlayerName);
                MsgBoxUITask.ShowMsgBox(msg, true,
                    () =>
                    {
                        GuildMemberRemoveReqNetTask task = new GuildMemberRemoveReqNetTask(playerInfo.PlayerGameUserId);
                        task.EventOnStop += (Task t) =>
                        {
                            GuildMemberRemoveReqNetTask rmTask = t as GuildMemberRemoveReqNetTask;
                            if (rmTask == null || rmTask.IsNetworkError)
                            {
                                return;
                            }

                            if (rmTask.Result != (int)ErrorCodes.OK)
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(rmTask.Result);
                            }
                        };
                        task.Start();
                    });
            }
        }

        /// <summary>
        /// The hide animation plays first. Pausing and returning run only in its callback.
        /// CurrentIntent must be a UIIntentReturnable, which is what both starters create.
        /// </summary>
        void CloseDiplomacyUITask()
        {
            var process = 
                UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            process.AddChild(m_mainCtrl.GetDiplomacyPanelUIProcess(false, false, false, true));
            PlayUIProcess(process, true,
            (UIProcess p, bool r) =>
            {
                Pause();
                UIManager.Instance.ReturnUITask((CurrentIntent as UIIntentReturnable).PrevTaskIntent);
            });
        }

        /// <summary>
        /// Only the personal variant reacts. A personal change updates or removes the remembered
        /// row. Other changes only redraw that row.
        /// </summary>
        void CharSimpleTask_OnDiplomacyUpdate(string playerUserId, bool isPersonal, DiplomacyState state)
        {
            if (!m_isGuildDiplomacy)
            {
                if (isPersonal)
                {
                    OnPersonalDiplomacyStateChanged(m_currSelectedPlayerItem, state);
                }
                else
                {
                    m_mainCtrl.UpdateSigleDiplomacyItem(m_currMode == TaskModeSearch, m_currSelectedPlayerItem, m_dynamicResCacheDict);
                }
            }
        }

        void SendDiplomacyDetailGetInfoReq(bool isFriendList, bool isGuild, Action<bool> onEnd)
        {
            if(isGuild)
            {
                SendGuildDiplomacyDetailInfoReq(isFriendList, onEnd);
            }
            else
            {
                SendPersonalDiplomacyDetailInfoReq(isFriendList, onEnd);
            }
        }

        /// <summary>
        /// If the guild logic block reports that the requested side needs no update, onEnd(true)
        /// runs at once and nothing is sent. Otherwise the stored version goes with the request.
        /// </summary>
        void SendGuildDiplomacyDetailInfoReq(bool isFriendList, Action<bool> onEnd)
        {
            LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();
            if (!lbGuild.NeedUpdateDiplomacyInfo(isFriendList, !isFriendList))
            {
                onEnd(true);
                return;
            }
            GuildDiplomacyDetailInfoReqNetTask task = new GuildDiplomacyDetailInfoReqNetTask(isFriendList,
                lbGuild.GetDiplomacyDetailInfoVersion(isFriendList, !isFriendList));
            task.EventOnStop += (Task t) =>
            {
                if (((GuildDiplomacyDetailInfoReqNetTask)t).IsNetworkError)
                {
                    return;
                }
                int result = ((GuildDiplomacyDetailInfoReqNetTask)t).Result;
                if (result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result);
                    onEnd(false);
                }
                else
                {
                    onEnd(true);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Only the id for the item's type is sent. The state from before the request is kept, so
        /// the row can be put back if the request fails.
        /// </summary>
        void SendGuildDiplomacyUpdateReq(DiplomacyItemInfo item, DiplomacyState wantedDiplomacyState, DeplomacyOptType optType,
            DiplomacyItemUIController ctrl)
        {
            string playerId = null;
            uint guildId = 0;
            uint allianceId = 0;
            var currDiplomaticType = item.DiplomacyState;
            var chosedItemType = item.DiplomacyItemType;
            switch(chosedItemType)
            {
                case DiplomacyItemType.Player:
                    playerId = item.PlayerSimplestInfo.m_gameUserId;
                    break;
                case DiplomacyItemType.Guild:
                    guildId = item.GuildSimplestInfo.m_guild;
                    break;
                case DiplomacyItemType.Alliance:
                    allianceId = item.AllianceBasicInfo.m_allianceId;
                    break;
            }
            GuildDiplomacyUpdateReqNetTask task = new GuildDiplomacyUpdateReqNetTask(playerId, guildId, allianceId, optType);
            // Each row change checks IsSameDiplomacyItem first, because by the time the reply
            // comes the row controller may show a different item.
            task.EventOnStop += (Task t) =>
            {
                int result = ((GuildDiplomacyUpdateReqNetTask)t).Result;
                if (((GuildDiplomacyUpdateReqNetTask)t).IsNetworkError)
                {
                    return;
                }
                if(result != (int)ErrorCodes.OK)
                {
                    // This error code is handled as "already in that state". The repeated tip is
                    // shown and the requested state is still committed to the item and its icon.
                    if (result == (int)ErrorCodes.ErrCodeCannotDeleteLiveMember)
                    {
                        switch (wantedDiplomacyState)
                        {
                            case DiplomacyState.Enemy:
                                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetDiplomacyEnemyRepetitively));
                                break;
                            case DiplomacyState.Friend:
                                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetDiplomacyFriendRepetitively));
                                break;
                            case DiplomacyState.Neutral:
                                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetDiplomacyNeutralRepetitively));
                                break;
                        }
                        if (ctrl.IsSameDiplomacyItem(item))
                        {
                            item.DiplomacyState = wantedDiplomacyState;
                            ctrl.SetRelationshipImageState(chosedItemType, wantedDiplomacyState);
                        }
                    }
                    else
                    {
                        // Other errors show the error tip and put the row's selector and icon back
                        // to the state from before the request.
                        TipWindowUITask.ShowTipWindowWithErrorCode(result);
                        if (ctrl.IsSameDiplomacyItem(item))
                        {
                            ctrl.SetDiplomacyType(currDiplomaticType);
                            ctrl.SetRelationshipImageState(chosedItemType, currDiplomaticType);
                        }
                    }
                }
                else
                {
                    // On success the state is committed to the item and its icon in place, and no
                    // pipeline run is started.
                    switch (wantedDiplomacyState)
                    {
                        case DiplomacyState.Enemy:
                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetDiplomacyEnemy));
                            break;
                        case DiplomacyState.Friend:
                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetDiplomacyFriend));
                            break;
                        case DiplomacyState.Neutral:
                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetDiplomacyNeutral));
                            break;
                    }
                    if (ctrl.IsSameDiplomacyItem(item))
                    {
                        item.DiplomacyState = wantedDiplomacyState;
                        ctrl.SetRelationshipImageState(chosedItemType, wantedDiplomacyState);
                    }
                }
            };
            task.Start();
        }

        /// <summary>
        /// A guild id of 0 means the player has no guild. In that case the screen is already
        /// closing when false comes back, so callers must return at once.
        /// </summary>
        private bool CheckCurrGuild()
        {
            if(PlayerCtx.GetLBGuild().GetGuildId()>0)
            {
                return true;
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ErrCodeGuildNotJoin);
                CloseDiplomacyUITask();
                return false;
            }
        }

        /// <summary>
        /// Three requests run in parallel. Each nullable flag stays null until its reply comes.
        /// Whichever reply arrives last sees the other two set and calls onEnd once with the AND of
        /// the three. For example, if player and alliance succeed but guild fails, onEnd(false)
        /// runs.
        /// </summary>
        void SendPersonalDiplomacyDetailInfoReq(bool isFriendList, Action<bool> onEnd)
        {
            LogicBlockDiplomacyClient lbDiplomacy = (LogicBlockDiplomacyClient)(PlayerCtx.GetLBDiplomacy());

            bool? getPlayerListOk = null;
            bool? getGuildListOk = null;
            bool? getAllianceListOk = null;

            {
                var task = new PlayerSimpleInfoGetReqNetTask(isFriendList ? lbDiplomacy.GetPlayerDiplomacyFriendPlayerIdList() : lbDiplomacy.GetPlayerDiplomacyEnemyPlayerIdList());
                task.EventOnStop += (Task t) =>
                {
                    if (((PlayerSimpleInfoGetReqNetTask)t).IsNetworkError)
                    {
                        return;
                    }

                    getPlayerListOk = ((PlayerSimpleInfoGetReqNetTask)t).Result == (int)ErrorCodes.OK;

                    if (getGuildListOk != null && getAllianceListOk != null && onEnd != null)
                    {
                        onEnd(getPlayerListOk.Value && getGuildListOk.Value && getAllianceListOk.Value);
                    }
                };
                task.Start();
            }

            {
                var task = new GuildSimpleInfoGetReqNetTask(isFriendList ? lbDiplomacy.GetPlayerDiplomacyFriendGuildIdList() : lbDiplomacy.GetPlayerDiplomacyEnemyGuildIdList());
                task.EventOnStop += (Task t) =>
                {
                    if (((GuildSimpleInfoGetReqNetTask)t).IsNetworkError)
                    {
                        return;
                    }

                    getGuildListOk = ((GuildSimpleInfoGetReqNetTask)t).Result == (int)ErrorCodes.OK;

                    if (getPlayerListOk != null && getAllianceListOk != null && onEnd != null)
                    {
                        onEnd(getPlayerListOk.Value && getGuildListOk.Value && getAllianceListOk.Value);
                    }
                };
                task.Start();
            }

            {
                var task = new AllianceSimpleInfoGetReqNetTask(isFriendList ? lbDiplomacy.GetPlayerDiplomacyFriendAllienceIdList() : lbDiplomacy.GetPlayerDiplomacyEnemyAllienceIdList());
                task.EventOnStop += (Task t) =>
                {
                    if (((AllianceSimpleInfoGetReqNetTask)t).IsNetworkError)
                    {
                        return;
                    }

                    getAllianceListOk = ((AllianceSimpleInfoGetReqNetTask)t).Result == (int)ErrorCodes.OK;

                    if (getPlayerListOk != null && getGuildListOk != null && onEnd != null)
                    {
                        onEnd(getPlayerListOk.Value && getGuildListOk.Value && getAllianceListOk.Value);
                    }
                };
                task.Start();
            }
        }

        /// <summary>
        /// Player items also send their guild and alliance ids, and guild items send their alliance
        /// id. The personal request gets more context than the guild request does.
        /// </summary>
        void SendPersonalDiplomacyUpdateReq(DiplomacyItemInfo item, DiplomacyState wantedDiplomacyState, DeplomacyOptType optType,
            DiplomacyItemUIController ctrl)
        {
            string playerId = null;
            uint guildId = 0;
            uint allianceId = 0;
            var currDiplomaticType = item.DiplomacyState;
            var chosedItemType = item.DiplomacyItemType;
            switch (chosedItemType)
            {
                case DiplomacyItemType.Player:
                    playerId = item.PlayerSimplestInfo.m_gameUserId;
                    guildId = item.PlayerSimplestInfo.m_guildId;
                    allianceId = item.PlayerSimplestInfo.m_allianceId;
                    break;
                case DiplomacyItemType.Guild:
                    guildId = item.GuildSimplestInfo.m_guild;
                    allianceId = item.GuildSimplestInfo.m_allianceId;
                    break;
                case DiplomacyItemType.Alliance:
                    allianceId = item.AllianceBasicInfo.m_allianceId;
                    break;
            }

            // A failure shows the error and puts the row back. A success shows the personal tip
            // and hands the row to OnPersonalDiplomacyStateChanged.
            PersonalDiplomacyUpdateReqNetTask task = new PersonalDiplomacyUpdateReqNetTask(playerId, guildId, allianceId, optType);
            task.EventOnStop += (Task t) =>
            {
                int result = ((PersonalDiplomacyUpdateReqNetTask)t).Result;
                if (((PersonalDiplomacyUpdateReqNetTask)t).IsNetworkError)
                {
                    return;
                }
                if (result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result);
                    if (ctrl.IsSameDiplomacyItem(item))
                    {
                        ctrl.SetDiplomacyType(currDiplomaticType);
                        ctrl.SetRelationshipImageState(chosedItemType, currDiplomaticType);
                    }
                }
                else
                {
                    switch (wantedDiplomacyState)
                    {
                        case DiplomacyState.Enemy:
                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetPersonalDiplomacyEnemy));
                            break;
                        case DiplomacyState.Friend:
                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetPersonalDiplomacyFriend));
                            break;
                        case DiplomacyState.Neutral:
                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetPersonalDiplomacyNeutral));
                            break;
                    }
                    OnPersonalDiplomacyStateChanged(ctrl, wantedDiplomacyState);
                }
            };
            task.Start();
        }

        /// <summary>
        /// In search mode the state is written and the row is redrawn in place. On a relation tab
        /// the item is removed, since it has left that side. The change flag and a new pipeline run
        /// then redraw the list, and the popup is hidden.
        /// </summary>
        private void OnPersonalDiplomacyStateChanged(DiplomacyItemUIController itemCtrl, DiplomacyState state)
        {
            DiplomacyItemInfo item = m_diplomacyItemInfoList[itemCtrl.GetItemIndex()];
            if (m_currMode == TaskModeSearch)
            {
                item.DiplomacyState =  state;
                m_mainCtrl.UpdateSigleDiplomacyItem(m_currMode == TaskModeSearch, itemCtrl, m_dynamicResCacheDict);
            }
            else
            {
                AddOrRemoveItemToDiplomacyList(
                item.PlayerSimplestInfo, item.GuildSimplestInfo, item.AllianceBasicInfo,
                m_currMode == TaskModeEnemy ? DiplomacyState.Enemy : DiplomacyState.Friend, false);
                m_isDiplomacyStateChange = true;
                if (m_characterSimpleInfoUITask != null && m_characterSimpleInfoUITask.State == Task.TaskState.Running)
                {
                    m_characterSimpleInfoUITask.HideCharSimpleInfoPanel();
                }
                StartUpdatePipeLine();
            }
        }
        #endregion

        /// <summary>
        /// Read from the game manager on every access rather than cached. This is why OnStop and
        /// the event registration methods check it for null.
        /// </summary>
        public ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        #region ResourcesDefine

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        /// <summary>
        /// The layer that the prefab is loaded into. The controller description below attaches to
        /// it by this layer name.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[1] 
        { 
                new UITaskBase.LayerDesc
                {
                    m_layerName = "DiplomacyManagementUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Diplomacy/DiplomacyManagementUIPrefab.prefab",
                    m_isUILayer = true,
                },
        };

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// The only controller description, so the controller built from it is index 0 of
        /// m_uiCtrlArray and becomes m_mainCtrl.
        /// </summary>
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[1] 
        { 
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "DiplomacyManagementUILayer",
                m_attachPath = "DiplomacyManagementUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DiplomacyManagementUIController"),
                m_ctrlName = "DiplomacyManagementUIController",
            },
        };
        #endregion
    }
}

/*
 * Drives the wingman half of the strike screen: the hired captains the player can bring along and
 * the ship each of them flies. UpdateDataCacheForHireCaptain copies the slot order from the
 * hired-captain logic block into m_hireCaptainList, storing each slot's original position in Index
 * before sorting, so the list order and the Index values differ after the sort.
 * CollectDynamicResForHireCaptain and UpdateViewForHireCaptain both read that sorted list.
 * m_currEditorCaptainIndex holds a slot Index, not a list position, and is resolved through
 * GetCaptainInfoByWindIndex. Button handlers either open other UI tasks after hiding the strike
 * panel, or send network requests whose success callbacks set pipeline masks and restart the
 * update pipeline.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using ConfigData = EllaLio.ConfigData;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class ShipStrikeUITask : UITaskBase
    {
        /// <summary>
        /// One row of the wingman list. It pairs the captain in a slot with that slot's original
        /// position, so the slot can still be found after the list has been reordered.
        /// </summary>
        public class CachedHireCaptain
        {
            /// <summary>
            /// May be null. CollectDynamicResForHireCaptain skips null entries, and
            /// OnHireCaptainItemClick treats a null entry as an empty slot.
            /// </summary>
            public LBStaticHiredCaptain LBHireCaptain { get; set; }

            /// <summary>
            /// Zero-based position in GetWingManList order. GetCaptainInfoByWindIndex matches on
            /// this value, it breaks ties in HireCaptainComparer, and SendHiredCaptainSetWingManReq
            /// sends it to the server.
            /// </summary>
            public int Index { get; set; }

        }

        /// <summary>
        /// Rebuilt from scratch on every data cache update. After that it is sorted, so a position
        /// in this list is not the slot number.
        /// </summary>
        protected List<CachedHireCaptain> m_hireCaptainList = new List<CachedHireCaptain>();

        /// <summary>
        /// Starts at -1. In this code it is only passed through to the controller when the hire
        /// list is drawn.
        /// </summary>
        protected int m_selectHireCaptainIndex = -1;

        /// <summary>
        /// A slot Index, set by OnCaptainSelectShipButtonClick. It is read when the captain ship
        /// panel is filled and when a ship in that panel is clicked.
        /// </summary>
        protected int m_currEditorCaptainIndex;

        /// <summary>
        /// Numbers the slots in the order the wingman list returns them, then sorts. For example,
        /// slots holding [X, empty, Y] become Index 0, 1 and 2 before the sort moves any of them.
        /// </summary>
        protected void UpdateDataCacheForHireCaptain()
        {
            var lbHiredCaptainManagement = PlayerCtx.GetLBHiredCaptainManagement();
            int i = 0;
            // The list is cleared rather than merged, so slots that have gone since the last
            // update do not linger.
            m_hireCaptainList.Clear();
            foreach (var captainInstanceId in lbHiredCaptainManagement.GetWingManList())
            {
                m_hireCaptainList.Add(
                    new CachedHireCaptain()
                    {
                        Index = i,
                        LBHireCaptain = lbHiredCaptainManagement.GetCaptainByInstanceId(captainInstanceId),
                    }
                );
                i++;
            }

            // The comparer ends on Index, so two entries only compare equal when they are the same
            // slot. This makes the order deterministic even though List.Sort is not a stable sort.
            m_hireCaptainList.Sort(HireCaptainComparer);
        }

        /// <summary>
        /// Appends each captain's square portrait, plus a large icon and a faction background for
        /// every ship that captain owns. The resource loader fetches these paths before the view is
        /// drawn.
        /// </summary>
        protected void CollectDynamicResForHireCaptain(List<string> resList)
        {
            foreach (var captain in m_hireCaptainList)
            {
                // Empty slots have no portrait and no ships to load.
                if (captain.LBHireCaptain == null)
                {
                    continue;
                }

                var captainConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(captain.LBHireCaptain.GetResId());
                var captainIconResPath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", captainConfigInfo.ResPath);
                if (!string.IsNullOrEmpty(captainIconResPath))
                {
                    resList.Add(captainIconResPath);
                }

                foreach (var shipInfo in captain.LBHireCaptain.GetShipList())
                {
                    // Only ships that cast to the client class provide an art path. Other ships
                    // still get their background icon added below.
                    var lbShip = shipInfo.m_ship as LBStaticHiredCaptainShipClient;
                    if (lbShip != null)
                    {
                        var shipLargeIconResPath = lbShip.GetLBResouce().GetShipLargeIconArtResourcePath();
                        if (!string.IsNullOrEmpty(shipLargeIconResPath))
                        {
                            resList.Add(shipLargeIconResPath);
                        }
                    }

                    // The faction background is looked up from the ship's captain ship id through
                    // config data, not from the ship object, so it is added even when the cast
                    // above fails.
                    var configInfo = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(shipInfo.m_npcCaptainShipId);
                    var bgIconPath = StoreItemUIHelper.GetShipBGIconPathByFaction(configInfo.GrandFaction);
                    if (!string.IsNullOrEmpty(bgIconPath))
                    {
                        resList.Add(bgIconPath);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one faction icon per allowed grand faction. Nothing is added when no faction filter
        /// was passed in.
        /// </summary>
        protected void CollectDynamicResForValidGrandFaction(List<string> resList)
        {
            if (m_validGrandFaction != null)
            {
                foreach (var faction in m_validGrandFaction)
                {
                    resList.Add(CommonUIUtil.GetFactionIconInDriving(faction));
                }
            }
        }

        /// <summary>
        /// When the show-panel mask is set, the method fills the captain ship panel, plays its show
        /// animation and returns, so the wingman list is not redrawn in that pass. Otherwise the
        /// panel is optionally refreshed, and then the list and the strike panel are drawn.
        /// </summary>
        protected void UpdateViewForHireCaptain()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowCaptainSelectShipPanel))
            {
                // GetCaptainInfoByWindIndex may return null when no slot has this Index. The value
                // is passed on unchanged.
                m_mainCtrl.UpdateCaptainSelectShipPanel(GetCaptainInfoByWindIndex(m_currEditorCaptainIndex));
                var process = m_mainCtrl.CreateCaptainSelectShipPanelShowProcess(true);
                PlayUIProcess(process);
                return;
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateCaptainSelectShipPanel))
            {
                m_mainCtrl.UpdateCaptainSelectShipPanel(GetCaptainInfoByWindIndex(m_currEditorCaptainIndex));
            }

            // The list is drawn in sorted order, with the allowed ship types, the loaded resource
            // cache and the current selection.
            m_mainCtrl.UpdateHireCaptainInfoList(m_hireCaptainList, m_currAllowInShipTypeList, m_dynamicResCacheDict, m_selectHireCaptainIndex);
            PlayUIProcess(m_mainCtrl.CreateShipStrikePanelShowProcess(true));
        }

        /// <summary>
        /// Sort order: captains able to strike come first. Among the rest, filled slots come before
        /// empty ones. Any other tie keeps slot order. For example, if A is unsuitable at Index 0
        /// and B is suitable at Index 3, the comparer returns 1 and B goes first.
        /// </summary>
        protected int HireCaptainComparer(CachedHireCaptain captainA, CachedHireCaptain captainB)
        {
            // The null third argument asks whether the captain can strike at all under the allowed
            // types, without testing a particular ship.
            bool isSuitableA = CommonStrikeUtil.IsCaptainAbleToStrike(m_currAllowInShipTypeList, captainA.LBHireCaptain, null);
            bool isSuitableB = CommonStrikeUtil.IsCaptainAbleToStrike(m_currAllowInShipTypeList, captainB.LBHireCaptain, null);
            if (isSuitableA == true && isSuitableB == false)
            {
                return -1;
            }
            if (isSuitableA == false && isSuitableB == true)
            {
                return 1;
            }

            // The null-slot rule only applies when both captains are unsuitable. When both are
            // suitable, control goes straight to the Index comparison.
            if (!isSuitableA)
            {
                if (captainA.LBHireCaptain == null && captainB.LBHireCaptain != null)
                {
                    return 1;
                }

                if (captainA.LBHireCaptain != null && captainB.LBHireCaptain == null)
                {
                    return -1;
                }
            }
            // Index values are small counters starting at 0, so subtracting them cannot overflow.
            // Index 1 against Index 4 gives -3, which puts slot 1 first.
            return captainA.Index - captainB.Index;
        }

        /// <summary>
        /// Looks up by slot Index, not by list position. List.Find returns null when no entry
        /// matches.
        /// </summary>
        protected CachedHireCaptain GetCaptainInfoByWindIndex(int windIndex)
        {
            return m_hireCaptainList.Find(
                (info) =>
                {
                    return info.Index == windIndex;
                }
            );
        }

        /// <summary>
        /// Checks the ship type against the strike's allowed-type list, using the rule for wingman
        /// ships.
        /// </summary>
        protected bool IsCaptainShipAbleToStrike(ShipType shipType)
        {
            return CommonLogicUtil.IsMatchShipTypeLimitForWingManShip(m_currAllowInShipTypeList, shipType);
        }

        /// <summary>
        /// onEnd is only called once the server has replied: true on OK, false after the error tip
        /// is shown. On a network error or an unexpected task type the callback never runs.
        /// </summary>
        protected void SendCaptainSelectDrivingShip(ulong captainInstanceId, int shipId, Action<bool> onEnd)
        {
            CaptainSetCurrShipReqNetTask netTask = new CaptainSetCurrShipReqNetTask(captainInstanceId, shipId);
            netTask.EventOnStop += (task) =>
            {
                var returnTask = task as CaptainSetCurrShipReqNetTask;
                if (returnTask == null || returnTask.IsNetworkError)
                {
                    return;
                }
                if (returnTask.SetReqResult == (int)ErrorCodes.OK)
                {
                    onEnd(true);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.SetReqResult);
                    onEnd(false);
                }
            };
            netTask.Start();
        }

        /// <summary>
        /// Hides the strike panel first. The rest of the work runs in the process-completion
        /// callback, so this task is paused only after the hide animation has played.
        /// </summary>
        protected void StartCaptainManagerUITask(bool repairShip, bool unlockShip, int shipIndex)
        {
            // The guard runs before any animation, so a refused entry leaves the screen untouched
            // and only shows a tip.
            if (!CheckToEnterCaptainUI())
            {
                return;
            }

            var process = m_mainCtrl.CreateShipStrikePanelShowProcess(false);
            PlayUIProcess(process,
                (p, r) =>
                {
                    LeaveBackground();
                    Pause();
                    // The station background task is only paused when this task resumed it in
                    // InitDataFromUIIntent.
                    if (m_useSpaceStationBgUITask)
                    {
                        SpaceStationBGTask.PauseStationBgTask();
                    }

                    //解锁，维修飞船
                    if (repairShip || unlockShip)
                    {
                        //已经设置好的飞船维修，显示的飞船是已经改变的
                        //就显示刚刚维修的飞船情况
                        //否则显示选择的即将维修的飞船
                        EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateCaptainSelectShipPanel);
                    }

                    // Only the repair and unlock branches use the captain found here. The plain
                    // captain manager path ignores it.
                    var captainInfo = GetCaptainInfoByWindIndex(m_currEditorCaptainIndex);
                    if (repairShip)
                    {
                        CaptainShipManageUITask.StartCaptainShipManagerUITask(
                        captainInfo.LBHireCaptain,
                        shipIndex,
                        "Repaire",
                        false,
                        m_currIntent);
                    }
                    else if (unlockShip)
                    {
                        CaptainShipManageUITask.StartCaptainShipManagerUITask(
                        captainInfo.LBHireCaptain,
                        shipIndex,
                        "UnLock",
                        false,
                        m_currIntent);
                    }
                    else
                    {
                        CaptainManagerUITask.StartReturnableCaptainManagerUITask(m_currIntent);
                    }
                }
            );
        }

        /// <summary>
        /// Checks, in order, that the crew manager function is open and that at least one captain
        /// has been hired. Each failure shows its own tip and returns false.
        /// </summary>
        private bool CheckToEnterCaptainUI()
        {
            if (!FunctionOpenStateUtil.IsFunctionOpen(ConfigData.SystemFuncType.SystemFuncType_CrewManager))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(ConfigData.SystemFuncType.SystemFuncType_CrewManager);
                return false;
            }
            // This counts every hired captain, not just the ones placed in wingman slots.
            if (PlayerCtx.GetLBHiredCaptainManagement().GetCaptainList().Count == 0)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CurrentlyNoHiredCaptain));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Hides the captain ship panel, then restarts the pipeline with a null intent so that the
        /// wingman view is drawn again once the animation ends.
        /// </summary>
        protected void CloseCaptainSelectShipPanel()
        {
            var process = m_mainCtrl.CreateCaptainSelectShipPanelShowProcess(false);
            PlayUIProcess(process,
                (p, r) =>
                {
                    StartUpdatePipeLine(null);
                }
            );
        }

        /// <summary>
        /// Asks the server to move a captain to another slot. The arguments are the captain's
        /// instance id, the target slot Index and the captain's current slot Index.
        /// </summary>
        private void SendHiredCaptainSetWingManReq(
            CachedHireCaptain currCaptain,
            int desrCaptainIndex)
        {
            HiredCaptainSetWingManReqNetTask netTask = new HiredCaptainSetWingManReqNetTask(
                currCaptain.LBHireCaptain.GetInstanceId(),
                desrCaptainIndex,
                currCaptain.Index);

            netTask.EventOnStop += (task) =>
            {
                var returnTask = task as HiredCaptainSetWingManReqNetTask;
                if (returnTask == null || returnTask.IsNetworkError)
                {
                    return;
                }
                if (returnTask.CaptainSetWingManResult == (int)ErrorCodes.OK)
                {
                    // The server now holds a new slot order, so the data cache is marked stale.
                    // The restarted pipeline then rebuilds and re-sorts m_hireCaptainList.
                    EnablePipelineStateMask(PipeLineStateMaskType.IsNeedUpdateDataCache);
                    StartUpdatePipeLine(null);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.CaptainSetWingManResult);
                }
            };
            netTask.Start();
        }

        #region 出征副官飞船界面
        /// <summary>
        /// Only empty slots react to an item click. They open the captain manager with no repair or
        /// unlock request.
        /// </summary>
        private void OnHireCaptainItemClick(StrikeHireCaptainItemUIController ctrl)
        {
            var info = ctrl.CachedHireCaptainInfo;
            if (info.LBHireCaptain == null)
            {
                //进入空位副官将界面
                StartCaptainManagerUITask(false, false, 0);
            }
        }

        private void OnHireCaptainItemFill(StrikeHireCaptainItemUIController ctrl)
        {
        }

        /// <summary>
        /// Records which slot is being edited. The pipeline then runs UpdateViewForHireCaptain,
        /// which sees the show mask and opens the captain ship panel.
        /// </summary>
        protected void OnCaptainSelectShipButtonClick(int windManIndex)
        {
            m_currEditorCaptainIndex = windManIndex;
            EnablePipelineStateMask(PipeLineStateMaskType.IsShowCaptainSelectShipPanel);
            StartUpdatePipeLine(null);
        }

        /// <summary>
        /// Same entry guard and hide-then-pause sequence as StartCaptainManagerUITask, but it opens
        /// the captain manager focused on this captain and does not touch the station background.
        /// </summary>
        protected void OnCaptainIconButtonClick(CachedHireCaptain captain)
        {
            if (!CheckToEnterCaptainUI())
            {
                return;
            }

            var process = m_mainCtrl.CreateShipStrikePanelShowProcess(false);
            PlayUIProcess(process,
                (p, r) =>
                {
                    LeaveBackground();
                    Pause();
                    CaptainManagerUITask.StartReturnableCaptainManagerUITask(m_currIntent, captain.LBHireCaptain);
                }
            );
        }

        /// <summary>
        /// shipIndex is a position in the edited captain's ship list. The ship-type check runs
        /// first. After that the state checks run in a fixed order, so a ship matching several
        /// states takes the first branch that matches.
        /// </summary>
        protected void OnCaptainSelectShipItemClick(int shipIndex)
        {
            var captainInfo = GetCaptainInfoByWindIndex(m_currEditorCaptainIndex);
            if (captainInfo == null)
            {
                Debug.LogError(string.Format("OnCaptainSelectShipItemClick currIndex {0} has no captianInfo", m_currEditorCaptainIndex));
                return;
            }
            var shipInfos = captainInfo.LBHireCaptain.GetShipList();
            // Only the upper bound is checked here.
            if(shipIndex >= shipInfos.Count)
            {
                Debug.LogError(string.Format("OnCaptainSelectShipItemClick shipIndex {0} >= shipInfos.Count", shipIndex));
                return;
            }

            var shipInfo = shipInfos[shipIndex];
            // A ship whose type is not allowed only gets a tip, whatever its state.
            bool isShipAbleToStrike = IsCaptainShipAbleToStrike(shipInfo.m_ship.GetShipConfInfo().Type);
            int shipState = CaptainShipStateHelper.GetShipState(captainInfo.LBHireCaptain, shipInfo);
            if (!isShipAbleToStrike)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ShipStrike_CaptainCantStrikeForShipType));
            }
            else if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.ReadyForActivate))
            {
                StartCaptainManagerUITask(false, true, shipIndex);
            }
            else if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.CaptainLvNotEnough))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CaptainShipUnlockFail_CaptainLvNotEnough));
            }
            else if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.Malfunction))
            {
                StartCaptainManagerUITask(true, false, shipIndex);
            }
            else if (shipState == (int)CaptainShipStateHelper.CaptainShipState.None)
            {
                // The panel only closes when the server accepts the change. On failure the error
                // tip has already been shown and the panel stays open.
                SendCaptainSelectDrivingShip(captainInfo.LBHireCaptain.GetInstanceId(), shipInfo.m_npcCaptainShipId,
                    (res) =>
                    {
                        if (res)
                        {
                            CloseCaptainSelectShipPanel();
                        }
                    });
            }
            else if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.Locked))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CaptainShipUnlockFail_NeedUnLockFront));
            }
            else if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.Driving))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CaptainShipIsDrivingTip));
            }
        }

        protected void OnHireCaptainShipSelectPanelBgButton(UIControllerBase controllerBase)
        {
            CloseCaptainSelectShipPanel();
        }

        /// <summary>
        /// itemIndex is a position in the sorted list. The target is the slot Index of the entry
        /// shown just above it. For example, with list order Index [2, 0, 1], moving position 2 up
        /// sends slot 1 to slot 0.
        /// </summary>
        protected void OnCaptainUpButtonClick(int itemIndex)
        {
            var itemInfo = m_hireCaptainList[itemIndex];
            var nextItemIndex = m_hireCaptainList[itemIndex - 1].Index;
            SendHiredCaptainSetWingManReq(itemInfo, nextItemIndex);
        }

        /// <summary>
        /// Mirror of the up handler: it sends the slot Index of the entry shown just below the
        /// clicked one as the target.
        /// </summary>
        protected void OnCaptainDownButtonClick(int itemIndex)
        {
            var itemInfo = m_hireCaptainList[itemIndex];
            var nextItemIndex = m_hireCaptainList[itemIndex + 1].Index;
            SendHiredCaptainSetWingManReq(itemInfo, nextItemIndex);
        }
        #endregion
    }
}

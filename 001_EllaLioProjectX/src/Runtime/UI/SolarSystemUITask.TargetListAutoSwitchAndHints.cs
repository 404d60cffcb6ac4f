/*
 * Collects target-list events as bits in a shared mask, then once per pass picks one event to
 * decide whether the target-list tab switches automatically and which tab toggles blink. The
 * UpdateTargetListInfluenceEventFlag_* methods OR event bits into m_targetListInfluenceEventFlag
 * as ships, drop boxes, notices and fleet orders arrive, and
 * UpdateDataCacheForTargetListTab_AutoSwitch reads and clears that mask.
 * TickForTargetListAutoSwitch then counts the blink timers down and pushes them to the target-list
 * controller. The UI manipulation guide tick gates on player level, quest and view mode, keeps
 * several elapsed-time counters, rechecks weapon launchability on an interval and starts or stops
 * guide steps by lifetime.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.ClientSolarSystemNs;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using UnityEngine;

    public partial class SolarSystemUITask : UITaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {

        /// <summary>
        /// Turns the accumulated event bits into a tab decision and blink times, then clears the
        /// mask so the next pass starts empty. Deferred flags set elsewhere (jump end, entering
        /// space, fleet protect or focus orders) are first converted into event bits and reset
        /// here, so each fires once.
        /// </summary>
        private void UpdateDataCacheForTargetListTab_AutoSwitch()
        {
            // After a jump only the emptiness check runs, so an arrival with no visible hostiles
            // can raise OnlyFriendlyTarget or OnlyBuildingOrOthers.
            if (m_isJumpEnd)
            {
                UpdateTargetListInfluenceEventFlag_TargetListIsEmptyOrNot();
                m_isJumpEnd = false;
            }
            // The wormhole check runs before the emptiness check, but both only OR bits into the
            // mask, so their order does not change the result.
            if (m_isSelfEnterSpace)
            {
                UpdateTargetListInfluenceEventFlag_OnEnterWormholeSolarSystem();
                UpdateTargetListInfluenceEventFlag_TargetListIsEmptyOrNot();
                m_isSelfEnterSpace = false;
            }
            if (m_guildFleetSetProtectTarget)
            {
                UpdateTargetListInfluenceEventFlag_OnFleetTargetProtected();
                m_guildFleetSetProtectTarget = false;
            }
            if (m_guildFleetSetFireFocusTarget)
            {
                UpdateTargetListInfluenceEventFlag_OnFleetTargetFocused();
                m_guildFleetSetFireFocusTarget = false;
            }
            // Max stays as the chosen event when no bit is set; Max neither switches the tab nor
            // blinks, so an empty pass changes nothing but the blink clearing below.
            TargetListTabInfluenceEvent lastEvent = TargetListTabInfluenceEvent.Max;
            float noFriendlyShineTime = 0f;
            float friendlyShineTime = 0f;
            float buildingShineTime = 0f;
            // Scans single-bit events from 8192 down to 1, so every set bit is visited and
            // lastEvent ends up as the lowest set bit, the event with the smallest enum value.
            uint eventBit = 8192u;
            while (eventBit > 0)
            {
                if (CheckTargetListInfluenceEventFlag(eventBit))
                {
                    // Each bit value is used directly as the enum value, so the enum members
                    // tested here are single-bit flags.
                    TargetListTabInfluenceEvent eventName = (TargetListTabInfluenceEvent) ((int) eventBit);
                    lastEvent = eventName;
                    // Every set event that blinks gives its target tab a 5 second blink, even when
                    // a different event ends up as lastEvent; several events for the same tab
                    // still give only 5 seconds.
                    if (IsNeedTargetListTabButtonShineByEvent(eventName))
                    {
                        switch (GetAutoSwitchTargetListByEvent(eventName))
                        {
                            case TargetListTableState.BuildingAndDropBox:
                                buildingShineTime = Math.Max(buildingShineTime, 5f);
                                break;

                            case TargetListTableState.Friendly:
                                friendlyShineTime = Math.Max(friendlyShineTime, 5f);
                                break;

                            case TargetListTableState.NoFriendly:
                                noFriendlyShineTime = Math.Max(noFriendlyShineTime, 5f);
                                break;

                            default:
                                break;
                        }
                    }
                }
                eventBit = eventBit >> 1;
            }
            if (lastEvent == TargetListTabInfluenceEvent.FriendlyTargetWithTargetNotice)
            {
                Debug.LogWarning("TargetListTabInfluenceEvent.FriendlyTargetWithTargetNotice AAAAA!");
            }
            // A smaller-or-equal event value than the one that caused the last switch overrides at
            // once, ignoring the hold time; a larger value must wait until
            // m_nextAllowToAutoSwitchTargetListTime has passed (the else branch). Example: after a
            // user switch stores UserManualSetting, only events whose value is at or below it
            // switch immediately.
            if (lastEvent <= m_currAutoSwitchTargetListEventFlag)
            {
                if (IsNeedAutoSwitchTargetListTabByEvent(lastEvent))
                {
                    TargetListTableState currentTargetListTabState = CurrentTargetListTabState;
                    CurrentTargetListTabState = GetAutoSwitchTargetListByEvent(lastEvent);
                    if (CurrentTargetListTabState != currentTargetListTabState)
                    {
                        // The list is rebuilt only when the tab really changes; re-selecting the
                        // same tab still refreshes the hold time and stored event.
                        CurrentPipeLineCtx.m_needReinitTargetList = true;
                    }
                    // Hold time is in seconds and the space clock in milliseconds: EnterWormHole
                    // returns 5, so no larger-valued event may switch for 5000 ms after
                    // GetCurrTime().
                    m_nextAllowToAutoSwitchTargetListTime = SelfShip.GetSpaceCtx().GetCurrTime() + ((uint) (GetTargetListAutoSwitchHoldTimeByEvent(lastEvent) * 1000f));
                    m_currAutoSwitchTargetListEventFlag = lastEvent;
                }
            }
            else if (IsNeedAutoSwitchTargetListTabByEvent(lastEvent) && (SelfShip.GetSpaceCtx().GetCurrTime() >= m_nextAllowToAutoSwitchTargetListTime))
            {
                // Same switch as above, reached only when the chosen event has a larger value than
                // the stored one and the hold window has expired.
                TargetListTableState previousTabState = CurrentTargetListTabState;
                CurrentTargetListTabState = GetAutoSwitchTargetListByEvent(lastEvent);
                if (CurrentTargetListTabState != previousTabState)
                {
                    CurrentPipeLineCtx.m_needReinitTargetList = true;
                }
                m_nextAllowToAutoSwitchTargetListTime = SelfShip.GetSpaceCtx().GetCurrTime() + ((uint) (GetTargetListAutoSwitchHoldTimeByEvent(lastEvent) * 1000f));
                m_currAutoSwitchTargetListEventFlag = lastEvent;
            }
            // The tab now shown stops blinking at once; the other tabs keep the longer of their
            // remaining time and this pass's new time. Example: 2 s left on the friendly toggle
            // and a new friendly event gives max(2, 5) = 5 s, unless the friendly tab was just
            // selected, which gives 0.
            m_noFriendlyTargetListToggleShinkRemainingTime = (CurrentTargetListTabState == TargetListTableState.NoFriendly) ? 0f : Math.Max(m_noFriendlyTargetListToggleShinkRemainingTime, noFriendlyShineTime);
            m_friendlyTargetListToggleShinkRemainingTime = (CurrentTargetListTabState == TargetListTableState.Friendly) ? 0f : Math.Max(m_friendlyTargetListToggleShinkRemainingTime, friendlyShineTime);
            m_buildongsAndDropBoxTargetListToggleShinkRemainingTime = (CurrentTargetListTabState == TargetListTableState.BuildingAndDropBox) ? 0f : Math.Max(m_buildongsAndDropBoxTargetListToggleShinkRemainingTime, buildingShineTime);
            // Clearing last means events raised between passes are handled exactly once.
            ClearTargetListInfluenceEventFlag();
        }

        /// <summary>
        /// Counts the three blink timers down by real tick time and tells the target-list
        /// controller which toggles blink.
        /// </summary>
        private void TickForTargetListAutoSwitch()
        {
            // The first tick, with no previous tick time, is skipped so no bogus elapsed time is
            // subtracted.
            if (m_lastTickTime != 0)
            {
                // Milliseconds since the previous tick; dividing by 1000 turns it into the seconds
                // the timers use, and the Max with 0 stops them from going negative. Example: 5 s
                // remaining after a 250 ms tick becomes 4.75 s.
                uint elapsedMs = m_currTickTime - m_lastTickTime;
                m_noFriendlyTargetListToggleShinkRemainingTime = Math.Max((float) 0f, (float) (m_noFriendlyTargetListToggleShinkRemainingTime - (elapsedMs / 1000f)));
                m_friendlyTargetListToggleShinkRemainingTime = Math.Max((float) 0f, (float) (m_friendlyTargetListToggleShinkRemainingTime - (elapsedMs / 1000f)));
                m_buildongsAndDropBoxTargetListToggleShinkRemainingTime = Math.Max((float) 0f, (float) (m_buildongsAndDropBoxTargetListToggleShinkRemainingTime - (elapsedMs / 1000f)));
                // A toggle blinks while its timer is above zero, so a 5 s timer blinks for about 5
                // s of ticks.
                m_mainCtrl.CurrentSolarSystemTargetListUICtrl.SetNoFriendlyToggleShinkState(m_noFriendlyTargetListToggleShinkRemainingTime > 0f);
                m_mainCtrl.CurrentSolarSystemTargetListUICtrl.SetFriendlyToggleShinkState(m_friendlyTargetListToggleShinkRemainingTime > 0f);
                m_mainCtrl.CurrentSolarSystemTargetListUICtrl.SetBuildingsAndDropBoxToggleShinkState(m_buildongsAndDropBoxTargetListToggleShinkRemainingTime > 0f);
            }
        }

        /// <summary>
        /// Raises events for a ship entering the list, chosen by how the own ship's IFF rates it.
        /// </summary>
        private void UpdateTargetListInfluenceEventFlag_OnTargetAddToTargetList(ILBSpaceTarget target)
        {
            ILBInSpaceShip ship = target as ILBInSpaceShip;
            // Only ships that pass the target filter and whose space-target component is visible
            // in the list by default count; drop boxes and other non-ship targets are ignored
            // here.
            if ((ship != null) && this.IsAllowToShowInTargetListByTargetFilter(target as ClientSpaceObject) && ((LogicBlockShipCompSpaceTargetClient) ship.GetLBSpaceTarget()).IsVisableInTargetListByDefault())
            {
                // A ship has a notice whenever its notice state name is anything but "None".
                bool hasTargetNotice = SolarSystemUIHelper.GetTargetNoticeStateName(ship) != "None";
                switch (SelfShip.GetLBIFF().GetIFFStateForTarget(ship))
                {
                    // Friendly ships raise FriendlyTarget, plus FriendlyTargetWithTargetNotice
                    // when they carry a notice; only the notice variant can auto-switch the tab.
                    case IFFState.Friend:
                        if (hasTargetNotice)
                        {
                            Debug.LogWarning("UpdateTargetListInfluenceEventFlag_OnTargetAddToTargetList FriendlyTargetWithTargetNotice");
                            this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.FriendlyTargetWithTargetNotice);
                        }
                        this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.FriendlyTarget);
                        break;

                    case IFFState.Neutral:
                        if (hasTargetNotice)
                        {
                            this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.NoFriendlyTargetWithTargetNotice);
                        }
                        this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.NoFriendlyTarget);
                        break;

                    // Enemy ships raise the same events as neutral ones and additionally
                    // EnemyPlayerTarget when the ship belongs to a player.
                    case IFFState.Enemy:
                        if (hasTargetNotice)
                        {
                            this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.NoFriendlyTargetWithTargetNotice);
                        }
                        if (ship.IsPlayerShip())
                        {
                            this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.EnemyPlayerTarget);
                        }
                        this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.NoFriendlyTarget);
                        break;
                }
            }
        }

        /// <summary>
        /// A drop box passing the filter raises BuildingsOrOthers, which points at the
        /// BuildingAndDropBox tab and makes it blink.
        /// </summary>
        private void UpdateTargetListInfluenceEventFlag_OnDropBoxEnterView(ILBSpaceDropBox dropBox)
        {
            if (this.IsAllowToShowInTargetListByTargetFilter(dropBox as ClientSpaceObject))
            {
                this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.BuildingsOrOthers);
            }
        }

        /// <summary>
        /// Being hit always raises HostileTarget for a filtered ship, whatever its IFF state.
        /// </summary>
        private void UpdateTargetListInfluenceEventFlag_OnHitByTarget(ILBSpaceTarget target, bool isTargetHideToShow)
        {
            ILBInSpaceShip ship = target as ILBInSpaceShip;
            if ((ship != null) && this.IsAllowToShowInTargetListByTargetFilter(target as ClientSpaceObject))
            {
                bool hasTargetNotice = SolarSystemUIHelper.GetTargetNoticeStateName(ship) != "None";
                // When the attacker has just turned from hidden to shown, it is also announced as
                // a new non-friendly target, as an enemy added to the list would be.
                if (isTargetHideToShow)
                {
                    if (hasTargetNotice)
                    {
                        this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.NoFriendlyTargetWithTargetNotice);
                    }
                    if (ship.IsPlayerShip())
                    {
                        this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.EnemyPlayerTarget);
                    }
                    this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.NoFriendlyTarget);
                }
                this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.HostileTarget);
            }
        }

        /// <summary>
        /// Reacts only to a ship getting a real notice; a change to None raises nothing.
        /// </summary>
        private void UpdateTargetListInfluenceEventFlag_OnTargetNoticeChanged(ILBSpaceTarget target, TargetNoticeType targetNotice)
        {
            ILBInSpaceShip ship = target as ILBInSpaceShip;
            if (((ship != null) && (targetNotice != TargetNoticeType.None)) && this.IsAllowToShowInTargetListByTargetFilter(target as ClientSpaceObject))
            {
                // The ship's current notice state is read again, so an event is raised only if the
                // ship reports a notice name other than "None".
                bool hasTargetNotice = SolarSystemUIHelper.GetTargetNoticeStateName(ship) != "None";
                switch (SelfShip.GetLBIFF().GetIFFStateForTarget(ship))
                {
                    case IFFState.Friend:
                        if (hasTargetNotice)
                        {
                            Debug.LogWarning("UpdateTargetListInfluenceEventFlag_OnTargetNoticeChanged FriendlyTargetWithTargetNotice");
                            this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.FriendlyTargetWithTargetNotice);
                        }
                        break;

                    case IFFState.Neutral:
                    case IFFState.Enemy:
                        if (hasTargetNotice)
                        {
                            this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.NoFriendlyTargetWithTargetNotice);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Runs only when no non-friendly entry is visible: with no visible friendlies either it
        /// raises OnlyBuildingOrOthers, otherwise OnlyFriendlyTarget. Neither event blinks or
        /// auto-switches in the tables below.
        /// </summary>
        private void UpdateTargetListInfluenceEventFlag_TargetListIsEmptyOrNot()
        {
            if (this.IsNoFriendlyTargetListEmpty())
            {
                if (this.IsFriendlyTargetListEmpty())
                {
                    this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.OnlyBuildingOrOthers);
                }
                else
                {
                    this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.OnlyFriendlyTarget);
                }
            }
        }

        private void UpdateTargetListInfluenceEventFlag_OnFleetTargetProtected()
        {
            this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.GuildFleetProtectedTargetNotice);
        }

        private void UpdateTargetListInfluenceEventFlag_OnFleetTargetFocused()
        {
            this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.GuildFleetFocusTargetNotice);
        }

        /// <summary>
        /// EnterWormHole is raised only when the current solar system's type equals 2.
        /// </summary>
        private void UpdateTargetListInfluenceEventFlag_OnEnterWormholeSolarSystem()
        {
            if (PlayerCtx.CurrSolarSystemInfo.SolarsystemType == 2)
            {
                this.AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent.EnterWormHole);
            }
        }

        /// <summary>
        /// OR-ing keeps events idempotent: raising the same event twice before a pass leaves one
        /// bit set.
        /// </summary>
        private void AddTargetListInfluenceEventFlag(TargetListTabInfluenceEvent eventFlag)
        {
            this.m_targetListInfluenceEventFlag |= (uint) eventFlag;
        }

        private bool CheckTargetListInfluenceEventFlag(uint eventFlag)
        {
            return ((this.m_targetListInfluenceEventFlag & eventFlag) != 0);
        }

        private void ClearTargetListInfluenceEventFlag()
        {
            this.m_targetListInfluenceEventFlag = 0L;
        }

        /// <summary>
        /// Only these three events may move the selected tab; every other event can at most make a
        /// toggle blink.
        /// </summary>
        private bool IsNeedAutoSwitchTargetListTabByEvent(TargetListTabInfluenceEvent eventName)
        {
            switch (eventName)
            {
                case TargetListTabInfluenceEvent.EnterWormHole:
                case TargetListTabInfluenceEvent.NoFriendlyTargetWithTargetNotice:
                case TargetListTabInfluenceEvent.FriendlyTargetWithTargetNotice:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Every event blinks its tab except these four; Max is included because it is the "no
        /// event" value.
        /// </summary>
        private bool IsNeedTargetListTabButtonShineByEvent(TargetListTabInfluenceEvent eventName)
        {
            switch (eventName)
            {
                case TargetListTabInfluenceEvent.EnterWormHole:
                case TargetListTabInfluenceEvent.OnlyFriendlyTarget:
                case TargetListTabInfluenceEvent.OnlyBuildingOrOthers:
                case TargetListTabInfluenceEvent.Max:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Seconds that block later, larger-valued events from switching; an event not listed gives
        /// 0, so it sets no hold window.
        /// </summary>
        private float GetTargetListAutoSwitchHoldTimeByEvent(TargetListTabInfluenceEvent eventName)
        {
            switch (eventName)
            {
                case TargetListTabInfluenceEvent.EnemyPlayerTarget:
                case TargetListTabInfluenceEvent.GuildFleetFocusTargetNotice:
                case TargetListTabInfluenceEvent.GuildFleetProtectedTargetNotice:
                case TargetListTabInfluenceEvent.NoFriendlyTarget:
                case TargetListTabInfluenceEvent.FriendlyTarget:
                case TargetListTabInfluenceEvent.BuildingsOrOthers:
                    return 3f;

                case TargetListTabInfluenceEvent.HostileTarget:
                    return 10f;

                case TargetListTabInfluenceEvent.EnterWormHole:
                case TargetListTabInfluenceEvent.NoFriendlyTargetWithTargetNotice:
                case TargetListTabInfluenceEvent.FriendlyTargetWithTargetNotice:
                    return 5f;

                case TargetListTabInfluenceEvent.OnlyFriendlyTarget:
                case TargetListTabInfluenceEvent.OnlyBuildingOrOthers:
                    return 1f;
            }
            return 0f;
        }

        /// <summary>
        /// Maps each event to the tab it concerns; any event not listed, Max included, falls back
        /// to BuildingAndDropBox.
        /// </summary>
        private TargetListTableState GetAutoSwitchTargetListByEvent(TargetListTabInfluenceEvent eventName)
        {
            switch (eventName)
            {
                case TargetListTabInfluenceEvent.NoFriendlyTargetWithTargetNotice:
                case TargetListTabInfluenceEvent.EnemyPlayerTarget:
                case TargetListTabInfluenceEvent.HostileTarget:
                case TargetListTabInfluenceEvent.GuildFleetFocusTargetNotice:
                case TargetListTabInfluenceEvent.NoFriendlyTarget:
                    return TargetListTableState.NoFriendly;

                case TargetListTabInfluenceEvent.FriendlyTargetWithTargetNotice:
                case TargetListTabInfluenceEvent.GuildFleetProtectedTargetNotice:
                case TargetListTabInfluenceEvent.FriendlyTarget:
                case TargetListTabInfluenceEvent.OnlyFriendlyTarget:
                    return TargetListTableState.Friendly;

                case TargetListTabInfluenceEvent.EnterWormHole:
                case TargetListTabInfluenceEvent.BuildingsOrOthers:
                case TargetListTabInfluenceEvent.OnlyBuildingOrOthers:
                    return TargetListTableState.BuildingAndDropBox;
            }
            return TargetListTableState.BuildingAndDropBox;
        }

        /// <summary>
        /// A list counts as empty when every cached entry is hidden on the target list; an empty
        /// cache counts as empty too.
        /// </summary>
        private bool IsNoFriendlyTargetListEmpty()
        {
            using (List<TargetItemUIInfo>.Enumerator enumerator = this.m_noFriendlyListCache.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (!enumerator.Current.IsHideOnUITargetList())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private bool IsFriendlyTargetListEmpty()
        {
            using (List<TargetItemUIInfo>.Enumerator enumerator = this.m_friendlyListCache.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (!enumerator.Current.IsHideOnUITargetList())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A manual tab choice stores UserManualSetting as the current event and blocks
        /// larger-valued events from switching for
        /// m_targetList_noSelectedOrLockedTargetTimeLengthForTrigger ms.
        /// </summary>
        private void OnTargetListTabChangedByUserManualSetting()
        {
            this.m_currAutoSwitchTargetListEventFlag = TargetListTabInfluenceEvent.UserManualSetting;
            this.m_nextAllowToAutoSwitchTargetListTime = SelfShip.GetSpaceCtx().GetCurrTime() + m_targetList_noSelectedOrLockedTargetTimeLengthForTrigger;
        }

        /// <summary>
        /// Decides whether a space object may appear in the target list. The checks run in this
        /// order: dead ships are refused; a ship already in either cache follows its cached hide
        /// state; the scene's TargetListFilter can hide the object's type; finally the object's
        /// filter type must be in m_currFilterList, and objects with filter type None always pass.
        /// </summary>
        private bool IsAllowToShowInTargetListByTargetFilter(ClientSpaceObject target)
        {
            System.Nullable<int> sceneId;
            ConfigDataSceneInfo sceneInfo;
            ClientSpaceShip ship = target as ClientSpaceShip;
            if ((ship != null) && ship.IsDead())
            {
                return false;
            }
            if (ship != null)
            {
                TargetItemUIInfo uiInfo;
                // The friendly dictionary is tried only when the non-friendly one misses; on two
                // misses uiInfo is reset to null so the later checks run.
                if (!this.m_noFriendlyTargetId2UIInfoDict.TryGetValue(target.ObjId, out uiInfo) && !this.m_friendlyTargetId2UIInfoDict.TryGetValue(target.ObjId, out uiInfo))
                {
                    uiInfo = null;
                }
                if (uiInfo != null)
                {
                    return !uiInfo.IsHideOnUITargetList();
                }
            }
            // With no scene id or no scene config, the scene filter step is skipped and only the
            // user filter list applies.
            sceneId = PlayerCtx.GetLBSpaceScene().GetSpaceSceneId();
            if (sceneId != null)
            {
                sceneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(sceneId.Value);
                if (sceneInfo != null)
                {
                    int targetListFilter = sceneInfo.TargetListFilter;
                    if (this.IsTargetItemHideBySceneFilterFlag(target.GetInstanceType(), false, targetListFilter))
                    {
                        return false;
                    }
                }
            }
            TargetFilterType filterType = this.GetTargetFilterType(target.GetInstanceType(), ship);
            if (filterType != TargetFilterType.None)
            {
                return this.m_currFilterList.Exists(e => e == filterType);
            }
            return true;
        }

        /// <summary>
        /// Drives the UI manipulation guide each tick. When the global conditions fail, any running
        /// step is stopped; otherwise the time counters and the weapon checks are refreshed before
        /// a step is ticked or a new one is tried.
        /// </summary>
        private void TickForUIManipulationGuide()
        {
            uint currTime = this.SelfShip.GetSpaceCtx().GetCurrTime();
            if (!this.TickForUIManipulationGuide_GlobalCondCheck())
            {
                this.StopCurrUIManipulation();
            }
            else
            {
                this.TickForUIManipulationGuide_PreTriggerTimeCond(currTime);
                this.TickForUIManipulationGuide_WeaponEquipGroupCheck(currTime);
                if (this.m_currUIManipulationType != SolarSystemUIManipulationType.Max)
                {
                    // A running step lives until its start time plus its lifetime; once that point
                    // passes, it is stopped and a new one may start in the same tick.
                    if ((this.m_currUIManipulationStartTime + this.GetCurrUIManipulationLifeTime()) > currTime)
                    {
                        this.TickForCurrUIManipulationType();
                    }
                    else
                    {
                        this.StopCurrUIManipulation();
                        this.TryToTriggerNewUIManipulation(currTime);
                    }
                }
                else
                {
                    this.TryToTriggerNewUIManipulation(currTime);
                }
            }
        }

        /// <summary>
        /// Keeps three millisecond counters that grow by the tick delta while a condition holds and
        /// reset to 0 as soon as it stops holding.
        /// </summary>
        private void TickForUIManipulationGuide_PreTriggerTimeCond(uint currTime)
        {
            SolarSystemTargetItemUIController controllerWithTargetNotice = this.m_mainCtrl.CurrentSolarSystemTargetListUICtrl.GetFirstTargetUICtrlWithTargetNotice();
            if (controllerWithTargetNotice == null)
            {
                // With no listed target carrying a notice there is nothing to wait on, so the idle
                // counter restarts.
                this.m_targetList_currNoSelectedOrLockedTargetTimeLength = 0;
            }
            else
            {
                bool isTargetHandled = false;
                if (this.m_currentLockedTarget == null)
                {
                    // Counts as handled when any target is locked, or when the selected target is
                    // similar to the first noticed one; only otherwise does the idle time grow.
                    if ((this.CurrentSelectTarget != null) && this.IsSimilarTargetsForUIManipulation(this.CurrentSelectTarget, controllerWithTargetNotice.CurrentItemUIInfo))
                    {
                        isTargetHandled = true;
                    }
                    else
                    {
                        this.m_targetList_currNoSelectedOrLockedTargetTimeLength += this.m_currTickTime - this.m_lastTickTime;
                    }
                }
                else
                {
                    isTargetHandled = true;
                }
                if (isTargetHandled)
                {
                    this.m_targetList_currNoSelectedOrLockedTargetTimeLength = 0;
                }
            }
            // Counts how long a target has stayed locked without a break.
            if (this.m_currentLockedTarget != null)
            {
                this.m_highSlot_currLockedTargetTimeLength += this.m_currTickTime - this.m_lastTickTime;
            }
            else
            {
                this.m_highSlot_currLockedTargetTimeLength = 0;
            }
            // Counts how long the own ship has kept accelerating toward or away from its target.
            if (this.SelfShip.SimObject.IsAccelerateAwayFromTarget() || this.SelfShip.SimObject.IsAccelerateCloseToTarget())
            {
                this.m_booster_currCloseOrAwayFromTargetTimeLength += this.m_currTickTime - this.m_lastTickTime;
            }
            else
            {
                this.m_booster_currCloseOrAwayFromTargetTimeLength = 0;
            }
        }

        /// <summary>
        /// Rechecks launchability at most once per m_weaponEquipCheckIntervalMs, storing the
        /// results for the guide conditions.
        /// </summary>
        private void TickForUIManipulationGuide_WeaponEquipGroupCheck(uint currTime)
        {
            int errCode;
            if (currTime >= (this.m_lastWeaponEquipCheckTime + m_weaponEquipCheckIntervalMs))
            {
                LBEquipGroupBase defaultBoosterInSpaceEquipGroup = LBWeaponEquip.GetDefaultBoosterInSpaceEquipGroup();
                // When no default booster or repairer group exists, its launchable flag keeps its
                // previous value; the error code from these checks is not used.
                if (defaultBoosterInSpaceEquipGroup != null)
                {
                    this.m_isDefaultBoosterLaunchable = this.SelfShip.GetLBFireControll().CheckForLaunchEquipGroup(defaultBoosterInSpaceEquipGroup, this.SelfShip, out errCode);
                }
                LBEquipGroupBase defaultRepairerInSpaceEquipGroup = LBWeaponEquip.GetDefaultRepairerInSpaceEquipGroup();
                if (defaultRepairerInSpaceEquipGroup != null)
                {
                    this.m_isDefaultRepairerLaunchable = this.SelfShip.GetLBFireControll().CheckForLaunchEquipGroup(defaultRepairerInSpaceEquipGroup, this.SelfShip, out errCode);
                }
                // Starts true and turns false if any high-slot weapon group cannot launch; slots
                // that are not weapon groups are skipped and do not affect it.
                this.m_isAllHighSlotWeaponLaunchable = true;
                List<SolarSystemWeaponEquipItemUIController> highSlotUICtrlList = this.m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.HighSlotUICtrlList;
                using (List<SolarSystemWeaponEquipItemUIController>.Enumerator enumerator = highSlotUICtrlList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        SolarSystemWeaponEquipItemUIController current = enumerator.Current;
                        if (current.GetWeaponEquipInfo().IsWeaponGroup())
                        {
                            // With no selected target every weapon group is marked not launchable,
                            // since the check needs the target's ship info.
                            if ((this.CurrentSelectTarget == null) || !this.SelfShip.GetLBFireControll().CheckForLaunchWeaponGroup(current.GetWeaponEquipInfo().GetWeaponGroup(), this.CurrentSelectTarget.ShipInfo, out errCode))
                            {
                                this.m_isAllHighSlotWeaponLaunchable = false;
                                this.m_isHighSlotWeaponLaunchableDict[current.GetWeaponEquipInfo()] = false;
                            }
                            else
                            {
                                this.m_isHighSlotWeaponLaunchableDict[current.GetWeaponEquipInfo()] = true;
                            }
                        }
                    }
                }
                // The check time moves only when the check ran, so the interval is measured from
                // the last real check.
                this.m_lastWeaponEquipCheckTime = currTime;
            }
        }

        /// <summary>
        /// Guide steps are allowed only outside view mode, below m_playerMaxLevelForUIManipulation,
        /// in a scene with a related quest id other than 0, and after
        /// m_questForBegionUIManipulation is completed; failing any of these stops the current
        /// step.
        /// </summary>
        private bool TickForUIManipulationGuide_GlobalCondCheck()
        {
            if (this.m_currMode == UIMode_ViewMode)
            {
                return false;
            }
            if (PlayerCtx.GetLBCharacter().GetLevel() >= m_playerMaxLevelForUIManipulation)
            {
                return false;
            }
            if (PlayerCtx.GetLBSpaceScene().GetRelativeQuestId() == 0)
            {
                return false;
            }
            if (!PlayerCtx.GetLBQuest().IsQuestCompleted(m_questForBegionUIManipulation))
            {
                return false;
            }
            return true;
        }
    }
}

/*
 * Classifies and carries out a "strike": sending the player's ship toward a target. Targets
 * include a quest, PVP signal, rescue, teammate, celestial body, wormhole gate, guild action,
 * guild sentry scene, guild member or space signal. Each public Strike* entry point calls a
 * matching GetStrikeResult* method, which reads the live player context and returns one
 * StrikeResult. The entry point switches on that value to show a tip, send a move command, start
 * in-space navigation, leave the station by a network task, or open the ship-choice UI. Results
 * reach the caller through its IStrikeSrcUITask, whose Before* hooks must call back before the
 * station or ship-choice UI opens. A successful departure from a station ends in
 * OnLeaveStationComplete, which fades the screen out and starts the solar system task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SolarSystem;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.SimSolarSystemNs;
using Dest.Math;
using System;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Common.Client {
    /// <summary>
    /// Every member is static, so there is no per-instance state. The protected members form the
    /// building blocks that a derived class can reuse, while the public Strike* methods are the
    /// entry points.
    /// </summary>
    public class CommonStrikeUtil {
        private static Action uit;
        /// <summary>
        /// One value per situation a GetStrikeResult* method can detect. Each Strike* method
        /// switches only on the values its own classifier can return. Invalid is the first member,
        /// so it is also the enum's default value.
        /// </summary>
        public enum StrikeResult {
            Invalid,
            CurrentShipTypeNotSuitable,
            CurrentShipGrandFactionNotSuitable,
            AlreadyInQuestScene,
            AlreadInTheSameStation,
            AlreadInTheSameScene,
            AlreadyInTheSameSolarSystem,
            MoveToLocation,
            MoveToEnterStation,
            NotFarEnoughForJump,
            ShipNavigationInSpace,
            ShipNavigationToQuestScene,
            ShipNavigationToQuestStation,
            ShipNavigationForPvp,
            ChooseShipForStrike,
            OpenSpaceStation,
            LeaveStation,
            LeaveStationForQuestScene,
            LeaveStationForQuestStation,
            LeaveStationForPvp,
            ShipNavigationForGuildAction,
            LeaveStationForGuildAction,
            HideSolarySystem,
            SolarSystemUnreachable,
        }

        /// <summary>
        /// Implemented by the UI task that starts a strike. The Strike* methods capture it inside
        /// lambdas handed to dialogs, UI tasks and network tasks. It must therefore stay usable
        /// until those asynchronous steps call back.
        /// </summary>
        public interface IStrikeSrcUITask {
            /// <summary>
            /// Receives the outcome. It is called directly with false after a failure tip. It is
            /// also passed as the onEnd callback to the navigation and leave-station helpers, which
            /// later call it with the command or server result.
            /// </summary>
            void OnStrikeEnd(bool success);

            /// <summary>
            /// Hook run before the space station UI is reset for a quest. The implementer must
            /// invoke onEnd, because OpenSpaceStationUITaskForQuest only runs from inside that
            /// callback.
            /// </summary>
            void BeforeEnterSpaceStationUITask(Action onEnd);

            /// <summary>
            /// Hook run before the ship-choice UI opens. The implementer calls back with the
            /// UIIntent to return to and whether the default background task is used. The Strike*
            /// method then opens ShipStrikeUITask with those values; without the call nothing
            /// further happens.
            /// </summary>
            void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd);
        }

        #region Strike Common Logic

        /// <summary>
        /// The order of checks matters. First the current system is checked for being hidden. Then
        /// the quest is looked up (Invalid when the instance id is not among the processing
        /// quests), and the quest scene's solar system must be reachable. Only after that does the
        /// character's location decide. In space, ship type and grand faction must both match. With
        /// the mother ship no ship is checked, because a ship is picked later. Otherwise the docked
        /// current ship must match, and the quest decides whether leaving is needed.
        /// </summary>
        protected static StrikeResult GetStrikeResultForQuest(int questInstanceId) {
            if (IsPlayerInHideSolarySystem()) {
                return StrikeResult.HideSolarySystem;
            }

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LBProcessingQuestBase questInfo = pc.GetLBQuest().GetProcessingQuestByInstanceId(questInstanceId);
            if (questInfo == null) {
                return StrikeResult.Invalid;
            }

            // Reachability uses the solar system of the quest scene. CanSolarSystemArrived treats
            // 0 and the current system as reachable without computing a jump distance.
            bool canSolarSystemArrived = CanSolarSystemArrived(questInfo.GetSceneSolarSystemId());
            if (!canSolarSystemArrived) {
                return StrikeResult.SolarSystemUnreachable;
            }

            // In space the ship already flying is tested, and the quest kind picks scene or
            // station navigation. The docked branches below read the hangar's current ship
            // instead.
            if (IsCharacterInSpace()) {
                bool suitableShipType = IsCurrentShipTypeSuitableForQuest(questInfo);
                bool suitableShipGrand = IsCurrentShipGrandFactionSuitableForQuest(questInfo);
                if (suitableShipType && suitableShipGrand) {
                    if (IsQuestInSpaceScene(questInfo)) {
                        return StrikeResult.ShipNavigationToQuestScene;
                    }
                    else {
                        return StrikeResult.ShipNavigationToQuestStation;
                    }
                }
                else {
                    // Type is tested first when choosing which failure to report. Type fails,
                    // faction passes: CurrentShipTypeNotSuitable. Type passes, faction fails:
                    // CurrentShipGrandFactionNotSuitable. Both fail: still
                    // CurrentShipTypeNotSuitable.
                    return suitableShipType == false ? StrikeResult.CurrentShipTypeNotSuitable : StrikeResult.CurrentShipGrandFactionNotSuitable;
                }
            }
            else if (IsCharacterStayWithMotherShip()) {
                // With the mother ship the type and faction checks are skipped.
                // ChooseShipStrikeForQuest later filters the selectable ships by the quest's valid
                // type list, grand faction list and hired-captain rule.
                if (IsNeedToLeaveCurrentStation(questInfo)) {
                    return StrikeResult.ChooseShipForStrike;
                }
                else {
                    // No departure needed means the quest's completion NPC is in this very
                    // station. The station UI is reset for the quest instead of opening ship
                    // choice.
                    return StrikeResult.OpenSpaceStation;
                }
            }
            else {
                // Docked without the mother ship: the suitability helpers fall back to
                // GetCurrShip, because SelfShip is only consulted while the character is in space.
                bool suitableShipType = IsCurrentShipTypeSuitableForQuest(questInfo);
                bool suitableShipGrand = IsCurrentShipGrandFactionSuitableForQuest(questInfo);
                if (suitableShipType && suitableShipGrand) {
                    // IsNeedToLeaveCurrentStation returns true for any space-scene quest, or for a
                    // completion NPC in another system or another station.
                    if (IsNeedToLeaveCurrentStation(questInfo)) {
                        if (IsQuestInSpaceScene(questInfo)) {
                            return StrikeResult.LeaveStationForQuestScene;
                        }
                        else {
                            return StrikeResult.LeaveStationForQuestStation;
                        }
                    }
                    else {
                        return StrikeResult.OpenSpaceStation;
                    }
                }
                else {
                    return suitableShipType == false ? StrikeResult.CurrentShipTypeNotSuitable : StrikeResult.CurrentShipGrandFactionNotSuitable;
                }
            }
        }

        /// <summary>
        /// This follows the quest ladder, but only ship type is compared against the signal's valid
        /// list, with no grand faction test. A signal not found by instance id gives Invalid before
        /// reachability is checked. With the mother ship, ship choice is always offered, because
        /// the signal target is never inside a station.
        /// </summary>
        protected static StrikeResult GetStrikeResultForPvpSignal(ulong pvpSignalInstanceId) {
            if (IsPlayerInHideSolarySystem()) {
                return StrikeResult.HideSolarySystem;
            }

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The lookup uses the client's signal logic block. If the signal has expired or
            // vanished, the result is null and leads to Invalid.
            LBPVPSignal signalInfo = pc.GetLBSignal().GetPVPSignalByInstanceId(pvpSignalInstanceId);
            if (signalInfo == null) {
                return StrikeResult.Invalid;
            }

            bool canSolarSystemArrived = CanSolarSystemArrived(signalInfo.GetSolarSystemId());
            if (!canSolarSystemArrived) {
                return StrikeResult.SolarSystemUnreachable;
            }

            if (IsCharacterInSpace()) {
                // The same suitability test runs in space and docked. Only the result differs:
                // navigation in space, or leaving the station with the current ship.
                if (IsCurrentShipSuitableForSignal(signalInfo)) {
                    return StrikeResult.ShipNavigationForPvp;
                }
                else {
                    return StrikeResult.CurrentShipTypeNotSuitable;
                }
            }
            else if (IsCharacterStayWithMotherShip()) {
                return StrikeResult.ChooseShipForStrike;
            }
            else {
                if (IsCurrentShipSuitableForSignal(signalInfo)) {
                    return StrikeResult.LeaveStationForPvp;
                }
                else {
                    return StrikeResult.CurrentShipTypeNotSuitable;
                }
            }
        }

        /// <summary>
        /// rescueInfo comes already resolved from StrikeForResuce, which returns early when the
        /// lookup fails. A suitable ship reuses the PVP result values ShipNavigationForPvp and
        /// LeaveStationForPvp. StrikeForResuce maps them to its rescue-specific helpers.
        /// </summary>
        protected static StrikeResult GetStrikeResultForRescue(LBPVPInvadeRescue rescueInfo) {
            if (IsPlayerInHideSolarySystem()) {
                return StrikeResult.HideSolarySystem;
            }

            // Reachability is tested against the rescue's destination solar system. The same id is
            // later used for in-space navigation.
            bool canSolarSystemArrived = CanSolarSystemArrived(rescueInfo.GetDestSolarSystemId());
            if (!canSolarSystemArrived) {
                return StrikeResult.SolarSystemUnreachable;
            }

            if (IsCharacterInSpace()) {
                if (IsCurrentShipSuitableForRescue(rescueInfo)) {
                    return StrikeResult.ShipNavigationForPvp;
                }
                else {
                    return StrikeResult.CurrentShipTypeNotSuitable;
                }
            }
            else if (IsCharacterStayWithMotherShip()) {
                return StrikeResult.ChooseShipForStrike;
            }
            else {
                if (IsCurrentShipSuitableForRescue(rescueInfo)) {
                    return StrikeResult.LeaveStationForPvp;
                }
                else {
                    return StrikeResult.CurrentShipTypeNotSuitable;
                }
            }
        }

        /// <summary>
        /// Target-agnostic classification, used here by the wormhole-gate entry point. After the
        /// hidden and reachability checks only the character's location matters, and no ship type
        /// is compared.
        /// </summary>
        protected static StrikeResult GetStrikeResultForCommon(int solarSystemId) {
            if (IsPlayerInHideSolarySystem()) {
                return StrikeResult.HideSolarySystem;
            }

            bool canSolarSystemArrived = CanSolarSystemArrived(solarSystemId);
            if (!canSolarSystemArrived) {
                return StrikeResult.SolarSystemUnreachable;
            }

            if (IsCharacterInSpace()) {
                return StrikeResult.ShipNavigationInSpace;
            }
            else if (IsCharacterStayWithMotherShip()) {
                return StrikeResult.ChooseShipForStrike;
            }
            else {
                return StrikeResult.LeaveStation;
            }
        }

        /// <summary>
        /// No reachability check is made, because the teammate's current system comes from team
        /// info and is used directly later. In space, a teammate close by is reached with a plain
        /// move; otherwise the ship navigates. When docked, the same-station check comes before the
        /// mother-ship check, so sharing the teammate's station wins.
        /// </summary>
        protected static StrikeResult GetStrikeResultForTeamMember(TeamMemberInfo teamMemberInfo) {
            if (IsPlayerInHideSolarySystem()) {
                return StrikeResult.HideSolarySystem;
            }

            if (IsCharacterInSpace()) {
                // All three parts must hold for a direct move: same system, teammate in space, and
                // too close for a jump. Example: teammate in another system gives
                // ShipNavigationInSpace even if coordinates are near.
                if (IsInTheSameSolarSystem(teamMemberInfo.m_currSolarSystemId) &&
                    teamMemberInfo.m_isInSpace && !IsFarEnoughForJump(teamMemberInfo , teamMemberInfo.m_location)) {
                    return StrikeResult.MoveToLocation;
                }

                return StrikeResult.ShipNavigationInSpace;
            }
            else {
                // Both the solar system id and the character's space station id must equal the
                // teammate's. Matching only the system while docked elsewhere falls to the next
                // branches.
                if (IsInTheSameStation(teamMemberInfo.m_currSolarSystemId, teamMemberInfo.m_currSpaceStationId)
                ) {
                    // 已经在队员的空间站中
                    return StrikeResult.AlreadInTheSameStation;
                }
                else if (IsCharacterStayWithMotherShip()) {
                    return StrikeResult.ChooseShipForStrike;
                }
                else {
                    return StrikeResult.LeaveStation;
                }
            }
        }

        /// <summary>
        /// destId means a different thing per navigation type: a celestial id for Celestial, a
        /// station id for SpaceStation and EnterSpaceStation, a stargate id for StarGate.
        /// destSceneInstanceId is only read for GlobalScene. Any node type not listed in the switch
        /// goes straight to ShipNavigationInSpace after the shared checks.
        /// </summary>
        protected static StrikeResult GetStrikeResultForCelestial(NavigationNodeType navigationType
                                                                  , int destId, int solarSystemId, uint destSceneInstanceId) {
            if (IsPlayerInHideSolarySystem()) {
                return StrikeResult.HideSolarySystem;
            }

            bool canSolarSystemArrived = CanSolarSystemArrived(solarSystemId);
            if (!canSolarSystemArrived) {
                return StrikeResult.SolarSystemUnreachable;
            }

            if (IsCharacterInSpace()) {
                // Each case either rejects the request or breaks out to the shared
                // ShipNavigationInSpace return. A rejection ends the classification immediately.
                switch (navigationType) {
                    case NavigationNodeType.Celestial:
                        // Too close to the target celestial body rejects the jump. The distance is
                        // measured from SelfShip to the GDB position of the star or planet.
                        if (!IsFarEnoughForJumpToCelestial(solarSystemId, destId)) {
                            return StrikeResult.NotFarEnoughForJump;
                        }

                        break;
                    case NavigationNodeType.SpaceStation:
                        // Same distance rule as for celestial bodies, using the station's position
                        // from the GDB data of solarSystemId.
                        if (!IsFarEnoughForJumpToStation(solarSystemId, destId)) {
                            return StrikeResult.NotFarEnoughForJump;
                        }

                        break;
                    case NavigationNodeType.EnterSpaceStation:
                        // Entering a nearby station in the same system becomes a move-to-enter
                        // command instead of a jump. A station in another system, or one far
                        // enough away, falls through to navigation. The same-system test also
                        // avoids looking up station coordinates of a different system against the
                        // current ship position.
                        if (IsInTheSameSolarSystem(solarSystemId) && !IsFarEnoughForJumpToStation(solarSystemId, destId)) {
                            return StrikeResult.MoveToEnterStation;
                        }

                        break;
                    case NavigationNodeType.GlobalScene:
                        // IsInTheSameScene rejects a zero instance id. A GlobalScene request that
                        // keeps the default destSceneInstanceId of 0 therefore never reports
                        // AlreadInTheSameScene.
                        if (IsInTheSameScene(solarSystemId, destSceneInstanceId)) {
                            return StrikeResult.AlreadInTheSameScene;
                        }

                        break;
                    case NavigationNodeType.StarGate:
                        if (!IsFarEnoughForJumpToStargate(solarSystemId, destId)) {
                            return StrikeResult.NotFarEnoughForJump;
                        }

                        break;
                    case NavigationNodeType.SolarSystem:
                        // A SolarSystem jump into the system the player is already in is rejected.
                        // The entry point shows a dedicated tip.
                        if (IsInTheSameSolarSystem(solarSystemId)) {
                            return StrikeResult.AlreadyInTheSameSolarSystem;
                        }

                        break;
                }

                return StrikeResult.ShipNavigationInSpace;
            }
            else {
                // When docked, only EnterSpaceStation aimed at the current station is stopped
                // early. Here destId is the station id. Every other docked request leads to ship
                // choice or to leaving with the current ship.
                if (navigationType == NavigationNodeType.EnterSpaceStation &&
                    IsInTheSameStation(solarSystemId, destId)) {
                    // 已经在空间站中
                    return StrikeResult.AlreadInTheSameStation;
                }
                else if (IsCharacterStayWithMotherShip()) {
                    return StrikeResult.ChooseShipForStrike;
                }
                else {
                    return StrikeResult.LeaveStation;
                }
            }
        }

        /// <summary>
        /// The action is looked up by instance id, and null gives Invalid. StrikeForGuildAction
        /// handles that in its default branch. Reachability uses the action's own solar system, and
        /// suitability uses the action config's ShipTypeLimit, where an empty list accepts every
        /// ship.
        /// </summary>
        protected static StrikeResult GetStrikeResultForGuildAction(ulong guildActionInstanceId) {
            if (IsPlayerInHideSolarySystem()) {
                return StrikeResult.HideSolarySystem;
            }
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient lbGuild = pc.GetLBGuild();
            GuildActionInfo actionInfo = lbGuild.GetAcionInfoByInstanceId(guildActionInstanceId);
            if (actionInfo == null) {
                return StrikeResult.Invalid;
            }

            bool canSolarSystemArrived = CanSolarSystemArrived(actionInfo.m_solarSystemId);
            if (!canSolarSystemArrived) {
                return StrikeResult.SolarSystemUnreachable;
            }

            if (IsCharacterInSpace()) {
                if (IsCurrentShipSuitableForGuildAction(actionInfo)) {
                    return StrikeResult.ShipNavigationForGuildAction;
                }
                else {
                    return StrikeResult.CurrentShipTypeNotSuitable;
                }
            }
            else if (IsCharacterStayWithMotherShip()) {
                return StrikeResult.ChooseShipForStrike;
            }
            else {
                if (IsCurrentShipSuitableForGuildAction(actionInfo)) {
                    return StrikeResult.LeaveStationForGuildAction;
                }
                else {
                    return StrikeResult.CurrentShipTypeNotSuitable;
                }
            }
        }

        /// <summary>
        /// No reachability check is made. StartShipNavigationInSpaceForGuildSentrySingal later uses
        /// the current solar system as the destination. Ship suitability uses the limit list
        /// GuildUIHelper returns for this scene, both in space and when docked.
        /// </summary>
        protected static StrikeResult GetStrikeResultForGuildSentrySignal(GuildSentryInterestScene sceneInfo) {
            if (IsPlayerInHideSolarySystem()) {
                return StrikeResult.HideSolarySystem;
            }

            if (IsCharacterInSpace()) {
                if (IsCurrentShipSuitableForGuildSentrySingal(sceneInfo)) {
                    return StrikeResult.ShipNavigationInSpace;
                }
                else {
                    return StrikeResult.CurrentShipTypeNotSuitable;
                }
            }
            else if (IsCharacterStayWithMotherShip()) {
                return StrikeResult.ChooseShipForStrike;
            }
            else {
                if (IsCurrentShipSuitableForGuildSentrySingal(sceneInfo)) {
                    return StrikeResult.LeaveStation;
                }
                else {
                    return StrikeResult.CurrentShipTypeNotSuitable;
                }
            }
        }

        /// <summary>
        /// location is assigned first so the out parameter is set on every return. It only holds a
        /// real position with MoveToLocation. In space, the ships that the self ship's AOI
        /// currently tracks are scanned for a player ship with the member's game user id that is
        /// too close to jump to. The first such ship gives MoveToLocation; no visible match gives
        /// navigation. Docked, only the mother-ship state matters.
        /// </summary>
        protected static StrikeResult GetStrikrResultForGuildMember(string guildMemberId, out Vector3D location) {
            location = new Vector3D();
            if (IsPlayerInHideSolarySystem()) {
                return StrikeResult.HideSolarySystem;
            }

            if (IsCharacterInSpace()) {
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                foreach (var item in pc.SelfShip.GetLBAOI().GetCurrInterestTargetList()) {
                    // The cast to ILBInSpacePlayerShip is reached only after IsPlayerShip returns
                    // true, thanks to && short-circuit evaluation. Non-player objects in the
                    // interest list are never cast.
                    if (item.IsPlayerShip() && 
                        ((ILBInSpacePlayerShip)item).GetLBPlayerInfo().GetPlayerGameUserId()
                            == guildMemberId &&
                        !IsFarEnoughForJump(item, item.GetLocation())) {
                        // The position is read from the matched ship, so the move targets where
                        // that ship currently is, not a stored team or guild location.
                        location = item.GetLocation();
                        return StrikeResult.MoveToLocation;
                    }
                }
                return StrikeResult.ShipNavigationInSpace;
            }
            else if (IsCharacterStayWithMotherShip()) {
                return StrikeResult.ChooseShipForStrike;
            }
            else {
                return StrikeResult.LeaveStation;
            }
        }

        /// <summary>
        /// Only reachability of the signal's solar system is checked; no ship type is compared.
        /// Ship choice for this target passes a null type filter as well.
        /// </summary>
        protected static StrikeResult GetStrikrResultForSpaceSignal(SignalInfo signal) {
            if (IsPlayerInHideSolarySystem()) {
                return StrikeResult.HideSolarySystem;
            }

            bool canSolarSystemArrived = CanSolarSystemArrived(signal.m_solarSystemId);
            if (!canSolarSystemArrived) {
                return StrikeResult.SolarSystemUnreachable;
            }

            if (IsCharacterInSpace()) {
                return StrikeResult.ShipNavigationInSpace;
            }
            else if (IsCharacterStayWithMotherShip()) {
                return StrikeResult.ChooseShipForStrike;
            }
            else {
                return StrikeResult.LeaveStation;
            }
        }

        /// <summary>
        /// isStayWithMotherShip comes from the caller, not from the character state, and only
        /// changes the CurrentShipTypeNotSuitable message. With false, a message box for the quest
        /// is shown with the confirm and cancel callbacks; with true, a plain tip is shown. Every
        /// result except HideSolarySystem either reports to srcTask right away or hands
        /// srcTask.OnStrikeEnd to an asynchronous step.
        /// </summary>
        public static void StrikeForQuest(IStrikeSrcUITask srcTask, int questInstanceId, bool isStayWithMotherShip = false, Action onMsgBoxConfirm = null
                                          , Action onMsgBoxCancel = null, IUIBackgroundManager backgroundManager = null) {
            switch (GetStrikeResultForQuest(questInstanceId)) {
                case StrikeResult.HideSolarySystem:
                    // Only the tip is shown for a hidden current system.
                    OnHideSolarySystem();
                    break;
                case StrikeResult.Invalid:
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.SolarSystemUnreachable:
                    // The tip's error code is passed with true as the second argument. The strike
                    // is then reported as failed.
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1367, true);
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.CurrentShipTypeNotSuitable:
                    // A guild flagship in space gets its own tip, which takes priority over both
                    // the message box and the generic tip.
                    if (IsCharacterDriveFlagShip()) {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildFlagShipIsNotAllowedInScene);
                    }
                    else if (isStayWithMotherShip == false) {
                        MsgBoxForShipNotMeetTheRequirementsEnterStationUITask.
                            ShowMsgBoxForEnterStation_Quest(questInstanceId, true, onMsgBoxConfirm,
                            onMsgBoxCancel);
                    }
                    else {
                        string
                            strTip =
                                StringFormatUtil.GetStringInStringTableWithId(StringTableId
                                     .StringTableId_QuestStrikeTip_CurrentShipNotSuitableForQuest);
                        TipWindowUITask.ShowTipWindow(strTip);
                    }

                    // Failure is reported right after the message or tip is shown. The message
                    // box's own confirm and cancel callbacks are separate from srcTask.
                    srcTask.OnStrikeEnd(false);

                    break;
                case StrikeResult.CurrentShipGrandFactionNotSuitable:
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1356, true);
                    srcTask.OnStrikeEnd(false);
                    break;
                // Shows the already-in-quest-scene tip from the string table and ends the strike
                // as failed.
                case StrikeResult.AlreadyInQuestScene:
                    string
                        strAlreaydInQuestScene =
                            StringFormatUtil.GetStringInStringTableWithId(StringTableId
                                 .StringTableId_QuestStrikeTip_AlreayInQuestScene);
                    TipWindowUITask.ShowTipWindow(strAlreaydInQuestScene);
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.ShipNavigationToQuestScene:
                    // ConfirmLeaveScene gets the quest instance id in addition to the two
                    // callbacks. Navigation starts only in its confirm callback; cancel reports
                    // failure to srcTask.
                    SolarSystemUIHelper.ConfirmLeaveScene(() => {
                        // true requests QuestScene navigation to the quest's scene system. The
                        // next case passes false and navigates to enter the completion NPC's
                        // station.
                        StartShipNavigationInSpaceForQuest(questInstanceId, true, srcTask.OnStrikeEnd);
                    }, () => {
                        srcTask.OnStrikeEnd(false);
                    }, questInstanceId);
                    break;
                case StrikeResult.ShipNavigationToQuestStation:
                    SolarSystemUIHelper.ConfirmLeaveScene(() => {
                        StartShipNavigationInSpaceForQuest(questInstanceId, false, srcTask.OnStrikeEnd);
                    }, () => {
                        srcTask.OnStrikeEnd(false);
                    }, questInstanceId);
                    break;
                case StrikeResult.ChooseShipForStrike:
                    // The ship picked in the UI leaves through LeaveStationForQuest. That method
                    // chooses between departing to the quest scene or to the NPC's station by the
                    // quest's QuestSceneId.
                    srcTask.BeforeChooseShipForStrike((UIIntent intent, bool useDefaultBgTask) => {
                        ChooseShipStrikeForQuest(intent, questInstanceId, useDefaultBgTask, srcTask.OnStrikeEnd, backgroundManager);
                    });
                    break;
                case StrikeResult.OpenSpaceStation:
                    srcTask.BeforeEnterSpaceStationUITask(() => {
                        // Runs only after srcTask has called back from
                        // BeforeEnterSpaceStationUITask.
                        OpenSpaceStationUITaskForQuest(questInstanceId, srcTask.OnStrikeEnd);
                    });
                    break;
                case StrikeResult.LeaveStationForQuestScene:
                    // Docked with a suitable current ship, no ship-choice UI opens; the current
                    // ship's instance id is sent directly with the quest.
                    LeaveStationToSceneForQuest(GetCurrShipInstanceId(), questInstanceId, srcTask.OnStrikeEnd);
                    break;
                case StrikeResult.LeaveStationForQuestStation:
                    LeaveStationToStationForQuest(GetCurrShipInstanceId(), questInstanceId, srcTask.OnStrikeEnd);
                    break;
            }
        }

        /// <summary>
        /// PVP signal entry point. Its switch has no default, and only HideSolarySystem skips
        /// srcTask; each other handled value ends in OnStrikeEnd or hands it to navigation, ship
        /// choice or departure.
        /// </summary>
        public static void StrikeForPvpSignal(IStrikeSrcUITask srcTask, ulong pvpSignalInstanceId, IUIBackgroundManager backgroundManager = null) {
            switch (GetStrikeResultForPvpSignal(pvpSignalInstanceId)) {
                case StrikeResult.HideSolarySystem:
                    OnHideSolarySystem();
                    break;
                case StrikeResult.Invalid:
                    // Invalid here means the signal is no longer known locally. It is reported
                    // with a cancellation tip before failing.
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CancellationOfAction));
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.SolarSystemUnreachable:
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1367, true);
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.CurrentShipTypeNotSuitable:
                    // Flagship in space first, then the generic not-suitable tip taken from the
                    // quest string table entry.
                    if (IsCharacterDriveFlagShip()) {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildFlagShipIsNotAllowedInScene);
                    }
                    else {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_QuestStrikeTip_CurrentShipNotSuitableForQuest);
                    }

                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.CurrentShipGrandFactionNotSuitable:
                    string strTip = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_QuestStrikeTip_CurrentShipNotSuitableForQuest);
                    TipWindowUITask.ShowTipWindow(strTip);
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.ShipNavigationForPvp:
                    // Unlike the quest path, no extra id is given to ConfirmLeaveScene. Only the
                    // confirm and cancel callbacks are passed.
                    SolarSystemUIHelper.ConfirmLeaveScene(() => {
                        StartShipNavigationInSpaceForPvpSignal(pvpSignalInstanceId, srcTask.OnStrikeEnd);
                    }, () => {
                        srcTask.OnStrikeEnd(false);
                    });
                    break;
                case StrikeResult.ChooseShipForStrike:
                    srcTask.BeforeChooseShipForStrike((UIIntent intent, bool useDefaultBgTask) => {
                        // The selected ship leaves for this signal instance.
                        // ChooseShipStrikeForPvpSignal forwards only successful departures to
                        // srcTask.OnStrikeEnd.
                        ChooseShipStrikeForPvpSignal(intent, pvpSignalInstanceId, useDefaultBgTask, srcTask.OnStrikeEnd, backgroundManager);
                    });
                    break;
                case StrikeResult.LeaveStationForPvp:
                    // The current hangar ship leaves directly for the signal without any ship UI.
                    LeaveStationForPvpSignal(GetCurrShipInstanceId(), pvpSignalInstanceId, srcTask.OnStrikeEnd);
                    break;
            }
        }

        /// <summary>
        /// solarSystemId and sceneInstanceId default to 0 and are passed with the instance id to
        /// the rescue lookup. The resolved LBPVPInvadeRescue object, not the id, is carried through
        /// every later step. A missing rescue shows the invade-ended tip and returns before any
        /// classification.
        /// </summary>
        public static void StrikeForResuce(IStrikeSrcUITask srcTask, ulong resuceSignalInstanceId, int solarSystemId = 0, uint sceneInstanceId = 0, IUIBackgroundManager backgroundManager = null) {
            LBPVPInvadeRescue lbRescueInfo = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBPVPInvadeRescue()
                .GetInvadeRescueByInstanceId(resuceSignalInstanceId, solarSystemId, sceneInstanceId);
            if (lbRescueInfo == null) {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_InvadeAlreadyEnd);
                return;
            }

            // Classification uses the resolved object, so the rescue's destination system and ship
            // types are read once here and reused by the lambdas.
            switch (GetStrikeResultForRescue(lbRescueInfo)) {
                case StrikeResult.HideSolarySystem:
                    OnHideSolarySystem();
                    break;
                case StrikeResult.Invalid:
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.SolarSystemUnreachable:
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1367, true);
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.ShipNavigationForPvp:
                    // Navigation targets the rescue's destination system, with the manual quest
                    // scene instance id as the global scene instance.
                    SolarSystemUIHelper.ConfirmLeaveScene(() => {
                        StartShipNavigationInSpaceForRescue(lbRescueInfo, srcTask.OnStrikeEnd);
                    }, () => {
                        srcTask.OnStrikeEnd(false);
                    });
                    break;
                case StrikeResult.CurrentShipTypeNotSuitable:
                    if (IsCharacterDriveFlagShip()) {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildFlagShipIsNotAllowedInScene);
                    }
                    else {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_QuestStrikeTip_CurrentShipNotSuitableForQuest);
                    }

                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.CurrentShipGrandFactionNotSuitable:
                    string strTip = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_QuestStrikeTip_CurrentShipNotSuitableForQuest);
                    TipWindowUITask.ShowTipWindow(strTip);
                    break;
                case StrikeResult.ChooseShipForStrike:
                    srcTask.BeforeChooseShipForStrike((UIIntent intent, bool useDefaultBgTask) => {
                        ChooseShipStrikeForRescue(intent, lbRescueInfo, useDefaultBgTask, srcTask.OnStrikeEnd, backgroundManager);
                    });
                    break;
                case StrikeResult.LeaveStationForPvp:
                    // Departure uses the rescue's manual-quest system and scene instance rather
                    // than its destination system.
                    LeaveStationForRescue(GetCurrShipInstanceId(), lbRescueInfo, srcTask.OnStrikeEnd);
                    break;
            }
        }

        /// <summary>
        /// pc is looked up once and reused in the MoveToLocation case to reach SelfShip and send
        /// the command.
        /// </summary>
        public static void StrikeForTeamMember(IStrikeSrcUITask srcTask, string teamMemberUserId, IUIBackgroundManager backgroundManager = null) {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockTeamClient lbTeam = pc.GetLBTeamClient();
            TeamMemberInfo teamMemberInfo = lbTeam.GetTeamMemberByGameUserId(teamMemberUserId);
            // A teammate no longer in the team ends the strike as failed; otherwise the lookup
            // result is passed straight in.
            if (teamMemberInfo == null) {
                srcTask.OnStrikeEnd(false);
                return;
            }
            switch (GetStrikeResultForTeamMember(teamMemberInfo)) {
                case StrikeResult.HideSolarySystem:
                    OnHideSolarySystem();
                    break;
                case StrikeResult.MoveToLocation:
                    // MoveToLocationAndStop toward the teammate's m_location. The command goes out
                    // only if SelfShip.CheckCmdMove accepts it, and the strike is then reported as
                    // successful.
                    SimSpaceShip.MoveCmd cmd = new SimSpaceShip.MoveCmd();
                    cmd.m_type = SimSpaceShip.MoveCmd.CmdType.MoveToLocationAndStop;
                    cmd.m_vectorParam = teamMemberInfo.m_location;
                    if (pc.SelfShip.CheckCmdMove(cmd)) {
                        pc.SendMoveCmdReq(cmd);
                    }

                    srcTask.OnStrikeEnd(true);
                    break;
                case StrikeResult.ShipNavigationInSpace:
                    // Navigation in space is confirmed first. Only the confirm callback starts
                    // TeamMember navigation toward the teammate's current system.
                    SolarSystemUIHelper.ConfirmLeaveScene(() => {
                        StartShipNavigationInSpaceForTeamMember(teamMemberInfo, srcTask.OnStrikeEnd);
                    }, () => {
                        srcTask.OnStrikeEnd(false);
                    });
                    break;
                case StrikeResult.ChooseShipForStrike:
                    srcTask.BeforeChooseShipForStrike((UIIntent intent, bool useDefaultBgTask) => {
                        ChooseShipStrikeForTeamMember(intent, teamMemberInfo, useDefaultBgTask, srcTask.OnStrikeEnd, backgroundManager);
                    });
                    break;
                case StrikeResult.LeaveStation:
                    // The current ship leaves for the teammate, sending their game user id and
                    // current solar system.
                    LeaveStationForTeamMember(GetCurrShipInstanceId(), teamMemberInfo, srcTask.OnStrikeEnd);
                    break;
                case StrikeResult.AlreadInTheSameStation:
                    // Sharing the teammate's station shows a tip.
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_StayInSameStationWithTeammate);
                    break;
            }
        }

        /// <summary>
        /// Celestial entry point. destSceneInstanceId defaults to 0, which GlobalScene checks treat
        /// as "no scene". The ChooseShipStrike call names backgroundManager explicitly because
        /// shipHangarIndex sits between it and onEnd.
        /// </summary>
        public static void StrikeForCelestial(IStrikeSrcUITask srcTask, NavigationNodeType navigationType
                                              , int destId, int solarSystemId, uint destSceneInstanceId = 0, IUIBackgroundManager backgroundManager = null) {
            switch (GetStrikeResultForCelestial(navigationType, destId, solarSystemId, destSceneInstanceId)) {
                case StrikeResult.HideSolarySystem:
                    OnHideSolarySystem();
                    break;
                case StrikeResult.SolarSystemUnreachable:
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1367, true);
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.ShipNavigationInSpace:
                    // Navigation sends navigationType, destId, solarSystemId and
                    // destSceneInstanceId unchanged, with no target or quest instance.
                    SolarSystemUIHelper.ConfirmLeaveScene(() => {
                        StartShipNavigationInSpaceForCelestial(navigationType, destId, solarSystemId, destSceneInstanceId,
                                                               srcTask.OnStrikeEnd);
                    }, () => {
                        srcTask.OnStrikeEnd(false);
                    });

                    break;
                case StrikeResult.ChooseShipForStrike:
                    srcTask.BeforeChooseShipForStrike((UIIntent intent, bool useDefaultBgTask) => {
                        ChooseShipStrikeForCelestial(intent, navigationType, destId, solarSystemId, destSceneInstanceId,
                                                     useDefaultBgTask, srcTask.OnStrikeEnd, backgroundManager: backgroundManager);
                    });
                    break;
                case StrikeResult.LeaveStation:
                    // targetInstanceId is passed as 0 for celestial targets.
                    // LeaveStationForCelestial swaps a 0 solarSystemId for the current system.
                    LeaveStationForCelestial(GetCurrShipInstanceId(), navigationType, destId, solarSystemId,
                                             destSceneInstanceId, 0, srcTask.OnStrikeEnd);
                    break;
                case StrikeResult.AlreadInTheSameStation:
                    // Both "already there" results end the strike as failed after an error-code
                    // tip.
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1345, true);
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.AlreadInTheSameScene:
                    TipWindowUITask.ShowTipWindowWithErrorCode(-718, true);
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.AlreadyInTheSameSolarSystem:
                    // strTip declared in this case is reused by the NotFarEnoughForJump case
                    // below. All switch sections share one scope in C#, so a second declaration
                    // would not compile.
                    string
                        strTip =
                            StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_JumpNotValidForSameSolarSystem);
                    TipWindowUITask.ShowTipWindow(strTip);
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.NotFarEnoughForJump:
                    strTip = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_IsJumpValidForDistanceTip);
                    TipWindowUITask.ShowTipWindow(strTip);
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.MoveToEnterStation:
                    // MoveToEnterStation uses destId as the target object id. SelfShip is
                    // null-checked before CheckCmdMove, and success is reported afterwards in
                    // every case.
                    SimSpaceShip.MoveCmd cmd = new SimSpaceShip.MoveCmd();
                    cmd.m_type = SimSpaceShip.MoveCmd.CmdType.MoveToEnterStation;
                    cmd.m_targetObjId = (uint)destId;
                    ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    if (pc.SelfShip != null && pc.SelfShip.CheckCmdMove(cmd)) {
                        pc.SendMoveCmdReq(cmd);
                    }

                    srcTask.OnStrikeEnd(true);
                    break;
            }
        }

        /// <summary>
        /// wormholeConfigInfo only supplies the ShipTypeLimit filter for ship choice. Navigation
        /// and leaving send WormholeGate with a zero dest id and just the solar system id.
        /// </summary>
        public static void StrikeForWormholeGateInOtherSolarSystem(IStrikeSrcUITask srcTask, int solarSystemId
                                                             , ConfigDataWormholeStarGroupInfo wormholeConfigInfo
                                                             , IUIBackgroundManager backgroundManager = null) {
            // GetStrikeResultForCommon never checks ship suitability, so a docked current ship
            // leaves without any type test.
            switch (GetStrikeResultForCommon(solarSystemId)) {
                case StrikeResult.HideSolarySystem:
                    OnHideSolarySystem();
                    break;
                case StrikeResult.SolarSystemUnreachable:
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1367, true);
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.ShipNavigationInSpace:
                    SolarSystemUIHelper.ConfirmLeaveScene(() => {
                        StartShipNavigationInSpaceForWormholeGateInOtherSolarSystem(solarSystemId,
                                                                                    wormholeConfigInfo, srcTask.OnStrikeEnd);
                    }, () => {
                        srcTask.OnStrikeEnd(false);
                    });
                    break;
                case StrikeResult.ChooseShipForStrike:
                    srcTask.BeforeChooseShipForStrike((UIIntent intent, bool useDefaultBgTask) => {
                        ChooseShipStrikeForWormholeGateInOtherSolarSystem(intent, solarSystemId,
                                                                          wormholeConfigInfo, useDefaultBgTask, srcTask.OnStrikeEnd, backgroundManager);
                    });
                    break;
                case StrikeResult.LeaveStation:
                    LeaveStationForWormholeGateInOtherSolarSystem(GetCurrShipInstanceId(),
                                                                  solarSystemId, wormholeConfigInfo, srcTask.OnStrikeEnd);
                    break;
            }
        }

        /// <summary>
        /// destSolarSystemId from the caller is used for navigation and for leaving with the
        /// current ship. Classification and ship choice read the action's own m_solarSystemId
        /// instead. Guild-specific and generic result values share handlers, and the default branch
        /// reports failure for anything else, including Invalid.
        /// </summary>
        public static void StrikeForGuildAction(IStrikeSrcUITask srcTask, int destSolarSystemId, ulong guildActionInstanceId,
                                                IUIBackgroundManager backgroundManager = null, Action onMsgBoxConfirm = null, Action onMsgBoxCancel = null) {
            switch (GetStrikeResultForGuildAction(guildActionInstanceId)) {
                case StrikeResult.HideSolarySystem:
                    OnHideSolarySystem();
                    break;
                case StrikeResult.SolarSystemUnreachable:
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1367, true);
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.CurrentShipTypeNotSuitable:
                    if (IsCharacterDriveFlagShip()) {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildFlagShipIsNotAllowedInScene);
                    }
                    else if (!IsCharacterStayWithMotherShip()) {
                        MsgBoxForShipNotMeetTheRequirementsEnterStationUITask.
                            ShowMsgBoxForEnterStation_GuildAction(guildActionInstanceId, true, onMsgBoxConfirm, onMsgBoxCancel);
                    }
                    else {
                        string
                            strTip =
                                StringFormatUtil.GetStringInStringTableWithId(StringTableId
                                     .StringTableId_QuestStrikeTip_CurrentShipNotSuitableForQuest);
                        TipWindowUITask.ShowTipWindow(strTip);
                    }

                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.ChooseShipForStrike:
                    srcTask.BeforeChooseShipForStrike((UIIntent intent, bool useDefaultBgTask) => {
                        ChooseShipStrikeForGuildAction(intent, guildActionInstanceId,
                                                       useDefaultBgTask, srcTask.OnStrikeEnd, backgroundManager);
                    });
                    break;
                case StrikeResult.ShipNavigationForGuildAction:
                case StrikeResult.ShipNavigationInSpace:
                    // Navigation uses GuildActionScene with the action instance as
                    // targetInstanceId.
                    SolarSystemUIHelper.ConfirmLeaveScene(() => {
                        StartShipNavigationInSpaceForGuildAction(destSolarSystemId, guildActionInstanceId,
                                                                 srcTask.OnStrikeEnd);
                    }, () => {
                        srcTask.OnStrikeEnd(false);
                    });
                    break;
                case StrikeResult.LeaveStationForGuildAction:
                case StrikeResult.LeaveStation:
                    // The current ship leaves through the celestial net task with GuildActionScene
                    // type.
                    LeaveStationForGuildAction(GetCurrShipInstanceId(), destSolarSystemId,
                                               guildActionInstanceId, srcTask.OnStrikeEnd);
                    break;
                default:
                    srcTask.OnStrikeEnd(false);
                    break;
            }
        }

        /// <summary>
        /// Guild sentry entry point. No reachability result can come back here, because the
        /// classifier skips that check.
        /// </summary>
        public static void StrikeForGuildSentrySignal(IStrikeSrcUITask srcTask, GuildSentryInterestScene sceneInfo,
                                                IUIBackgroundManager backgroundManager = null)
        {
            switch (GetStrikeResultForGuildSentrySignal(sceneInfo)) {
                case StrikeResult.HideSolarySystem:
                    OnHideSolarySystem();
                    break;
                case StrikeResult.LeaveStation:
                    LeaveStationForGuildSentrySignal(GetCurrShipInstanceId(), sceneInfo,
                                               srcTask.OnStrikeEnd);
                    break;
                case StrikeResult.ChooseShipForStrike:
                    srcTask.BeforeChooseShipForStrike((UIIntent intent, bool useDefaultBgTask) => {
                        ChooseShipStrikeForGuildSentrySignal(intent, sceneInfo,
                                                    useDefaultBgTask, srcTask.OnStrikeEnd, backgroundManager);
                    });
                    break;
                case StrikeResult.CurrentShipTypeNotSuitable:
                    if (IsCharacterDriveFlagShip()) {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildFlagShipIsNotAllowedInScene);
                    }
                    else {
                        // The non-flagship tip here uses the generic cannot-strike string, not the
                        // quest string used by other entry points.
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CurrShipCantStrike);
                    }

                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.ShipNavigationInSpace:
                    // Confirmation comes first; navigation then uses the current system and the
                    // scene's instance id.
                    SolarSystemUIHelper.ConfirmLeaveScene(() => {
                        StartShipNavigationInSpaceForGuildSentrySingal(sceneInfo, srcTask.OnStrikeEnd);
                    }, () => {
                        srcTask.OnStrikeEnd(false);
                    });
                    break;
            }
        }

        /// <summary>
        /// location from the out parameter is only meaningful for MoveToLocation. The guild member
        /// paths take no background manager, so ship choice uses its default.
        /// </summary>
        public static void StrikeForGuildMember(IStrikeSrcUITask srcTask, string destMemberId) {
            switch (GetStrikrResultForGuildMember(destMemberId, out Vector3D location)) {
                case StrikeResult.HideSolarySystem:
                    OnHideSolarySystem();
                    break;
                case StrikeResult.MoveToLocation:
                    ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                    SimSpaceShip.MoveCmd cmd = new SimSpaceShip.MoveCmd();
                    // Plain MoveToLocation here, while the team member path uses
                    // MoveToLocationAndStop. The command goes out only if CheckCmdMove accepts it.
                    cmd.m_type = SimSpaceShip.MoveCmd.CmdType.MoveToLocation;
                    cmd.m_vectorParam = location;
                    if (pc.SelfShip.CheckCmdMove(cmd)) {
                        pc.SendMoveCmdReq(cmd);
                    }
                    srcTask.OnStrikeEnd(true);
                    break;
                case StrikeResult.ChooseShipForStrike:
                    srcTask.BeforeChooseShipForStrike((UIIntent intent, bool useDefaultBgTask) => {
                        ChooseShipStrikeForGuildMember(intent, destMemberId,
                                                                  useDefaultBgTask, srcTask.OnStrikeEnd);
                    });
                    break;
                case StrikeResult.ShipNavigationInSpace:
                    SolarSystemUIHelper.ConfirmLeaveScene(() => {
                        // Navigation identifies the target only by the member's game user id, with
                        // solar system 0.
                        StartShipNavigationInSpaceForGuildMember(destMemberId, srcTask.OnStrikeEnd);
                    }, () => {
                        srcTask.OnStrikeEnd(false);
                    });
                    break;
                case StrikeResult.LeaveStation:
                    LeaveStationForGuildMember(GetCurrShipInstanceId(), destMemberId
                                               , srcTask.OnStrikeEnd);
                    break;
            }
        }

        public static void StrikeForSpaceSignal(IStrikeSrcUITask srcTask, SignalInfo spaceSignal,
                                                IUIBackgroundManager backgroundManager = null) {
            // Only gravity, microwave and radiation space signals are handled. Null or any other
            // type returns immediately, before classification.
            if (spaceSignal == null
                ||
                (spaceSignal.m_type != SignalType.SignalType_SpaceSignalGravity &&
                 spaceSignal.m_type != SignalType.SignalType_SpaceSignalMicroWave &&
                 spaceSignal.m_type != SignalType.SignalType_SpaceSignalRadiation)) {
                return;
            }

            // The signal's own solar system is used for reachability, navigation and departure.
            switch (GetStrikrResultForSpaceSignal(spaceSignal)) {
                case StrikeResult.HideSolarySystem:
                    OnHideSolarySystem();
                    break;
                case StrikeResult.SolarSystemUnreachable:
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1367, true);
                    srcTask.OnStrikeEnd(false);
                    break;
                case StrikeResult.ChooseShipForStrike:
                    srcTask.BeforeChooseShipForStrike((UIIntent intent, bool useDefaultBgTask) => {
                        ChooseShipStrikeForSpaceSignalSignal(intent,
                            spaceSignal, useDefaultBgTask, srcTask.OnStrikeEnd, backgroundManager);
                    });
                    break;
                case StrikeResult.ShipNavigationInSpace:
                    SolarSystemUIHelper.ConfirmLeaveScene(() => {
                        StartShipNavigationInSpaceForSpaceSignal(spaceSignal, srcTask.OnStrikeEnd);
                    }, () => {
                        srcTask.OnStrikeEnd(false);
                    });
                    break;
                case StrikeResult.LeaveStation:
                    LeaveStationForSpaceSignal(GetCurrShipInstanceId(), spaceSignal,
                                               srcTask.OnStrikeEnd);
                    break;
            }
        }

        /// <summary>
        /// Returns to SolarSystemUITask only when UIManager finds a task with that name. Otherwise
        /// nothing happens.
        /// </summary>
        public static void ReturnToSolarSystemUITask() {
            UITaskBase uiTask = UIManager.Instance.FindUITaskWithName("SolarSystemUITask", true);
            if (uiTask != null) {
                UIManager.Instance.ReturnUITaskWithTaskName("SolarSystemUITask");
            }
        }

        /// <summary>
        /// Used for a hired captain's ship. A null shipInfo falls back to the captain's current
        /// ship. The result is true only when the ship type passes the wingman type rule for
        /// allowInShipTypes and the ship state is not Malfunction. A null captain gives false.
        /// </summary>
        public static bool IsCaptainAbleToStrike(List<ShipType> allowInShipTypes, LBStaticHiredCaptain captain,
                                                 LBStaticHiredCaptain.ShipInfo shipInfo) {
            if (captain == null) {
                return false;
            }

            if (shipInfo == null) {
                shipInfo = captain.GetCurrShip();
            }

            // The wingman rule from CommonLogicUtil is used here, while player ships elsewhere use
            // IsMatchShipTypeLimitForPlayerShip.
            if (!CommonLogicUtil.IsMatchShipTypeLimitForWingManShip(allowInShipTypes, shipInfo.m_ship.GetShipConfInfo().Type)) {
                return false;
            }

            int state =
                CaptainShipStateHelper.GetShipState(captain, shipInfo);
            // Only the Malfunction state excludes a ship here; any other state returned by
            // CaptainShipStateHelper is acceptable.
            if (CaptainShipStateHelper.CheckShipState(state, CaptainShipStateHelper.CaptainShipState.Malfunction)) {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Public shortcut for callers already in space. It checks readiness (which may show a
        /// tip), then sends the navigation command with the given ids. onEnd may be null, and it
        /// receives false when readiness fails.
        /// </summary>
        public static void StrikeInSpace(NavigationNodeType destType, int destSolarSystemId, int destId, ulong targetInstanceId = 0
                                         , int questInstanceId = 0, uint globalSceneInstanceid = 0, string teamMemberGameUserId = null
                                         , string guildMemberGameUserId = null, Action<bool> onEnd = null) {
            if (IsableToNavigationInSpace() == false) {
                if (onEnd != null) {
                    onEnd(false);
                }

                return;
            }

            SendShipNavigationCmdReq(destType, destSolarSystemId, destId, targetInstanceId, questInstanceId, globalSceneInstanceid
                                     , teamMemberGameUserId, guildMemberGameUserId, onEnd);
        }

        /// <summary>
        /// hangarIndex is only used with the mother ship, where it opens the repeatable ship UI for
        /// that slot. Otherwise the current ship leaves with SolarSystem type and all ids 0.
        /// LeaveStationForCelestial turns the 0 system into the current system, so the ship simply
        /// undocks.
        /// </summary>
        public static void StrikeForLeaveStation(IStrikeSrcUITask srcTask, int hangarIndex, IUIBackgroundManager backgroundManager = null) {
            if (IsCharacterStayWithMotherShip()) {
                srcTask.BeforeChooseShipForStrike((UIIntent intent, bool useDefaultBgTask) => {
                    // SolarSystem type with zero ids, forwarded through
                    // ChooseShipStrikeForCelestial; its scene-based ship filter for instance 0
                    // comes from GetAllowInShipTypesForCelestial.
                    ChooseShipStrikeForCelestial(intent, NavigationNodeType.SolarSystem, 0, 0, 0,
                                                 useDefaultBgTask, srcTask.OnStrikeEnd, hangarIndex, backgroundManager);
                });
            }
            else {
                LeaveStationForCelestial(GetCurrShipInstanceId(), NavigationNodeType.SolarSystem, 0, 0, 0, 0
                                         , srcTask.OnStrikeEnd);
            }
        }

        #endregion

        #region Quest

        /// <summary>
        /// Readiness is checked when the confirmation callback runs, not when the strike was
        /// classified, so a state change in between is caught. navToScene picks the quest scene or
        /// the completion NPC's station. A quest without a completion NPC reports failure.
        /// </summary>
        protected static void StartShipNavigationInSpaceForQuest(int questInstanceId, bool navToScene, Action<bool> onEnd) {
            if (IsableToNavigationInSpace() == false) {
                onEnd(false);
                return;
            }

            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockQuestBase lbQuest = pc.GetLBQuest();
            LBProcessingQuestBase processingQuest = lbQuest.GetProcessingQuestByInstanceId(questInstanceId);
            if (navToScene) {
                // The quest scene's solar system and the quest's instance id are sent, with a zero
                // dest id.
                SendShipNavigationCmdReq(NavigationNodeType.QuestScene
                                         , processingQuest.GetSceneSolarSystemId(), 0, 0, processingQuest.GetInstanceId()
                                         , 0, null, null, onEnd);
            }
            else {
                NpcDNId npcDNId = processingQuest.GetCompleteCondNpcDNId();
                if (npcDNId == null) {
                    onEnd(false);
                    return;
                }

                // The NPC's solar system and space station id become the destination for entering
                // the station.
                SendShipNavigationCmdReq(NavigationNodeType.EnterSpaceStation,
                                         npcDNId.SolarSystemId, npcDNId.SpaceStationId, 0, 0, 0, null, null, onEnd);
            }
        }

        /// <summary>
        /// The departure kind is chosen by QuestSceneId. Non-zero goes to the quest scene, zero
        /// goes to the completion NPC's station. Example: a delivery quest with scene id 0 goes
        /// through LeaveStationToStationForQuest.
        /// </summary>
        protected static void LeaveStationForQuest(ulong shipInstanceId, int questInstanceId, Action<bool> onEnd) {
            ProjectXPlayerContext pc = (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            LBProcessingQuestBase withQuestInfo = pc.GetLBQuest().GetProcessingQuestByInstanceId(questInstanceId);
            if (withQuestInfo.GetConfInfo().QuestSceneId != 0) {
                LeaveStationToSceneForQuest(shipInstanceId, questInstanceId, onEnd);
            }
            else {
                LeaveStationToStationForQuest(shipInstanceId, questInstanceId, onEnd);
            }
        }

        /// <summary>
        /// Sends the strike-for-quest net task. A network error ends the handler early. A non-zero
        /// ack result is shown as an error-code tip and reported as failure. Zero reports success
        /// first and then starts OnLeaveStationComplete.
        /// </summary>
        protected static void LeaveStationToSceneForQuest(ulong shipInstanceId, int questInstanceId, Action<bool> onEnd) {
            var task = new HangarShipStrikeForQuestNetTask(shipInstanceId, questInstanceId);
            task.EventOnStop += task1 => {
                var returnTask = task1 as HangarShipStrikeForQuestNetTask;
                if (returnTask.IsNetworkError) {
                    return;
                }

                if (returnTask.m_strikeForQuestAckResult != 0) {
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.m_strikeForQuestAckResult, true);
                    onEnd(false);
                }
                else {
                    onEnd(true);
                    OnLeaveStationComplete();
                }
            };
            task.Start();
        }

        /// <summary>
        /// Leaves through the celestial net task with EnterSpaceStation, the NPC's station id as
        /// dest id and its solar system. Scene and target instance are 0. A quest without a
        /// completion NPC fails before any request.
        /// </summary>
        protected static void LeaveStationToStationForQuest(ulong shipInstanceId, int questInstanceId, Action<bool> onEnd) {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockQuestBase lbQuest = pc.GetLBQuest();
            LBProcessingQuestBase processingQuest = lbQuest.GetProcessingQuestByInstanceId(questInstanceId);
            NpcDNId npcDNId = processingQuest.GetCompleteCondNpcDNId();
            if (npcDNId == null) {
                onEnd(false);
                return;
            }

            var task = new HangarShipLeaveStationForCelestialNetTask(shipInstanceId, (int)NavigationNodeType.EnterSpaceStation,
                                                                     npcDNId.SpaceStationId, npcDNId.SolarSystemId, 0, 0);
            task.EventOnStop += task1 => {
                var returnTask = task1 as HangarShipLeaveStationForCelestialNetTask;
                if (returnTask.IsNetworkError) {
                    return;
                }

                // A non-zero ack is only logged here, not shown as a tip, and failure is reported.
                if (returnTask.m_leaveStationForCelestialAckResult != 0) {
                    Debug.LogError("HangarShipStrikeReqNetTask error:  returnTask.m_ackResult != 0");
                    onEnd(false);
                }
                else {
                    onEnd(true);
                    OnLeaveStationComplete();
                }
            };

            task.Start();
        }

        protected static void OpenSpaceStationUITaskForQuest(int questInstanceId, Action<bool> onEnd) {
            // SpaceStationUITask receives onEnd and is responsible for reporting the result.
            SpaceStationUITask.ResetSpaceStationUIForQuest(questInstanceId, onEnd);
        }

        /// <summary>
        /// Builds the ship filter from the quest: valid ship types, valid grand factions and
        /// whether its scene allows hired captains. For each departure, onSendMsgEnd (the ship UI's
        /// callback) is called first with the result, and onEnd receives both outcomes here.
        /// </summary>
        protected static void ChooseShipStrikeForQuest(UIIntent preIntent, int questInstanceId, bool useDefaultBgTask,
                                                       Action<bool> onEnd, IUIBackgroundManager backgroundManager = null) {
            LogicBlockQuestBase lbQuest = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBQuest();
            LBProcessingQuestBase withQuestInfo = lbQuest.GetProcessingQuestByInstanceId(questInstanceId);
            var allowInShipTypes = withQuestInfo.GetValidShipTypeList();
            // A QuestSceneId with no scene config allows hired captains, because
            // IsSceneAllowHireCaptain returns true for a missing config.
            var allowHireCaptian = IsSceneAllowHireCaptain(withQuestInfo.GetConfInfo().QuestSceneId);
            var validShipGrandFaction = withQuestInfo.GetValidShipGrandFactionList();
            ChooseShipForStrike(preIntent, allowInShipTypes, useDefaultBgTask, (shipInstanceId, onSendMsgEnd) => {
                LeaveStationForQuest(shipInstanceId, questInstanceId, result => {
                    onSendMsgEnd(result);
                    if (onEnd != null) {
                        onEnd(result);
                    }
                }
                                    );
            }, validShipGrandFaction, allowHireCaptian
                                , backgroundManager: backgroundManager
            );
        }
        #endregion

        #region PvpSignal

        /// <summary>
        /// Navigates with PVPSignal type, the signal's solar system and its instance id as
        /// targetInstanceId. The signal is looked up again by id at this point.
        /// </summary>
        static void StartShipNavigationInSpaceForPvpSignal(ulong signalInstanceId, Action<bool> onEnd) {
            if (IsableToNavigationInSpace() == false) {
                onEnd(false);
                return;
            }

            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LBPVPSignal withQuestInfo = pc.GetLBSignal().GetPVPSignalByInstanceId(signalInstanceId);
            SendShipNavigationCmdReq(NavigationNodeType.PVPSignal
                                     , withQuestInfo.GetSolarSystemId(), 0, withQuestInfo.GetInstanceId()
                                     , 0, 0, null, null, onEnd);
        }

        /// <summary>
        /// The ship UI always hears the departure result through onSendMsgEnd. onEnd only hears
        /// successful departures.
        /// </summary>
        static void ChooseShipStrikeForPvpSignal(UIIntent preIntent, ulong pvpSignalInstanceId, bool useDefaultBgTask,
                                                                            Action<bool> onEnd, IUIBackgroundManager backgroundManager = null) {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LBPVPSignal withPVPSignal = pc.GetLBSignal().GetPVPSignalByInstanceId(pvpSignalInstanceId);
            var allowInShipTypes = withPVPSignal.GetValidShipTypeList();
            ChooseShipForStrike(preIntent, allowInShipTypes, useDefaultBgTask,
                                (shipInstanceId, onSendMsgEnd) => {
                                    LeaveStationForPvpSignal(shipInstanceId, pvpSignalInstanceId, result => {
                                        onSendMsgEnd(result);
                                        if (result && onEnd != null) {
                                            onEnd(true);
                                        }
                                    }
                                                            );
                                }
                               ,backgroundManager:backgroundManager
                );
        }

        /// <summary>
        /// onEnd is null-checked in both branches. A non-zero ack is logged and shown as an
        /// error-code tip.
        /// </summary>
        static void LeaveStationForPvpSignal(ulong shipInstanceId, ulong pvpSignalInstanceId, Action<bool> onEnd) {
            var task = new SpaceStationLeaveForPVPSignalNetTask(shipInstanceId, pvpSignalInstanceId);
            task.EventOnStop += task1 => {
                var returnTask = task1 as SpaceStationLeaveForPVPSignalNetTask;
                if (returnTask.IsNetworkError) {
                    return;
                }

                if (returnTask.m_strikeForPVPSignalAckResult != 0) {
                    Debug.LogError("SpaceStationLeaveForPVPSignalNetTask error:  returnTask.m_ackResult != 0");
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.m_strikeForPVPSignalAckResult, true);
                    if (onEnd != null) {
                        onEnd(false);
                    }
                }
                else {
                    if (onEnd != null) {
                        onEnd(true);
                    }

                    OnLeaveStationComplete();
                }
            };

            task.Start();
        }

        #endregion

        #region Rescue 

        /// <summary>
        /// Navigates with PVPInvadeRescue type, the destination system, the rescue instance as
        /// targetInstanceId and the manual quest scene instance as global scene instance.
        /// </summary>
        protected static void StartShipNavigationInSpaceForRescue(LBPVPInvadeRescue rescueInfo, Action<bool> onEnd) {
            if (IsableToNavigationInSpace() == false) {
                onEnd(false);
                return;
            }
            SendShipNavigationCmdReq(NavigationNodeType.PVPInvadeRescue
                                     , rescueInfo.GetDestSolarSystemId(), 0, rescueInfo.GetInstanceId()
                                     , 0, rescueInfo.GetManualQuestSceneInstanceId(), null, null, onEnd);
        }

        /// <summary>
        /// The filter comes from the rescue's valid ship type list. Only successful departures
        /// reach onEnd.
        /// </summary>
        protected static void ChooseShipStrikeForRescue(UIIntent preIntent, LBPVPInvadeRescue rescueInfo, bool useDefaultBgTask,
                                                        Action<bool> onEnd, IUIBackgroundManager backgroundManager = null) {
            var allowInShipTypes = rescueInfo.GetValidShipTypeList();
            ChooseShipForStrike(preIntent, allowInShipTypes, useDefaultBgTask,
                                (shipInstanceId, onSendMsgEnd) => {
                                    LeaveStationForRescue(shipInstanceId, rescueInfo, result => {
                                        onSendMsgEnd(result);
                                        if (result && onEnd != null) {
                                            onEnd(true);
                                        }
                                    }
                                                            );
                                }
                ,backgroundManager:backgroundManager
                );
        }

        /// <summary>
        /// Departure sends the rescue instance with its manual-quest solar system and scene
        /// instance. Navigation in space uses GetDestSolarSystemId instead.
        /// </summary>
        protected static void LeaveStationForRescue(ulong shipInstanceId, LBPVPInvadeRescue rescueInfo, Action<bool> onEnd) {
            var task = new SpaceStationLeaveForRescueNetTask(shipInstanceId, rescueInfo.GetInstanceId()
                                                             , rescueInfo.GetManualQuestSolarSystemId()
                                                              , rescueInfo.GetManualQuestSceneInstanceId()
                );
            task.EventOnStop += task1 => {
                var returnTask = task1 as SpaceStationLeaveForRescueNetTask;
                if (returnTask.IsNetworkError) {
                    return;
                }

                // A non-zero result is only logged, and failure is reported.
                if (returnTask.m_result != 0) {
                    Debug.LogError("SpaceStationLeaveForRescueNetTask error:  returnTask.m_ackResult != 0");
                    onEnd(false);
                }
                else {
                        onEnd(true);
                    OnLeaveStationComplete();
                }
            };

            task.Start();
        }
        #endregion

        #region TeamMember

        /// <summary>
        /// Navigates toward the teammate's current solar system with TeamMember type. The teammate
        /// is identified by their game user id.
        /// </summary>
        protected static void StartShipNavigationInSpaceForTeamMember(TeamMemberInfo teamMemberInfo, Action<bool> onEnd) {
            if (IsableToNavigationInSpace() == false) {
                onEnd(false);
                return;
            }

            SendShipNavigationCmdReq(NavigationNodeType.TeamMember
                                     , teamMemberInfo.m_currSolarSystemId, 0, 0, 0
                                     , 0, teamMemberInfo.m_playerGameUserId, null, onEnd);
        }

        /// <summary>
        /// Sends GuildMember type with every numeric id 0; only the guild member's game user id
        /// identifies the target.
        /// </summary>
        protected static void StartShipNavigationInSpaceForGuildMember(string destGuildMemberGameUserIdd, Action<bool> onEnd) {
            if (IsableToNavigationInSpace() == false) {
                onEnd(false);
                return;
            }

            SendShipNavigationCmdReq(NavigationNodeType.GuildMember, 0, 0, 0, 0
                                     , 0, null, destGuildMemberGameUserIdd, onEnd);
        }

        protected static void ChooseShipStrikeForTeamMember(UIIntent preIntent, TeamMemberInfo teamMemberInfo, bool useDefaultBgTask,
                                                            Action<bool> onEnd, IUIBackgroundManager backgroundManager = null) {
            // A null type list is passed, so the ship UI gets no type restriction for teammates.
            List<ShipType> allowInShipTypes = null;
            ChooseShipForStrike(preIntent, allowInShipTypes, useDefaultBgTask,
                                (shipInstanceId, onSendMsgEnd) => {
                                    LeaveStationForTeamMember(shipInstanceId, teamMemberInfo, result => {
                                        onSendMsgEnd(result);
                                        if (result && onEnd != null) {
                                            onEnd(true);
                                        }
                                    }
                                                             );
                                }
                ,backgroundManager:backgroundManager
                );
        }

        /// <summary>
        /// Sends the teammate's game user id and current solar system. A non-zero result is shown
        /// as an error-code tip before failure.
        /// </summary>
        protected static void LeaveStationForTeamMember(ulong shipInstanceId, TeamMemberInfo teamMemberInfo, Action<bool> onEnd) {
            var task = new SpaceStationLeaveForTeamMemberNetTask(shipInstanceId, teamMemberInfo.m_playerGameUserId,
                                                                 teamMemberInfo.m_currSolarSystemId);
            task.EventOnStop += task1 => {
                var returnTask = task1 as SpaceStationLeaveForTeamMemberNetTask;
                if (returnTask.IsNetworkError) {
                    return;
                }

                if (returnTask.m_result != 0) {
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.m_result, true);
                    onEnd(false);
                }
                else {
                    onEnd(true);
                    OnLeaveStationComplete();
                }
            };

            task.Start();
        }

        protected static void ChooseShipStrikeForGuildMember(UIIntent preIntent, string guildMemberId, bool useDefaultBgTask, Action<bool> onEnd) {
            // A null type filter and no background manager are passed. Only successful departures
            // reach onEnd.
            ChooseShipForStrike(preIntent, null, useDefaultBgTask,
                                (shipInstanceId, onSendMsgEnd) => {
                                    LeaveStationForGuildMember(shipInstanceId, guildMemberId,
                                                               result => {
                                                                   onSendMsgEnd(result);
                                                                   if (result && onEnd != null) {
                                                                       onEnd(true);
                                                                   }
                                                               }
                                                             );
                                }
                               );
        }

        /// <summary>
        /// Departure identifies the guild member only by id. A non-zero result is shown as a tip
        /// before failure.
        /// </summary>
        protected static void LeaveStationForGuildMember(ulong shipInstanceId, string guildMemberId, Action<bool> onEnd) {
            var task = new SpaceStationLeaveForGuildMemberNetTask(shipInstanceId, guildMemberId);
            task.EventOnStop += task1 => {
                var returnTask = task1 as SpaceStationLeaveForGuildMemberNetTask;
                if (returnTask.IsNetworkError) {
                    return;
                }

                if (returnTask.m_result != 0) {
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.m_result, true);
                    onEnd(false);
                }
                else {
                    onEnd(true);
                    OnLeaveStationComplete();
                }
            };

            task.Start();
        }
        #endregion

        #region Celestial

        /// <summary>
        /// Thin wrapper: checks readiness, then sends with targetInstanceId and questInstanceId set
        /// to 0.
        /// </summary>
        protected static void StartShipNavigationInSpaceForCelestial(
            NavigationNodeType navigationType,
            int destId,
            int solarSystemId,
            uint destSceneInstanceId,
            Action<bool> onEnd) {
            if (IsableToNavigationInSpace() == false) {
                onEnd(false);
                return;
            }

            SendShipNavigationCmdReq(navigationType, solarSystemId, destId, 0, 0
                                     , destSceneInstanceId, null, null, onEnd);
        }

        /// <summary>
        /// shipHangarIndex defaults to -1, which opens the normal ship list with filters. A
        /// non-negative index opens the repeatable UI for that hangar slot. Only successful
        /// departures reach onEnd.
        /// </summary>
        protected static void ChooseShipStrikeForCelestial(UIIntent preIntent, NavigationNodeType navigationType, int destId
                                                           , int solarSystemId, uint destSceneInstanceId, bool useDefaultBgTask
                                                           , Action<bool> onEnd, int shipHangarIndex = -1
                                                           , IUIBackgroundManager backgroundManager = null) {
            // The type filter comes from the destination global scene. It is null when no scene
            // with that instance id exists.
            var allowInShipTypes = GetAllowInShipTypesForCelestial(destSceneInstanceId);
            ChooseShipForStrike(preIntent, allowInShipTypes, useDefaultBgTask,
                                (shipInstanceId, onSendMsgEnd) => {
                                    LeaveStationForCelestial(shipInstanceId, navigationType, destId, solarSystemId,
                                                             destSceneInstanceId, 0, result => {
                                                                 onSendMsgEnd(result);
                                                                 if (result && onEnd != null) {
                                                                     onEnd(true);
                                                                 }
                                                             }
                                                            );
                                }
                              , shipHangarIndex: shipHangarIndex
                              , backgroundManager: backgroundManager
                );
        }

        /// <summary>
        /// A solarSystemId of 0 is replaced with the current system before sending. Example:
        /// StrikeForLeaveStation passes SolarSystem and 0, so the request names
        /// pc.CurrSolarSystemId. The other arguments are sent as given.
        /// </summary>
        protected static void LeaveStationForCelestial(ulong shipInstanceId, NavigationNodeType navigationType
                                               , int destId, int solarSystemId, uint destSceneInstanceId, ulong targetInstanceId, Action<bool> onEnd) {
            ProjectXPlayerContext pc =
               GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var task = new HangarShipLeaveStationForCelestialNetTask(shipInstanceId, (int)navigationType,
                                                                     destId, (solarSystemId == 0 ? pc.CurrSolarSystemId : solarSystemId)
                                                                     , destSceneInstanceId, targetInstanceId);
            task.EventOnStop += task1 => {
                var returnTask = task1 as HangarShipLeaveStationForCelestialNetTask;
                if (returnTask.IsNetworkError) {
                    return;
                }

                // A non-zero ack is only logged, and failure is reported. Zero reports success and
                // then runs OnLeaveStationComplete.
                if (returnTask.m_leaveStationForCelestialAckResult != 0) {
                    Debug.LogError("HangarShipStrikeReqNetTask error:  returnTask.m_ackResult != 0");
                    onEnd(false);
                }
                else {
                    onEnd(true);
                    OnLeaveStationComplete();
                }
            };

            task.Start();
        }

        protected static void StartShipNavigationInSpaceForWormholeGateInOtherSolarSystem(
            int solarSystemId, ConfigDataWormholeStarGroupInfo wormholeConfigInfo, Action<bool> onEnd) {
            // Uses WormholeGate with dest id 0 and no scene instance, so only solarSystemId picks
            // the target.
            StartShipNavigationInSpaceForCelestial(NavigationNodeType.WormholeGate, 0, solarSystemId, 0, onEnd);
        }

        protected static void ChooseShipStrikeForWormholeGateInOtherSolarSystem(UIIntent preIntent, int solarSystemId,
                                                                          ConfigDataWormholeStarGroupInfo wormholeConfigInfo, bool useDefaultBgTask,
                                                                          Action<bool> onEnd, IUIBackgroundManager backgroundManager = null) {
            // The wormhole star group's ShipTypeLimit is the ship filter.
            var allowInShipTypes = wormholeConfigInfo.ShipTypeLimit;
            ChooseShipForStrike(preIntent, allowInShipTypes, useDefaultBgTask,
                                (shipInstanceId, onSendMsgEnd) => {
                                    LeaveStationForWormholeGateInOtherSolarSystem(shipInstanceId, solarSystemId,
                                                                                  wormholeConfigInfo, result => {
                                                                                      onSendMsgEnd(result);
                                                                                      if (result && onEnd != null) {
                                                                                          onEnd(true);
                                                                                      }
                                                                                  }
                                                                                 );
                                }
                ,backgroundManager:backgroundManager
                );
        }

        protected static void LeaveStationForWormholeGateInOtherSolarSystem(ulong shipInstanceId, int solarSystemId,
                                                                      ConfigDataWormholeStarGroupInfo wormholeConfigInfo, Action<bool> onEnd) {
            // Same departure path as celestial targets, with WormholeGate type and zero ids apart
            // from the system.
            LeaveStationForCelestial(shipInstanceId, NavigationNodeType.WormholeGate, 0, solarSystemId, 0, 0, onEnd);
        }
        #endregion

        #region GuildAction
        static void StartShipNavigationInSpaceForGuildAction(int destSolarSystemId, ulong guildActionInstanceId, Action<bool> onEnd) {
            if (IsableToNavigationInSpace() == false) {
                onEnd(false);
                return;
            }

            // GuildActionScene type with the caller's destination system and the action instance
            // as targetInstanceId.
            SendShipNavigationCmdReq(NavigationNodeType.GuildActionScene
                                     , destSolarSystemId, 0, guildActionInstanceId
                                     , 0, 0, null, null, onEnd);
        }

        static void ChooseShipStrikeForGuildAction(UIIntent preIntent, ulong guildActionInstanceId, bool useDefaultBgTask,
                                                                            Action<bool> onEnd, IUIBackgroundManager backgroundManager = null) {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient lbGuild = pc.GetLBGuild();
            // The action is looked up again, and its config's ShipTypeLimit filters ships. The
            // departure below uses the action's own m_solarSystemId.
            GuildActionInfo actionInfo = lbGuild.GetAcionInfoByInstanceId(guildActionInstanceId);
            ConfigDataGuildActionInfo configData =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(actionInfo.m_configId);
            var allowInShipTypes = configData.ShipTypeLimit;
            ChooseShipForStrike(preIntent, allowInShipTypes, useDefaultBgTask,
                                (shipInstanceId, onSendMsgEnd) => {
                                    LeaveStationForGuildAction(shipInstanceId, actionInfo.m_solarSystemId
                                                               , guildActionInstanceId, result => {
                                                                   onSendMsgEnd(result);
                                                                   if (result && onEnd != null) {
                                                                       onEnd(true);
                                                                   }
                                                               }
                                                             );
                                }
                ,backgroundManager:backgroundManager
                );
        }

        static void LeaveStationForGuildAction(ulong shipInstanceId, int desSolarSystemId, ulong guildActionInstanceId, Action<bool> onEnd) {
            // GuildActionScene with dest id 0 and the action instance as targetInstanceId. The
            // inner callback passes a successful result on to onEnd.
            LeaveStationForCelestial(shipInstanceId, NavigationNodeType.GuildActionScene, 0
                                     , desSolarSystemId, 0, guildActionInstanceId, result => {
                                                                if (result && onEnd != null) {
                                                                    onEnd(true);
                                                                }
                                                            });
        }
        #endregion

        #region GuildSentrySignal
        static void StartShipNavigationInSpaceForGuildSentrySingal(GuildSentryInterestScene scene, Action<bool> onEnd) {
            if (IsableToNavigationInSpace() == false) {
                onEnd(false);
                return;
            }

            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The current solar system is the destination, and the sentry scene's instance id is
            // the target.
            SendShipNavigationCmdReq(NavigationNodeType.GuildSentrySignal
                                     , pc.CurrSolarSystemId, 0, scene.instanceId
                                     , 0, 0, null, null, onEnd);
        }

        static void ChooseShipStrikeForGuildSentrySignal(UIIntent preIntent, GuildSentryInterestScene scene, bool useDefaultBgTask,
                                                                            Action<bool> onEnd, IUIBackgroundManager backgroundManager = null) {
            // The same GuildUIHelper list is used by IsCurrentShipSuitableForGuildSentrySingal, so
            // the UI filter and the in-space check agree.
            var allowInShipTypes = GuildUIHelper.GetGuildSentryShipLimitTypes(scene);
            ChooseShipForStrike(preIntent, allowInShipTypes, useDefaultBgTask,
                                (shipInstanceId, onSendMsgEnd) => {
                                    LeaveStationForGuildSentrySignal(shipInstanceId, scene
                                                               , result => {
                                                                   onSendMsgEnd(result);
                                                                   if (result && onEnd != null) {
                                                                       onEnd(true);
                                                                   }
                                                               }
                                                             );
                                }
                ,backgroundManager:backgroundManager
                );
        }

        static void LeaveStationForGuildSentrySignal(ulong shipInstanceId, GuildSentryInterestScene scene , Action<bool> onEnd) {
            // Only the ship and the scene instance id are sent. A non-zero result is logged and
            // shown as a tip before failure.
            var task = new SpaceStationLeaveForGuildSentrySingalNetTask(shipInstanceId, scene.instanceId);
            task.EventOnStop += task1 => {
                var returnTask = task1 as SpaceStationLeaveForGuildSentrySingalNetTask;
                if (returnTask.IsNetworkError) {
                    return;
                }

                if (returnTask.m_result != 0) {
                    Debug.LogError("HangarShipStrikeForQuestNetTask error:  returnTask.m_ackResult != 0");
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.m_result, true);
                    onEnd(false);
                }
                else {
                    onEnd(true);
                    OnLeaveStationComplete();
                }
            };

            task.Start();
        }

        #endregion

        #region SpaceSignal
        static void StartShipNavigationInSpaceForSpaceSignal(SignalInfo spaceSignal, Action<bool> onEnd) {
            if (IsableToNavigationInSpace() == false) {
                onEnd(false);
                return;
            }

            // SpaceSignal type with the signal's system and instance id.
            SendShipNavigationCmdReq(NavigationNodeType.SpaceSignal
                                     , spaceSignal.m_solarSystemId, 0, spaceSignal.m_instanceId
                                     , 0, 0, null, null, onEnd);
        }

        static void ChooseShipStrikeForSpaceSignalSignal(UIIntent preIntent, SignalInfo
                                                         spaceSignal, bool useDefaultBgTask
                                                         , Action<bool> onEnd, IUIBackgroundManager backgroundManager = null) {
            // A null type filter is passed, so every ship is offered. Only successful departures
            // reach onEnd.
            ChooseShipForStrike(preIntent, null, useDefaultBgTask,
                                (shipInstanceId, onSendMsgEnd) => {
                                    LeaveStationForSpaceSignal(shipInstanceId, spaceSignal
                                                               , result => {
                                                                   onSendMsgEnd(result);
                                                                   if (result && onEnd != null) {
                                                                       onEnd(true);
                                                                   }
                                                               }
                                                             );
                                }
                ,backgroundManager:backgroundManager
                );
        }

        static void LeaveStationForSpaceSignal(ulong shipInstanceId, SignalInfo spaceSignal, Action<bool> onEnd) {
            // Sends the signal's system and instance id.
            var task = new SpaceStationLeaveForSpaceSignalNetTask(shipInstanceId, spaceSignal.m_solarSystemId,
                                                                  spaceSignal.m_instanceId);
            task.EventOnStop += task1 => {
                var returnTask = task1 as SpaceStationLeaveForSpaceSignalNetTask;
                // The as-cast result is null-checked together with the network error flag before
                // any field is read.
                if (returnTask == null || returnTask.IsNetworkError) {
                    return;
                }

                if (returnTask.m_strikeForSpaceSignalAckResult != 0) {
                    Debug.LogError("SpaceStationLeaveForSpaceSignalNetTask error:  returnTask.m_ackResult != 0");
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.m_strikeForSpaceSignalAckResult, true);
                    if (onEnd != null) {
                        onEnd(false);
                    }
                }
                else {
                    if (onEnd != null) {
                        onEnd(true);
                    }

                    OnLeaveStationComplete();
                }
            };

            task.Start();
        }

        #endregion

        #region Common
        protected static ulong GetCurrShipInstanceId() {
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Reads the character's current hangar ship id, which the Leave* paths send for
            // departures without the ship UI.
            ulong currShipInstanceId =
                pc.GetLBCharacter().GetCurrShipInstanceId();
            return currShipInstanceId;
        }

        /// <summary>
        /// A negative shipHangarIndex opens the full ship strike UI with the type, grand faction
        /// and hired-captain filters. Otherwise the repeatable UI opens for that hangar slot, and
        /// only the intent, callback, background flag, slot and background manager are passed. A
        /// null type list or null faction list is handed through unchanged.
        /// </summary>
        protected static void ChooseShipForStrike(UIIntent preIntent, List<ShipType> allowInShipTypes, bool useDefaultBgTask,
                                                  Action<ulong, Action<bool>> onSelectShip4Strike, 
                                                  List<GrandFaction> validGrandFaction = null, 
                                                  bool allowHireCaptian = true,
                                                  int shipHangarIndex = -1, 
                                                  IUIBackgroundManager backgroundManager = null) {
            if (shipHangarIndex < 0) {
                ShipStrikeUITask.StartShipStrikeUITask(preIntent, allowInShipTypes, onSelectShip4Strike, validGrandFaction,
                                                       useDefaultBgTask,allowHireCaptian,backgroundManager);
            }
            else {
                ShipStrikeUITask.StartShipStrikeRepeatableUITask(preIntent, onSelectShip4Strike, useDefaultBgTask,
                                                                 shipHangarIndex, backgroundManager);
            }
        }

        protected static void OnLeaveStationComplete() {
            // The screen fades out first. Only in the fade's completion callback are the UI
            // cleared and the solar system task started, entering from a station.
            ScreenFadeInOutUITask.StartFadeOut(false, () => {
                Clear4EnterSpace();
                SolarSystemTask.StartSolarSystemTask(EnterSolarSystemType.FromStation, false, null, null);
            }, true, true);
        }

        /// <summary>
        /// Clears the running UI action and stops two UI task groups given by number, plus the fade
        /// task itself, so the solar system task starts without leftover station UI.
        /// </summary>
        protected static void Clear4EnterSpace() {
            UIManager.Instance.ClearCurrRunningUIAction();
            UIManager.Instance.StopUITaskByGroup(5);
            UIManager.Instance.StopUITaskByGroup(6);
            UIManager.Instance.StopUITask("ScreenFadeInOutUITask");
        }

        static void OnHideSolarySystem() {
            // Only shows the unreachable-galaxy string table tip.
            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                                                 StringTableId.StringTableId_TargetGalaxiesCannotBeReached));
        }

        /// <summary>
        /// Wormhole gate info takes priority over the scene config. Null is returned when no global
        /// scene matches or the scene config is missing, and the caller then passes null as the
        /// ship type filter.
        /// </summary>
        protected static List<ShipType> GetAllowInShipTypesForCelestial(uint destSceneInstanceId) {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The lookup returns a nullable struct, so Value is read only after the null test.
            GlobalSceneInfo? destSceneInfo =
                pc.GetLBSolarSystemInfo().GetGlobalSceneByInstanceId(destSceneInstanceId);
            if (destSceneInfo != null) {
                GlobalSceneInfo globalSceneInfo = destSceneInfo.Value;
                if (globalSceneInfo.m_wormholeGateInfo != null) {
                    ConfigDataWormholeStarGroupInfo wormholeGroupInfo =
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataWormholeStarGroupInfo(globalSceneInfo.m_wormholeGateInfo
                                                                                .Value.m_wormholeStarGroupId);
                    return wormholeGroupInfo.ShipTypeLimit;
                }

                ConfigDataSceneInfo sceneInfo =
                    ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(globalSceneInfo.m_sceneId);
                if (sceneInfo != null) {
                    return sceneInfo.ShipTypeLimit;
                }
            }

            return null;
        }

        /// <summary>
        /// Missing context or self ship returns false without a tip. Otherwise the checks run in a
        /// fixed order, and the first failing one shows its own error-code tip: jumping, preparing
        /// a jump, hold-move state, the move-disable buff flag, and the jump-disable buff flag.
        /// Only when all pass can navigation be sent.
        /// </summary>
        protected static bool IsableToNavigationInSpace() {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc == null || pc.SelfShip == null) {
                return false;
            }

            if (pc.SelfShip.IsInJumping()) {
                TipWindowUITask.ShowTipWindowWithErrorCode(-714, true);
                return false;
            }

            if (pc.SelfShip.GetLBSpaceObject().IsInJumpPrepare()) {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1362, true);
                return false;
            }

            if (pc.SelfShip.IsHoldMoveState()) {
                TipWindowUITask.ShowTipWindowWithErrorCode(-735, true);
                return false;
            }

            if (pc.SelfShip.GetLBBufContainer().TestGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_ShipMoveDisable)) {
                TipWindowUITask
                    .ShowTipWindowWithErrorCode(-736, true);
                return false;
            }

            if (pc.SelfShip.GetLBBufContainer()
                    .TestGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_ShipJumpDisable)) {
                TipWindowUITask
                    .ShowTipWindowWithErrorCode(-737, true);
                return false;
            }

            return true;
        }

        protected static bool IsCharacterInSpace() {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // True when the character is in space; docked states use the station checks.
            return pc.GetLBCharacter().IsInSpace();
        }

        static bool IsPlayerInHideSolarySystem() {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // IsHide on the current system's info blocks every strike from there.
            return pc.CurrSolarSystemInfo.IsHide;
        }

        protected static bool IsCharacterStayWithMotherShip() {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Being with the mother ship means the ship-choice UI is used instead of the current
            // ship.
            return pc.GetLBCharacter().IsStayWithMotherShip();
        }

        /// <summary>
        /// Differs from IsNeedToLeaveCurrentStation in the system it compares: this one compares
        /// the current system with the quest scene's system, the other with the completion NPC's
        /// system.
        /// </summary>
        protected static bool IsNeedToLeaveCurrentStationForQuest(LBProcessingQuestBase selQuest) {
            if (IsQuestInSpaceScene(selQuest)) {
                return true;
            }

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            if (pc.CurrSolarSystemId != selQuest.GetSceneSolarSystemId()) {
                return true;
            }

            NpcDNId selNpcDNId = selQuest.GetCompleteCondNpcDNId();
            if (selNpcDNId == null) {
                // 不需要离开
                return false;
            }

            // The station id comes from the client space station context, not from the character's
            // space station id that IsInTheSameStation reads.
            if (pc.CurrClentSpaceStationContext.SpaceStationID !=
                selNpcDNId.SpaceStationId) {
                // 不同的空间站
                return true;
            }

            return false;
        }

        protected static bool IsQuestInSpaceScene(LBProcessingQuestBase selQuest) {
            // A quest counts as a space-scene quest when its config names a non-zero QuestSceneId.
            return ((selQuest.GetConfInfo().QuestSceneId) != 0);
        }

        /// <summary>
        /// A null quest gives false. The ship type is read from the in-space SelfShip config, or
        /// from the docked current ship's config. Matching uses the player-ship rule of
        /// CommonLogicUtil.
        /// </summary>
        protected static bool IsCurrentShipTypeSuitableForQuest(LBProcessingQuestBase selQuest) {
            if (selQuest == null) {
                return false;
            }

            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ShipType currShipType = pc.GetLBCharacter().IsInSpace() ? pc.SelfShip.ConfInfo.Type : pc.GetLBCharacter().GetCurrShip().GetShipConfInfo().Type;

            if (CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(selQuest.GetValidShipTypeList(), currShipType)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same source choice as the type check, comparing the ship's grand faction with the
        /// quest's valid grand faction list. A null quest gives false.
        /// </summary>
        protected static bool IsCurrentShipGrandFactionSuitableForQuest(LBProcessingQuestBase selQuest) {
            if (selQuest == null) {
                return false;
            }

            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            GrandFaction currShipGrandFaction = pc.GetLBCharacter().IsInSpace() ? pc.SelfShip.ConfInfo.GrandFaction : pc.GetLBCharacter().GetCurrShip().GetShipConfInfo().GrandFaction;
            if (CommonLogicUtil.IsMatchShipGrandFactionLimitForPlayerShip(selQuest.GetValidShipGrandFactionList()
                                                                                , currShipGrandFaction)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Used by GetStrikeResultForQuest. Examples: a quest scene id that is non-zero gives true.
        /// Scene id 0 with the completion NPC in another system gives true; in the current system
        /// but another station gives true; in this station gives false. No completion NPC gives
        /// false.
        /// </summary>
        protected static bool IsNeedToLeaveCurrentStation(LBProcessingQuestBase selQuest) {
            if (IsQuestInSpaceScene(selQuest)) {
                return true;
            }

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            NpcDNId selNpcDNId = selQuest.GetCompleteCondNpcDNId();
            if (selNpcDNId == null) {
                // 不需要离开
                return false;
            }

            if (pc.CurrSolarSystemId != selNpcDNId.SolarSystemId) {
                // 不同的太阳系
                return true;
            }

            if (pc.CurrClentSpaceStationContext.SpaceStationID !=
                selNpcDNId.SpaceStationId) {
                // 不同的空间站
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null signal gives false. The current ship type is compared with the signal's valid
        /// type list.
        /// </summary>
        protected static bool IsCurrentShipSuitableForSignal(LBPVPSignal signal) {
            if (signal == null) {
                return false;
            }

            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ShipType currShipType = pc.GetLBCharacter().IsInSpace() ? pc.SelfShip.ConfInfo.Type : pc.GetLBCharacter().GetCurrShip().GetShipConfInfo().Type;

            if (CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(signal.GetValidShipTypeList(), currShipType)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null rescue gives false. The current ship type is compared with the rescue's valid
        /// type list.
        /// </summary>
        protected static bool IsCurrentShipSuitableForRescue(LBPVPInvadeRescue rescueInfo) {
            if (rescueInfo == null) {
                return false;
            }

            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ShipType currShipType = pc.GetLBCharacter().IsInSpace() ? pc.SelfShip.ConfInfo.Type : pc.GetLBCharacter().GetCurrShip().GetShipConfInfo().Type;
            if (CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(rescueInfo.GetValidShipTypeList(), currShipType)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null action gives false. An empty ShipTypeLimit in the action's config accepts any
        /// ship before matching is tried.
        /// </summary>
        protected static bool IsCurrentShipSuitableForGuildAction(GuildActionInfo guildAction) {
            if (guildAction == null) {
                return false;
            }

            ConfigDataGuildActionInfo dataConfigInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(guildAction.m_configId);
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ShipType currShipType = pc.GetLBCharacter().IsInSpace() ? pc.SelfShip.ConfInfo.Type : pc.GetLBCharacter().GetCurrShip().GetShipConfInfo().Type;
            if (dataConfigInfo.ShipTypeLimit.Count == 0){
                return true;
            }

            if (CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(dataConfigInfo.ShipTypeLimit, currShipType)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The ship limit list from GuildUIHelper is compared with the current ship type, taken
        /// from SelfShip in space or from the docked current ship.
        /// </summary>
        protected static bool IsCurrentShipSuitableForGuildSentrySingal(GuildSentryInterestScene scene) {
            var shipLimitTypes = GuildUIHelper.GetGuildSentryShipLimitTypes(scene);
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ShipType currShipType = pc.GetLBCharacter().IsInSpace()
                ? pc.SelfShip.ConfInfo.Type
                : pc.GetLBCharacter().GetCurrShip().GetShipConfInfo().Type;
            if (CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(shipLimitTypes, currShipType)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Both the current solar system and the character's space station id must equal the given
        /// ids.
        /// </summary>
        protected static bool IsInTheSameStation(int solarSystemId, int stationId) {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc.CurrSolarSystemId == solarSystemId &&
                pc.GetLBCharacter().GetSpaceStationId() == stationId) {
                return true;
            }

            return false;
        }

        protected static bool IsInTheSameSolarSystem(int solarSystemId) {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return pc.CurrSolarSystemId == solarSystemId;
        }

        /// <summary>
        /// Distance is measured from SelfShip's location to targetLocation, so this needs a self
        /// ship and is only called from in-space branches. obj is passed along with the distance to
        /// CommonLogicUtil.IsJumpValidForDistance.
        /// </summary>
        protected static bool IsFarEnoughForJump(object obj, Vector3D targetLocation) {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            double distanceForJump = Vector3D.DistanceEx(targetLocation, pc.SelfShip.GetLocation());
            return CommonLogicUtil.IsJumpValidForDistance(obj, distanceForJump);
        }

        /// <summary>
        /// When the id is the system's star, the star's position is taken as Vector3D.zero. Any
        /// other id is looked up among the system's planets by id.
        /// </summary>
        protected static bool IsFarEnoughForJumpToCelestial(int solarSystemId, int gdbCelestialId) {
            GDBSolarSystemInfo destGDBSolarInfo =
                ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(solarSystemId);
            if (gdbCelestialId == destGDBSolarInfo.Star.Id) {
                return IsFarEnoughForJump(destGDBSolarInfo.Star, Vector3D.zero);
            }

            // planet
            GDBPlanetInfo planetInfo =
                destGDBSolarInfo.Planets.Find(p => p.Id == gdbCelestialId);
            // The planet position comes from its GDB LocationX, LocationY and LocationZ values.
            return IsFarEnoughForJump(planetInfo, new Vector3D(planetInfo.LocationX, planetInfo.LocationY, planetInfo.LocationZ));
        }

        /// <summary>
        /// The station is found by id in the GDB data of the given solar system, and its stored
        /// coordinates are measured against the ship.
        /// </summary>
        protected static bool IsFarEnoughForJumpToStation(int solarSystemId, int gdbStationId) {
            // station
            GDBSolarSystemInfo destGDBSolarInfo =
                ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(solarSystemId);
            GDBSpaceStationInfo stationInfo =
                destGDBSolarInfo.SpaceStations.Find(station => station.Id == gdbStationId);
            return IsFarEnoughForJump(stationInfo, new Vector3D(stationInfo.LocationX, stationInfo.LocationY, stationInfo.LocationZ));
        }

        /// <summary>
        /// The stargate is found by id in that system's GDB data, and its stored coordinates are
        /// measured against the ship.
        /// </summary>
        protected static bool IsFarEnoughForJumpToStargate(int solarSystemId, int gdbStargateId) {
            GDBSolarSystemInfo destGDBSolarInfo =
                ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(solarSystemId);
            // star gate
            GDBStargateInfo stargateInfo =
                destGDBSolarInfo.StarGates.Find(stargate => stargate.Id == gdbStargateId);
            return IsFarEnoughForJump(stargateInfo, new Vector3D(stargateInfo.LocationX, stargateInfo.LocationY, stargateInfo.LocationZ));
        }

        /// <summary>
        /// True only when the solar system and the space scene instance id both match and the
        /// instance id is non-zero. Example: instance 0 gives false even if the current scene's id
        /// is also 0.
        /// </summary>
        protected static bool IsInTheSameScene(int solarSystemId, uint sceneInstanceId) {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc.CurrSolarSystemId == solarSystemId &&
                pc.GetLBSpaceScene().GetSpaceSceneInstanceId() == sceneInstanceId && sceneInstanceId != 0) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A missing scene config allows hiring. Otherwise only the AlwaysDisable wing ship setting
        /// forbids it.
        /// </summary>
        protected static bool IsSceneAllowHireCaptain(int sceneId) {
            var sceneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(sceneId);
            if (sceneInfo == null) {
                return true;
            }

            return sceneInfo.WingShipSetting != SceneWingShipSetting.SceneWingShipSetting_AlwaysDisable;
        }

        protected static bool IsCharacterDriveFlagShip() {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // In-space test first, so SelfShip is only read when the character is in space.
            return pc.GetLBCharacter().IsInSpace() && pc.SelfShip.IsGuildFlagShip();
        }

        /// <summary>
        /// A null context gives false. Solar system 0 or the current system counts as reachable
        /// without a lookup. Otherwise the cached jump distance must be zero or more; a negative
        /// distance makes the system unreachable.
        /// </summary>
        protected static bool CanSolarSystemArrived(int solarSystemId) {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null) {
                if (solarSystemId == 0 || solarSystemId == pc.CurrSolarSystemId) {
                    return true;
                }

                return pc.GDBHelper.CalcSolarSystemJumpDistanceWithCache(solarSystemId, pc.CurrSolarSystemId) >= 0;
            }

            return false;
        }

        /// <summary>
        /// A null context reports false through onEnd when one is given. The command is only sent
        /// while the character is in space; when docked, an error is logged instead.
        /// </summary>
        protected static void SendShipNavigationCmdReq(NavigationNodeType destType, int destSolarSystemId, int destId, ulong targetInstanceId
                                         , int questInstanceId, uint globalSceneInstanceid, string teamMemberGameUserId = null
                                         , string guildMemberGameUserId = null, Action<bool> onEnd = null) {
            ProjectXPlayerContext pc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc == null) {
                if (onEnd != null) {
                    onEnd(false);
                }

                return;
            }
             
            if (pc.GetLBCharacter().IsInSpace()) {
                // The player context sends the request, and its boolean return value is what onEnd
                // receives.
                var result = pc.SendShipNavigationCmdReq(destType, destSolarSystemId, destId, targetInstanceId, questInstanceId,
                                                globalSceneInstanceid, teamMemberGameUserId, guildMemberGameUserId);
                if (onEnd != null) {
                    onEnd(result);
                }
            }
            else {
                Debug.LogError("Use ShipNavigationCmd in Station");
            }
        }
        #endregion
    }
}

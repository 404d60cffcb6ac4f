/*
 * Handles the client side of in-space server messages and builds the local solar system and the
 * objects in it. Several notification and ack handlers copy their payload into a logic block
 * (wormhole, infect, pool counts, guild, star-map occupy, character currency) and only then raise
 * their event, so subscribers read state that is already updated. The Get…AndTryReflesh… queries
 * issue a star-map occupy request and answer from whatever the occupy block holds at that moment,
 * while OnStarMapGuildOccupyInfoAck is the path that writes new occupy data into that block.
 * CreateSolarSystem produces a ClientSolarSystem, and the moon, star gate, station and player-ship
 * creators here all call into m_clientSolarSystem, which ClearSolarSystemContext drops together
 * with the self ship and the scene info. Every method first checks its static delegate bridge and,
 * if one is set, forwards to it and skips its own body.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.Utils;
using Dest.Math;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.SimSolarSystemNs;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient,
        IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider,
        ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        /// <summary>
        /// Static delegate bridges, one per method below; when a bridge is non-null, its method
        /// passes its arguments to it and returns at once, or returns the bridge's result, so none
        /// of the method's own body runs.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_ClearSolarSystemContext;
        private static IL.DelegateBridge __Hotfix_CreateMoon;
        private static IL.DelegateBridge __Hotfix_CreateOtherPlayerSpaceShip;
        private static IL.DelegateBridge __Hotfix_CreateSelfSpaceFlagShip;
        private static IL.DelegateBridge __Hotfix_CreateSelfSpaceShip;
        private static IL.DelegateBridge __Hotfix_CreateSolarSystem;
        private static IL.DelegateBridge __Hotfix_CreateSpaceObject;
        private static IL.DelegateBridge __Hotfix_CreateSpaceStation;
        private static IL.DelegateBridge __Hotfix_CreateStarGate;
        private static IL.DelegateBridge __Hotfix_GetSolarSystemBattleStateAndTryRefleshStarMapOccupyInfo;
        private static IL.DelegateBridge __Hotfix_GetSolarSystemOccpuyGuildAndTryRefleshStarMapOccupyInfo;
        private static IL.DelegateBridge __Hotfix_GetTryRefleshStarFieldOccpuyInfo;
        private static IL.DelegateBridge __Hotfix_OnGuildCurrStarfieldGuildBattleInfoAck;
        private static IL.DelegateBridge __Hotfix_OnInSpaceBackgroundRoomCloseNtf;
        private static IL.DelegateBridge __Hotfix_OnInSpaceBackgroundRoomOpenNtf;
        private static IL.DelegateBridge __Hotfix_OnInSpaceErrorCodeNtf;
        private static IL.DelegateBridge __Hotfix_OnInteractionTeleportConfirmInfoNtf;
        private static IL.DelegateBridge __Hotfix_OnPlayerCurrencyInfoNtf;
        private static IL.DelegateBridge __Hotfix_OnShipNavigationCmdAck;
        private static IL.DelegateBridge __Hotfix_OnSolarSystemInfectNtf;
        private static IL.DelegateBridge __Hotfix_OnSolarSystemPlayerCountAck;
        private static IL.DelegateBridge __Hotfix_OnStarFieldPoolCountInfoAck;
        private static IL.DelegateBridge __Hotfix_OnStarFieldSolarSystemPoolCountInfoAck;
        private static IL.DelegateBridge __Hotfix_OnStarMapGuildOccupyInfoAck;
        private static IL.DelegateBridge __Hotfix_OnStarfieldInfectInfoAck;
        private static IL.DelegateBridge __Hotfix_OnStarfieldSolarSystemInfectInfoAck;
        private static IL.DelegateBridge __Hotfix_OnStarfieldWormholeGateInfoAck;
        #region Notification

        private void OnInSpaceErrorCodeNtf(InSpaceErrorCodeNtf ntf)
        {
            {
                // The static field is copied into a local before the test, so the null check and
                // the call use the same delegate even if the field changes in between.
                var hotfix = __Hotfix_OnInSpaceErrorCodeNtf;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ntf);
                    return;
                }
            }

            // Only the error code, not the whole notification, reaches subscribers; with no
            // subscribers the code is simply dropped.
            if (EventOnInSpaceErrorCodeNtf != null)
            {
                EventOnInSpaceErrorCodeNtf(ntf.ErrorCode);
            }
        }

        private void OnInSpaceBackgroundRoomOpenNtf(InSpaceBackgroundRoomOpenNtf ntf)
        {
            {
                var hotfix = __Hotfix_OnInSpaceBackgroundRoomOpenNtf;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ntf);
                    return;
                }
            }
            // No state is stored here; subscribers receive only the room id.
            Debug.Log($"OnInSpaceBackgroundRoomOpenNtf RoomId:{ntf.RoomId}");
            if (EventOnInSpaceBackgroundRoomOpenNtf != null)
            {
                EventOnInSpaceBackgroundRoomOpenNtf(ntf.RoomId);
            }
        }

        private void OnInSpaceBackgroundRoomCloseNtf(InSpaceBackgroundRoomCloseNtf ntf)
        {
            {
                var hotfix = __Hotfix_OnInSpaceBackgroundRoomCloseNtf;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ntf);
                    return;
                }
            }
            // Counterpart of the open notification; it carries no payload, so subscribers get a
            // parameterless call.
            Debug.Log("OnInSpaceBackgroundRoomCloseNtf");
            if (EventOnInSpaceBackgroundRoomCloseNtf != null)
            {
                EventOnInSpaceBackgroundRoomCloseNtf();
            }
        }

        private void OnStarfieldWormholeGateInfoAck(StarFieldWormholeGateInfoAck ack)
        {
            {
                var hotfix = __Hotfix_OnStarfieldWormholeGateInfoAck;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ack);
                    return;
                }
            }

            Debug.Log($"OnStarfieldWormholeGateInfoAck StarFieldId:{ack.StarFieldId} DataVersion:{ack.DataVersion}");

            // Normal and rare gates are converted into separate lists that are handed to the
            // wormhole block side by side; each protocol entry becomes one IdLevelInfo, so an
            // empty protocol list yields an empty list, not null.
            List<IdLevelInfo> wormholeInfoList = new List<IdLevelInfo>();
            List<IdLevelInfo> rareWormholeInfoList = new List<IdLevelInfo>();
            foreach (var proWormholeInfo in ack.WormholeGateInfo)
            {
                wormholeInfoList.Add(CommonLogicUtil.Convert2IdLevelInfo(proWormholeInfo));
            }
            
            foreach (var proWormholeInfo in ack.RareWormholeGateInfo)
            {
                rareWormholeInfoList.Add(CommonLogicUtil.Convert2IdLevelInfo(proWormholeInfo));
            }
            
            // The block is updated before the event fires, so handlers that read the wormhole
            // block already see this ack's DataVersion data.
            m_lbWormhole.UpdateStarfieldWormholeGateInfo(ack.DataVersion, ack.StarFieldId, wormholeInfoList,rareWormholeInfoList);
            if (EventOnStarfieldWormholeGateInfoAck != null)
            {
                EventOnStarfieldWormholeGateInfoAck(ack);
            }
        }

        private void OnStarfieldInfectInfoAck(StarFieldInfectInfoAck ack)
        {
            {
                var hotfix = __Hotfix_OnStarfieldInfectInfoAck;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ack);
                    return;
                }
            }
            Debug.Log($"OnStarfieldInfectInfoAck StarFieldId:{ack.StarFieldId} DataVersion:{ack.DataVersion}");
            // Refresh and self-healing times are passed through alongside the raw InfectInfoList;
            // unlike the wormhole ack, no per-entry conversion happens here.
            m_lbInfect.UpdateStarfieldInfectInfo(ack.DataVersion, ack.StarFieldId, ack.NextRefreshTime, ack.SelfHealingTime, ack.InfectInfoList);
            if (EventOnStarfieldInfectInfoAck != null)
            {
                EventOnStarfieldInfectInfoAck(ack);
            }
        }

        private void OnStarfieldSolarSystemInfectInfoAck(StarFieldSolarSystemInfectInfoAck ack)
        {
            {
                var hotfix = __Hotfix_OnStarfieldSolarSystemInfectInfoAck;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ack);
                    return;
                }
            }
            Debug.Log($"OnStarfieldSolarSystemInfectInfoAck SolarSystemId:{ack.SolarSystemId} Progress:{ack.Progress} FinalBattleOpen:{ack.FinalBattleOpen}");
            // Updates the entry of a single solar system (progress, final-battle flag,
            // self-healing time) rather than a whole starfield, and carries no DataVersion.
            m_lbInfect.UpdateSolarSystemInfectInfo(ack.SolarSystemId, ack.Progress, ack.FinalBattleOpen, ack.SelfHealingTime);
            if (EventOnStarfieldSolarSystemInfectInfoAck != null)
            {
                EventOnStarfieldSolarSystemInfectInfoAck(ack);
            }
        }

        private void OnInteractionTeleportConfirmInfoNtf(NpcInteractionTeleportConfirmInfoNtf ntf)
        {
            {
                var hotfix = __Hotfix_OnInteractionTeleportConfirmInfoNtf;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ntf);
                    return;
                }
            }
            // The wire field is an integer; the cast to TeleportConfirmInfoType only shapes the
            // log text, and subscribers get the raw notification.
            Debug.Log($"OnInteractionTeleportConfirmInfoNtf Type:{(TeleportConfirmInfoType)ntf.TeleportConfirmInfoType} NpcObjId:{ntf.NpcObjId}");
            if (EventOnInteractionTeleportConfirmInfoNtf != null)
            {
                EventOnInteractionTeleportConfirmInfoNtf(ntf);
            }
        }

        private void OnSolarSystemInfectNtf(SolarSystemInfectNtf ntf)
        {
            {
                var hotfix = __Hotfix_OnSolarSystemInfectNtf;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ntf);
                    return;
                }
            }
            Debug.Log($"OnSolarSystemInfectNtf IsInfect:{ntf.IsInfect}");
            // The flag is written through GetLBInfect() and describes the solar system the player
            // is currently in, separate from the per-starfield infect data set by the acks above.
            GetLBInfect().IsCurrSolarSystemInfected = ntf.IsInfect;
            if (EventOnSolarSystemInfectNtf != null)
            {
                EventOnSolarSystemInfectNtf(ntf.IsInfect);
            }
        }

        private void OnStarFieldSolarSystemPoolCountInfoAck(StarFieldSolarSystemPoolCountInfoAck ack)
        {
            {
                var hotfix = __Hotfix_OnStarFieldSolarSystemPoolCountInfoAck;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ack);
                    return;
                }
            }
            Debug.Log(new object[]{"OnStarFieldSolarSystemPoolCountInfoAck solarSystemId = ", ack.SolarSystemId});
            // Per-solar-system counterpart of OnStarFieldPoolCountInfoAck: quest and
            // delegate-mission pool counts are updated for one system, without a DataVersion.
            m_lbPoolInfo.UpdateSingleSolarSystemPoolInfo(ack.SolarSystemId, ack.QuestPoolCount, ack.DelegateMissionPoolCount);
            if (EventOnStarFieldSolarSystemPoolCountInfoAck != null)
            {
                EventOnStarFieldSolarSystemPoolCountInfoAck(ack);
            }
        }

        private void OnStarFieldPoolCountInfoAck(StarFieldPoolCountInfoAck ack)
        {
            {
                var hotfix = __Hotfix_OnStarFieldPoolCountInfoAck;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ack);
                    return;
                }
            }
            Debug.Log(new object[]{"OnStarFieldPoolCountInfoAck starfieldId = ", ack.StarFieldId});
            // Starfield-wide update that passes DataVersion with the whole PoolCountInfoList.
            m_lbPoolInfo.UpdateStarfieldPoolInfo(ack.DataVersion, ack.StarFieldId, ack.PoolCountInfoList);
            if (EventOnStarFieldPoolCountInfoAck != null)
            {
                EventOnStarFieldPoolCountInfoAck(ack);
            }
        }

        private void OnPlayerCurrencyInfoNtf(PlayerCurrencyInfoNtf ntf)
        {
            {
                var hotfix = __Hotfix_OnPlayerCurrencyInfoNtf;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ntf);
                    return;
                }
            }

            Debug.Log("OnPlayerCurrencyInfoNtf");
            // The protocol update info is converted to the common currency type first, so the
            // character block receives the converted value rather than the protocol object.
            m_lbCharacter.OnUpdateCurrencyInfo(
                CommonLogicUtil.Convert2CurrencyUpdateInfo(ntf.UpdateInfo));
            if (EventOnPlayerCurrencyInfoNtf != null)
            {
                EventOnPlayerCurrencyInfoNtf(ntf);
            }
        }

        private void OnGuildCurrStarfieldGuildBattleInfoAck(GuildCurrStarfieldGuildBattleInfoAck ack)
        {
            {
                var hotfix = __Hotfix_OnGuildCurrStarfieldGuildBattleInfoAck;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ack);
                    return;
                }
            }
            Debug.Log(new object[]{"GuildCurrStarfieldGuildBattleInfoAck starfieldId = ", ack.StarFieldId});
            // Result 0 is treated as success; on any other result the guild block is left
            // untouched, but the event below still fires with the result so listeners can react to
            // the failure.
            if (ack.Result == 0)
            {
                m_lbGuild.UpdateGuildCurrStarfieldGuildBattleInfo(ack.StarFieldId, ack.DataVersion, ack.BattleStatusInfoList);
            }
            if (EventOnGuildCurrStarfieldGuildBattleInfoAck != null)
            {
                EventOnGuildCurrStarfieldGuildBattleInfoAck(ack.Result);
            }
        }

        void OnStarMapGuildOccupyInfoAck(StarMapGuildOccupyInfoAck ack)
        {
            {
                var hotfix = __Hotfix_OnStarMapGuildOccupyInfoAck;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ack);
                    return;
                }
            }
            Debug.Log(string.Format("OnStarMapGuildOccupyInfoAck Result={0} StarFieldId={1} StaticVersion={2} DynamciVersion={3}", 
                ack.Result, ack.StarFieldId, ack.CurrStaticVersion, ack.CurrDynamicVersion));
            
            // True only when the ack carried static or dynamic occupy data; a successful ack with
            // both parts null leaves it false. Example: Result 0, StaticInfo set, DynamicInfo null
            // gives true and updates only the static part.
            bool isInfoUpdated = false;
            if (ack.Result == 0)
            {
                if (ack.StaticInfo != null)
                {
                    isInfoUpdated = true;
                    m_lbStarMapGuildOccupy.StarMapGuildOccupyStaticInfoUpdate(
                        CommonLogicUtil.Convert2StarMapGuildOccupyStaticInfo(ack.StaticInfo));
                }

                if (ack.DynamicInfo != null)
                {
                    isInfoUpdated = true;
                    m_lbStarMapGuildOccupy.StarMapGuildOccupyDynamicInfoUpdate(
                        CommonLogicUtil.Convert2StarMapGuildOccupyDynamicInfo(ack.DynamicInfo));
                }

                // Runs on every successful ack, even one with no data, stamping the starfield with
                // the local DateTime.Now; a failed ack does not stamp it.
                m_lbStarMapGuildOccupy.UpdateStarMapGuildOccupyInfo4StarFieldTimeOut(ack.StarFieldId, DateTime.Now);
            }
            
            if (EventOnStarMapGuildOccupyInfoAck != null)
            {
                EventOnStarMapGuildOccupyInfoAck(ack.Result, ack.StarFieldId, isInfoUpdated);
            }
        }

        #endregion

        /// <summary>
        /// Relays only the result code of a navigation command; nothing is stored.
        /// </summary>
        private void OnShipNavigationCmdAck(ShipNavigationCmdAck ack)
        {
            {
                var hotfix = __Hotfix_OnShipNavigationCmdAck;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ack);
                    return;
                }
            }
            Debug.Log(new object[]{"OnShipNavigationCmdAck result = ", ack.Result});
            if (EventOnShipNavigationCmdAck != null)
            {
                EventOnShipNavigationCmdAck(ack.Result);
            }
        }

        /// <summary>
        /// The player count goes straight to subscribers; it is neither logged nor cached here.
        /// </summary>
        private void OnSolarSystemPlayerCountAck(SolarSystemPlayerCountAck ack)
        {
            {
                var hotfix = __Hotfix_OnSolarSystemPlayerCountAck;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, ack);
                    return;
                }
            }
            if (EventOnSolarSystemPlayerCountAck != null)
            {
                EventOnSolarSystemPlayerCountAck(ack.PlayerCount);
            }
        }

        /// <summary>
        /// Issues an occupy request for the starfield that owns solarSystemId, found through its
        /// GDB simple info, then answers from the occupy block's cached dynamic info. The answer
        /// therefore reflects data already cached at call time; new data only arrives when
        /// OnStarMapGuildOccupyInfoAck runs. With no dynamic entry for the system, it reports
        /// false.
        /// </summary>
        public bool GetSolarSystemBattleStateAndTryRefleshStarMapOccupyInfo(int solarSystemId)
        {
            {
                var hotfix = __Hotfix_GetSolarSystemBattleStateAndTryRefleshStarMapOccupyInfo;
                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp158(this, solarSystemId);
                }
            }
            
            GDBSolarSystemSimpleInfo gdbSimpleInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            SendStarMapGuildOccupyInfoReq(gdbSimpleInfo.OwnerStarfieldId);
            var dynamicInfo = GetLBStarMapGuildOccupy().GetSolarSystemDynamicInfo(solarSystemId);
            if (dynamicInfo != null)
            {
                return dynamicInfo.m_isInGuildBattle;
            }
            return false;
        }

        /// <summary>
        /// Same request-then-read order as the battle-state query: the owner starfield is asked for
        /// data, and the guild id and isNpcGuild come from whatever the occupy block already holds.
        /// </summary>
        public uint GetSolarSystemOccpuyGuildAndTryRefleshStarMapOccupyInfo(int solarSystemId, out bool isNpcGuild)
        {
            {
                var hotfix = __Hotfix_GetSolarSystemOccpuyGuildAndTryRefleshStarMapOccupyInfo;
                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp3073(this, solarSystemId, out isNpcGuild);
                }
            }
            GDBSolarSystemSimpleInfo gdbSimpleInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            SendStarMapGuildOccupyInfoReq(gdbSimpleInfo.OwnerStarfieldId);
            return GetLBStarMapGuildOccupy().GetSolarSystemOccpuyGuild(solarSystemId, out isNpcGuild);
        }

        /// <summary>
        /// Takes a starfield id directly, so no GDB lookup is needed; the int id is cast to uint
        /// for the block query.
        /// </summary>
        public StarMapGuildSimpleInfo GetTryRefleshStarFieldOccpuyInfo(int starFieldId)
        {
            {
                var hotfix = __Hotfix_GetTryRefleshStarFieldOccpuyInfo;
                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp3472(this, starFieldId);
                }
            }
            SendStarMapGuildOccupyInfoReq(starFieldId);
            return GetLBStarMapGuildOccupy().GetStarMapGuildSimpleInfo((uint) starFieldId);
        }

        /// <summary>
        /// Tears down per-solar-system state. The diplomacy unregistration must run before
        /// m_selfShip is nulled, because it needs the ship reference; when the diplomacy block is
        /// not the client type the cast yields null and that step is skipped.
        /// </summary>
        private void ClearSolarSystemContext()
        {
            {
                var hotfix = __Hotfix_ClearSolarSystemContext;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp1(this);
                    return;
                }
            }

            var diplomacy = GetLBDiplomacy() as LogicBlockDiplomacyClient;
            if (diplomacy != null && m_selfShip != null)
            {
                diplomacy.UnRegEventOnTargetEnterIFF(m_selfShip);
                diplomacy.UnRegEventOnNeutralTargetChangeToEnemy(m_selfShip);
            }

            if (m_selfShip != null)
            {
                // The ship is removed from space first, then the field is cleared so the next
                // solar system starts without a self ship.
                m_selfShip.RemoveSelfFromSpace();
                m_selfShip = null;
            }

            m_lbSpaceScene.ClearPlayerSceneInfo();

            // After this the creation methods below, which dereference m_clientSolarSystem, rely
            // on a new solar system being set before they are called.
            m_clientSolarSystem = null;
        }

        /// <summary>
        /// Returns an initialised ClientSolarSystem, or null when Initlize reports failure; this
        /// method does not assign m_clientSolarSystem itself.
        /// </summary>
        private ClientSolarSystem CreateSolarSystem(GDBSolarSystemInfo solarSystemInfo, uint currSolarSystemTime)
        {
            {
                var hotfix = __Hotfix_CreateSolarSystem;
                if (hotfix != null)
                {
                    return
                        hotfix.__Gen_Delegate_Imp3473(this, solarSystemInfo, currSolarSystemTime) as
                            ClientSolarSystem;
                }
            }


            ClientSolarSystem clientSolarSystem = new ClientSolarSystem();
            bool bret = clientSolarSystem.Initlize(solarSystemInfo, currSolarSystemTime, ConfigDataLoader, this);
            if (!bret)
            {
                return null;
            }

            return clientSolarSystem;
        }

        /// <summary>
        /// Converts the protocol location and rotation into math-library vectors, wraps them as
        /// position info, and has m_clientSolarSystem build the ship with the config id read from
        /// the data container; guildInfo stays null when the caller passes none.
        /// </summary>
        private ClientSelfPlayerSpaceShip CreateSelfSpaceShip(
            IInSpacePlayerShipDataContainer dc,
            uint objId,
            ProVectorDouble location,
            ProVectorDouble rotation,
            ILBInSpacePlayerShipCaptain captain,
            IPlayerInfoProvider playerInfoProvider,
            ShipGuildInfo guildInfo = null)
        {
            {
                var hotfix = __Hotfix_CreateSelfSpaceShip;
                if (hotfix != null)
                {
                    return
                        hotfix.__Gen_Delegate_Imp3474(this, dc, objId, location, rotation, captain, playerInfoProvider,
                            guildInfo) as ClientSelfPlayerSpaceShip;
                }
            }


            Vector3D vlocation = CommonLogicUtil.Convert2MathLibVector(location);
            Vector3D vrotation = CommonLogicUtil.Convert2MathLibVector(rotation);

            var postionInfo = SpaceShipPositionInfo.Create(vlocation, vrotation);

            return m_clientSolarSystem.CreateSelfPlayerSpaceShip(objId, dc.GetShipConfId(), dc,
                postionInfo, captain, playerInfoProvider, guildInfo);
        }

        /// <summary>
        /// Same steps as CreateSelfSpaceShip, but takes a flagship data container and calls the
        /// flagship factory on the solar system.
        /// </summary>
        private ClientSelfPlayerSpaceShip4FlagShip CreateSelfSpaceFlagShip(
            IInSpaceFlagShipDataContainer dc,
            uint objId,
            ProVectorDouble location,
            ProVectorDouble rotation,
            ILBInSpacePlayerShipCaptain captain,
            IPlayerInfoProvider playerInfoProvider,
            ShipGuildInfo guildInfo = null)
        {
            {
                var hotfix = __Hotfix_CreateSelfSpaceFlagShip;
                if (hotfix != null)
                {
                    return
                        hotfix.__Gen_Delegate_Imp3475(this, dc, objId, location, rotation, captain, playerInfoProvider,
                            guildInfo) as ClientSelfPlayerSpaceShip4FlagShip;
                }
            }


            Vector3D vlocation = CommonLogicUtil.Convert2MathLibVector(location);
            Vector3D vrotation = CommonLogicUtil.Convert2MathLibVector(rotation);

            var postionInfo = SpaceShipPositionInfo.Create(vlocation, vrotation);

            return m_clientSolarSystem.CreateSelfPlayerSpaceShip4FlagShip(objId, dc.GetShipConfId(), dc,
                postionInfo, captain, playerInfoProvider, guildInfo);
        }

        private ClientSpaceObject CreateSpaceObject(ProSpaceObjectEnterInfo enterInfo, uint syncTime)
        {
            {
                var hotfix = __Hotfix_CreateSpaceObject;
                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp3476(this, enterInfo, syncTime) as ClientSpaceObject;
                }
            }


            // The wire type is an integer cast to SpaceObjectType; any value the switch does not
            // match falls through to return null.
            var type = (SpaceObjectType) enterInfo.SpaceObjectType;
            switch (type)
            {
                case SpaceObjectType.SpaceObjectType_Moon:
                    return CreateMoon(enterInfo);
                case SpaceObjectType.SpaceObjectType_StarGate:
                    return CreateStarGate(enterInfo);
                case SpaceObjectType.SpaceObjectType_SpaceStation:
                    return CreateSpaceStation(enterInfo);
                // Player ships need a config lookup to pick the factory: a config whose Type is
                // ShipType_Flagship goes to the flagship creator, every other type to the ordinary
                // one.
                case SpaceObjectType.SpaceObjectType_PlayerShip:
                    
                    var shipCfg =
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(
                            enterInfo.PlayerShipViewInfo.ConfigId);

                    if (shipCfg.Type == ShipType.ShipType_Flagship)
                    {
                        return CreateOtherPlayerSpaceFlagShip(enterInfo, syncTime);
                    }
                    else
                    {
                        return CreateOtherPlayerSpaceShip(enterInfo, syncTime);
                    }

                // NPC and hired-captain ships receive syncTime like player ships; simple, scene
                // and drop-box objects are created from the enter info alone.
                case SpaceObjectType.SpaceObjectType_NpcShip:
                    return CreateNpcSpaceShip(enterInfo, syncTime);
                case SpaceObjectType.SpaceObjectType_HiredCaptainShip:
                    return CreateHiredCaptainShip(enterInfo, syncTime);
                case SpaceObjectType.SpaceObjectType_SimpleObject:
                    return CreateSimpleObject(enterInfo);
                case SpaceObjectType.SpaceObjectType_SceneObject:
                    return CreateSceneObject(enterInfo);
                case SpaceObjectType.SpaceObjectType_DropBox:
                    return CreateSpaceDropBox(enterInfo);
            }

            // Reached only for unmatched types; callers get null and must handle it.
            return null;
        }

        private ClientMoon CreateMoon(ProSpaceObjectEnterInfo enterInfo)
        {
            {
                var hotfix = __Hotfix_CreateMoon;
                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp1322(this, enterInfo) as ClientMoon;
                }
            }


            // The moon's GDB record is found by the message's GDB object id, while the message's
            // ObjectId becomes the runtime object id.
            var gdbInfo = GetGDBMoonInfoById(enterInfo.GDBSolarSystemObjectId);
            var moon = m_clientSolarSystem.CreateMoon(gdbInfo, enterInfo.ObjectId);

            // A failed creation is logged with the GDB id and reported as null rather than thrown.
            if (moon == null)
            {
                Debug.LogError(string.Format("CreateMoon fail id={0}", enterInfo.GDBSolarSystemObjectId));
                return null;
            }

            return moon;
        }

        private ClientStarGate CreateStarGate(ProSpaceObjectEnterInfo enterInfo)
        {
            {
                var hotfix = __Hotfix_CreateStarGate;
                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp3477(this, enterInfo) as ClientStarGate;
                }
            }


            // Same lookup-then-create steps as CreateMoon, applied to star gates.
            var gdbInfo = GetGDBStarGateInfoById(enterInfo.GDBSolarSystemObjectId);
            var starGate = m_clientSolarSystem.CreateStarGate(gdbInfo, enterInfo.ObjectId);
            if (starGate == null)
            {
                Debug.LogError(string.Format("CreateStargate fail id={0}", enterInfo.GDBSolarSystemObjectId));
                return null;
            }

            return starGate;
        }

        private ClientSpaceStation CreateSpaceStation(ProSpaceObjectEnterInfo enterInfo)
        {
            {
                var hotfix = __Hotfix_CreateSpaceStation;
                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp3478(this, enterInfo) as ClientSpaceStation;
                }
            }
            // Unlike moons and gates, the station record is looked up inside the GDB info of the
            // current solar system, so CurrSolarSystemId must already name the system the station
            // belongs to.
            var gdbSolarSystemInfo = GDBDataLoader.GetGDBSolarSystemInfo(CurrSolarSystemId);
            var gdbSpaceStationInfo =
                GDBDataLoader.GetGDBSpaceStationInfo(gdbSolarSystemInfo, enterInfo.GDBSolarSystemObjectId);
            var spaceStation =
                m_clientSolarSystem.CreateSpaceStation(gdbSpaceStationInfo, enterInfo.ObjectId);
            if (spaceStation == null)
            {
                Debug.LogError(string.Format("CreateSpaceStation fail id={0}", enterInfo.GDBSolarSystemObjectId));
                return null;
            }

            return spaceStation;
        }

        private ClientOtherPlayerSpaceShip CreateOtherPlayerSpaceShip(ProSpaceObjectEnterInfo enterInfo,
            uint syncTime)
        {
            {
                var hotfix = __Hotfix_CreateOtherPlayerSpaceShip;
                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp3479(this, enterInfo, syncTime) as ClientOtherPlayerSpaceShip;
                }
            }

            // The ship instance info derived from the enter info is loaded into a default data
            // container, which is then passed to the solar system when the ship is built.
            var playerShipInfo = GetSolarSystemPlayerShipInstanceInfoByEnterInfo(enterInfo);

            var dataContainer = new InSpacePlayerShipDataContainerDefault();
            dataContainer.Initialize(playerShipInfo);

            var playerPVP = CommonLogicUtil.Convert2PlayerPVPInfo(enterInfo.PlayerShipViewInfo.PlayerPVPInfo);
            var playerInfo = new ClientOtherPlayerInfo(enterInfo.PlayerShipViewInfo.PlayerCaptain.GameUserId,
                enterInfo.PlayerShipViewInfo.PlayerCaptain.Name,
                enterInfo.PlayerShipViewInfo.PlayerCaptain.Level,
                enterInfo.PlayerShipViewInfo.PlayerCaptain.AvatarId,
                (ProfessionType) enterInfo.PlayerShipViewInfo.PlayerCaptain.Profession,
                m_clientSolarSystem);

            // The captain is built only from what the enter info provides; the remaining
            // constructor arguments are passed as null or 0 for another player's ship.
            var captain = new LBInSpaceShipPlayerCaptain(playerShipInfo.m_captainBasicPropertiesInfo,
                playerShipInfo.m_captainDrivingLicenseId,
                playerShipInfo.m_captainDrivingLicenseLevel,
                playerInfo, playerPVP, null, 0, 0,
                null, null);
            
            Vector3D vlocation =
                CommonLogicUtil.Convert2MathLibVector(enterInfo.ShipSnapshot.Basic.Location);
            Vector3D vrotation =
                CommonLogicUtil.Convert2MathLibVector(enterInfo.ShipSnapshot.Basic.Rotation);
            var postionInfo = SpaceShipPositionInfo.Create(vlocation, vrotation);

            // Guild id, code name and alliance id are taken from the captain view so the ship is
            // created with its guild data.
            var guild = new ShipGuildInfo()
            {
                m_guildId = enterInfo.PlayerShipViewInfo.PlayerCaptain.GuildId,
                m_codeName = enterInfo.PlayerShipViewInfo.PlayerCaptain.GuildCodeName,
                m_allianceId = enterInfo.PlayerShipViewInfo.PlayerCaptain.AllianceId,
            };
            // The enter message's ObjectId becomes the ship's object id and the view's ConfigId
            // selects its ship configuration.
            var otherPlayerSpaceShip = m_clientSolarSystem.CreateOtherPlayerSpaceShip(enterInfo.ObjectId,
                enterInfo.PlayerShipViewInfo.ConfigId, dataContainer,
                postionInfo,captain, playerInfo,guild);

            if (otherPlayerSpaceShip == null)
            {
                Debug.LogError(string.Format("CreateOtherPlayerSpaceShip fail id={0}",
                    enterInfo.PlayerShipViewInfo.ConfigId));
                return null;
            }

            // The server snapshot is applied only after creation, together with syncTime, so the
            // ship's move state comes from the server rather than from the spawn position alone.
            SimSpaceShipStateSnapshot snapShot =
                CommonLogicUtil.Convert2SimSpaceShipStateSnapshot(enterInfo.ShipSnapshot);
            otherPlayerSpaceShip.OnServerSyncMoveState(snapShot, syncTime);

            // A ship that enters already invisible is switched into its invisible state straight
            // away through its space-object block.
            if (enterInfo.PlayerShipViewInfo.IsInvisible)
            {
                (otherPlayerSpaceShip.GetLBSpaceObject() as LogicBlockShipCompSpaceObjectClient).OnInvisibleStart();
            }

            // Interaction data is optional; when present, its integer type and flag fields are
            // cast to their enums and set on the ship's interaction block.
            if (enterInfo.PlayerShipViewInfo.InteractionInfo != null)
            {
                otherPlayerSpaceShip.GetLBInteraction().SetInteraction(
                    (SceneInteractionType) enterInfo.PlayerShipViewInfo.InteractionInfo.InteractionType,
                    enterInfo.PlayerShipViewInfo.InteractionInfo.OptTime,
                    enterInfo.PlayerShipViewInfo.InteractionInfo.Range,
                    enterInfo.PlayerShipViewInfo.InteractionInfo.MessageId,
                    (SceneInteractionFlag) enterInfo.PlayerShipViewInfo.InteractionInfo.Flag,
                    enterInfo.PlayerShipViewInfo.InteractionInfo.InteractionTemplateId);
            }

            return otherPlayerSpaceShip;
        }
    }
}

using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.SimSolarSystemNs;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The commands of the player's ship: leaving the station for a quest or a signal, moving,
    /// navigating, the fight operations, and the ends of the scene's teleport and camera
    /// animation. True means only that the command went out.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Raised just before a navigation command is sent; the solar system task hands the fire
        /// control back from the AI then.
        /// </summary>
        public event Action EventBeforeSendNagigationReq;

        public bool SendSpaceStationLeaveForQuestReq(ulong shipInstanceId, int questInstanceId)
        {
            Debug.Log(string.Format("SendSpaceStationLeaveForQuestReq ship:{0} quest:{1}", shipInstanceId, questInstanceId));
            var req = new SpaceStationLeaveForQuestReq { ShipInstanceId = shipInstanceId, QuestInstanceId = questInstanceId };
            return SendRequest(req, "SendSpaceStationLeaveForQuestReq");
        }

        public bool SendSpaceStationLeaveForSpaceSignalReq(ulong shipInstanceId, int solarSystemId, ulong signalInstanceId)
        {
            Debug.Log(string.Format("SendSpaceStationLeaveForSpaceSignalReq ship:{0} solarSystem:{1} signal:{2}", shipInstanceId, solarSystemId, signalInstanceId));
            var req = new SpaceStationLeaveForSpaceSignalReq
            {
                ShipInstanceId = shipInstanceId,
                SolarSystemId = solarSystemId,
                SignalInstanceId = signalInstanceId
            };
            return SendRequest(req, "SendSpaceStationLeaveForSpaceSignalReq");
        }

        public bool SendSpaceStationLeaveForGuildSentrySignalReq(ulong shipInstanceId, ulong signalInstanceId)
        {
            var req = new SpaceStationLeaveForGuildSentrySignalReq { ShipInstanceId = shipInstanceId, SignalInstanceId = signalInstanceId };
            return SendRequest(req, "SendSpaceStationLeaveForGuildSentrySignalReq");
        }

        /// <summary>
        /// The player agrees to the teleport the server has prepared.
        /// </summary>
        public bool SendSolarSystemTeleportPrepareConfirmReq()
        {
            return SendRequest(new SolarSystemTeleportPrepareConfirmReq(), "SendSolarSystemTeleportPrepareConfirmReq");
        }

        /// <summary>
        /// The player starts the interaction an NPC ship in space offers (investigate, teleport).
        /// </summary>
        public bool SendNpcShipInteractionReq(uint npcObjId)
        {
            return SendRequest(new NpcShipInteractionReq { NpcObjId = npcObjId }, "SendNpcShipInteractionReq");
        }

        /// <summary>
        /// The player agrees to the teleport the interaction NPC offers.
        /// </summary>
        public bool SendNpcInteractionTeleportConfirmReq(uint interactionNpcId)
        {
            var req = new NpcInteractionTeleportConfirmReq { InteractionNpcId = interactionNpcId };
            return SendRequest(req, "SendNpcInteractionTeleportConfirmReq");
        }

        /// <summary>
        /// The scene's camera animation has been played.
        /// </summary>
        public bool SendSceneAnimationEnd(int sceneCameraAnimationType, int configId)
        {
            var req = new SceneCameraAnimationEndReq { SceneCameraAnimationType = sceneCameraAnimationType, ConfigId = configId };
            return SendRequest(req, "SendSceneAnimationEnd");
        }

        /// <summary>
        /// The move command of the player's own ship, as its sim took it.
        /// </summary>
        public bool SendMoveCmdReq(SimSpaceShip.MoveCmd cmd)
        {
            var req = new ShipMoveCmdReq
            {
                MoveCmd = new ProShipMoveCmdInfo
                {
                    MoveCmdType = (int)cmd.m_type,
                    TargetObjId = cmd.m_targetObjId,
                    RaduisParam = cmd.m_radiusParam,
                    VectorParam = CommonLogicUtil.Convert2ProVectorDouble(cmd.m_vectorParam)
                }
            };
            return SendRequest(req, "SendMoveCmdReq");
        }

        /// <summary>
        /// Sets the ship navigating to the destination (a NavigationNodeType and the ids that type
        /// reads).
        /// </summary>
        public bool SendShipNavigationCmdReq(NavigationNodeType destType, int destSolarSystemId, int destId,
            ulong targetInstanceId, int questInstanceId, uint globalSceneInstanceId,
            string teamMemberGameUserId, string guildMemberGameUserId)
        {
            Debug.Log(string.Format("SendShipNavigationCmdReq destType:{0} solarSystem:{1} destId:{2}", destType, destSolarSystemId, destId));
            EventBeforeSendNagigationReq?.Invoke();
            var req = new ShipNavigationCmdReq
            {
                DestType = (int)destType,
                DestSolarSystemId = destSolarSystemId,
                DestId = destId,
                TargetInstanceId = targetInstanceId,
                QuestInstanceId = questInstanceId,
                GlobalSceneInstanceId = globalSceneInstanceId,
                TeamMemberGameUserId = teamMemberGameUserId,
                GuildMemberGameUserId = guildMemberGameUserId
            };
            return SendRequest(req, "SendShipNavigationCmdReq");
        }

        /// <summary>
        /// Locks the target for the ship's weapons.
        /// </summary>
        public bool SendLockTargetReq(uint targetObjId)
        {
            return SendFightOperationCmdReq("SendLockTargetReq", ProFightOperationType.ProFightOperationType_LockTarget, targetObjId);
        }

        /// <summary>
        /// Fires the high slot weapon group at the target.
        /// </summary>
        public bool SendWeaponUseReq(int groupIndex, uint targetObjId)
        {
            return SendFightOperationCmdReq("SendWeaponUseReq", ProFightOperationType.ProFightOperationType_WeaponUse, targetObjId, groupIndex, ShipEquipSlotType.ShipEquipSlotType_High);
        }

        /// <summary>
        /// Uses the equipment group of the slot type, on the target when it needs one (0 for
        /// none).
        /// </summary>
        public bool SendEquipUseReq(int groupIndex, uint targetObjId, ShipEquipSlotType slotType)
        {
            return SendFightOperationCmdReq("SendEquipUseReq", ProFightOperationType.ProFightOperationType_EquipUse, targetObjId, groupIndex, slotType);
        }

        /// <summary>
        /// Fires the ship's super weapon at the target.
        /// </summary>
        public bool SendSuperWeaponReq(uint targetObjId)
        {
            return SendFightOperationCmdReq("SendSuperWeaponReq", ProFightOperationType.ProFightOperationType_SuperWeaponUse, targetObjId);
        }

        /// <summary>
        /// Stops all the ship's weapons.
        /// </summary>
        public bool SendWeaponOfflineReq()
        {
            return SendFightOperationCmdReq("SendWeaponOfflineReq", ProFightOperationType.ProFightOperationType_WeaponOffline);
        }

        /// <summary>
        /// Hands the ship's fire control to the AI (isEnable) or takes it back.
        /// </summary>
        public bool SendFireCtrlDelegateToAIStateChangeReq(bool isEnable)
        {
            return SendFightOperationCmdReq("SendFireCtrlDelegateToAIStateChangeReq", ProFightOperationType.ProFightOperationType_FireCtrlDelegateToAI, isEnable: isEnable);
        }

        /// <summary>
        /// One fight command; the members its operation does not use stay 0 (false), as unset.
        /// </summary>
        private bool SendFightOperationCmdReq(string senderName, ProFightOperationType operationType, uint targetObjId = 0, int groupIndex = 0, ShipEquipSlotType slotType = 0, bool isEnable = false)
        {
            var req = new FightOperationCmdReq
            {
                OperationType = (int)operationType,
                GroupIndex = groupIndex,
                TargetObjId = targetObjId,
                SlotType = (int)slotType,
                IsEnable = isEnable
            };
            return SendRequest(req, senderName);
        }
    }
}

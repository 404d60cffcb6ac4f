/*
 * Turns protocol messages received over the network into the game's own scene and PvP rescue
 * records, and converts NPC captain summaries in both directions. Each converter builds a fresh
 * object field by field. Nested parts go through the other Convert2 helpers of this class, and
 * tick counts become DateTime values. Optional parts are checked for null and left null, but the
 * top-level message is dereferenced at once and must not be null.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common
{
    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// Location goes through Convert2MathLibVector, and every other scene field is copied
        /// unchanged from the message.
        /// </summary>
        public static GlobalSceneInfo Convert2GlobalSceneInfo(ProGlobalSceneInfo proInfo)
        {
            GlobalSceneInfo sceneInfo = new GlobalSceneInfo
            {
                m_objId = proInfo.ObjId,
                m_location = Convert2MathLibVector(proInfo.Location),
                m_sceneId = proInfo.SceneId,
                m_sceneInstanceId = proInfo.SceneInstanceId,
                m_sceneReplaceName = proInfo.SceneReplaceName,
                m_wormholeTunnelDestSolarSystemId = proInfo.WormholeTunnelDestSolarSystemId,
                m_guildBuildingInstanceId = proInfo.GuildBuildingInstanceId
            };
            // Only a wormhole gate scene carries gate info; for every other scene it stays null.
            if (proInfo.HasWormholeGate)
            {
                // The destination ids are copied into a new List, so the scene info does not share
                // the message's collection. The time stamp is read as DateTime ticks, and a value
                // outside DateTime's range throws.
                sceneInfo.m_wormholeGateInfo = new WormholeGateInfo
                {
                    m_wormholeStarGroupId = proInfo.WormholeStarGroupId,
                    m_destSolarSystemIdList = new List<int>(proInfo.WormholeDestSolarSystemIdList),
                    m_timeStamp = new DateTime(proInfo.WormholeTimeStamp),
                    m_isRareWormhole = proInfo.WormholeIsRare
                };
            }
            return sceneInfo;
        }

        /// <summary>
        /// Either player info may be absent and then stays null. The invade start time is read as
        /// ticks, like the other times in this file.
        /// </summary>
        public static PVPInvadeRescueInfo Convert2PVPInvadeRescueInfo(ProPVPInvadeRescueInfo proInfo)
        {
            PVPInvadeRescueInfo rescueInfo = new PVPInvadeRescueInfo
            {
                m_manualQuestId = proInfo.ManualQuestId,
                m_manualQuestSolarsystemId = proInfo.ManualQuestSolarsystemId,
                m_manualQuestSceneInstanceId = proInfo.ManualQuestSceneInstanceId,
                m_invadeStartTime = new DateTime(proInfo.InvadeStartTime),
                m_invadePlayerInfo = proInfo.InvadePlayerInfo == null ? null : Convert2PlayerSimpleInfo(proInfo.InvadePlayerInfo),
                m_sourcePlayerInfo = proInfo.SourcePlayerInfo == null ? null : Convert2PlayerSimpleInfo(proInfo.SourcePlayerInfo)
            };
            // The invaded signal: its instance id is what the end notification names, so the
            // rescue entry keeps the signal's own id, place and expiry; the config id comes from
            // the signal it was spawned from.
            ProPVPSignalInfo proSignal = proInfo.SourceSignalInfo;
            if (proSignal != null)
            {
                // A signal that has no source signal gets config id 0.
                rescueInfo.m_sourceSignal = new SignalInfo
                {
                    m_type = (SignalType)proSignal.Type,
                    m_configId = proSignal.SourceSignal == null ? 0 : proSignal.SourceSignal.ConfId,
                    m_instanceId = proSignal.InstanceId,
                    m_solarSystemId = proSignal.DestSolarSystemId,
                    m_location = Convert2MathLibVector(proSignal.Location),
                    m_expiryTime = new DateTime(proSignal.ExpiryTime)
                };
            }
            // Captains are converted one at a time and appended in message order to the lists the
            // new rescue info already holds.
            foreach (ProHiredCaptainStaticInfo proCaptain in proInfo.CaptainStaticList)
            {
                rescueInfo.m_captainStaticList.Add(Convert2NpcCaptainStaticInfo(proCaptain));
            }
            foreach (ProHiredCaptainSimpleDynamicInfo proCaptain in proInfo.CaptainDynamicList)
            {
                rescueInfo.m_captainDynamicList.Add(Convert2NpcCaptainSimpleDynamicInfo(proCaptain));
            }
            // The ids of destroyed captains are appended without any conversion.
            rescueInfo.m_destroyCaptainInstanceIdList.AddRange(proInfo.DestroyCaptainInstanceIdList);
            return rescueInfo;
        }

        /// <summary>
        /// An absent captain (null) passes through, as Convert2PlayerSimpleInfo does for players.
        /// </summary>
        public static NpcCaptainSimpleInfo Convert2NpcCaptainSimpleInfo(ProNpcCaptainSimpleInfo proInfo)
        {
            if (proInfo == null)
            {
                return null;
            }
            return new NpcCaptainSimpleInfo
            {
                m_instanceId = proInfo.InstanceId,
                m_lastNameId = proInfo.LastNameId,
                m_firstNameId = proInfo.FirstNameId,
                m_grandFaction = (GrandFaction)proInfo.GrandFaction,
                m_currShipId = proInfo.CurrShipId
            };
        }

        /// <summary>
        /// This mirrors Convert2NpcCaptainSimpleInfo: a null input returns null, and the grand
        /// faction is cast back to its int value. Converting there and back therefore keeps every
        /// field.
        /// </summary>
        public static ProNpcCaptainSimpleInfo Convert2ProNpcCaptainSimpleInfo(NpcCaptainSimpleInfo info)
        {
            if (info == null)
            {
                return null;
            }
            return new ProNpcCaptainSimpleInfo
            {
                InstanceId = info.m_instanceId,
                LastNameId = info.m_lastNameId,
                FirstNameId = info.m_firstNameId,
                GrandFaction = (int)info.m_grandFaction,
                CurrShipId = info.m_currShipId
            };
        }
    }
}

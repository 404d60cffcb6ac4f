/*
 * Handles diplomacy and friend-or-foe requests and their acks. Each Send method fills one protocol
 * request, passes it to m_networkClient.SendMessage, and logs and returns false only when that
 * call fails. A true result means the message was sent, not that the server accepted it. Each ack
 * handler updates local logic blocks only when Result is 0. It then raises its event with the
 * result code either way, so listeners must check that code.
 */
using System;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Sends the current IFF state with the target. The ack echoes both values back to
        /// OnIFFSetTarget2EnemyAck, which uses them.
        /// </summary>
        public bool SendIFFSetTarget2EnemyReq(int oldIffState, uint targetObjectId)
        {
            var reqMsg = new IFFSetTarget2EnemyReq();
            reqMsg.OldIFFState = oldIffState;
            reqMsg.TargetObjId = targetObjectId;
            var ret = m_networkClient.SendMessage(reqMsg);
            if (!ret)
            {
                Debug.LogError($"SendMessage send IFFSetTarget2EnemyReq fail");
                return false;
            }
            return true;
        }

        public bool SendPlayerDiplomacyUpdateReq(string gameuserId, uint guildId, uint allienceId, DeplomacyOptType type)
        {
            var reqMsg = new PlayerDiplomacyUpdateReq();
            reqMsg.PlayerGameUserId = gameuserId;
            reqMsg.GuildId = guildId;
            reqMsg.AllienceId = allienceId;
            // The enum travels as its int value, and OnPlayerDiplomacyUpdateAck casts ack.OptType
            // back to DeplomacyOptType.
            reqMsg.OptType = (int)type;
            var ret = m_networkClient.SendMessage(reqMsg);
            if (!ret)
            {
                Debug.LogError($"SendMessage send PlayerDiplomacyUpdateReq fail");
                return false;
            }
            return true;
        }
        
        public bool SendPlayerDiplomacyDetailInfoReq(bool friendlyList, bool enemeList, int version)
        {
            var reqMsg = new PlayerDiplomacyDetailInfoReq();
            reqMsg.FriendlyList = friendlyList;
            reqMsg.EnemyList = enemeList;
            reqMsg.Version = version;

            var ret = m_networkClient.SendMessage(reqMsg);
            if (!ret)
            {
                Debug.LogError($"SendMessage send PlayerDiplomacyDetailInfoReq fail");
                return false;
            }
            return true;
        }

        private void OnIFFSetTarget2EnemyAck(IFFSetTarget2EnemyAck ack)
        {
            if (ack.Result != 0)
            {
                Debug.LogError($"OnIFFSetTarget2EnemyAck error : msg.Result == {ack.Result}");
            }
            else
            {
                // Nothing is kept between request and ack. The target id and the old state both
                // come from the ack, and the target is looked up again in the current space
                // context.
                SelfShip.GetLBIFF().SetTarget2Enemy(SelfShip.GetSpaceCtx().GetSpaceTargetById(ack.TargetObjId),(IFFState)ack.OldIFFState);
            }
            EventOnIFFSetTarget2EnemyAck?.Invoke(ack.Result);
        }

        private void OnPlayerDiplomacyUpdateAck(PlayerDiplomacyUpdateAck ack)
        {
            if (ack.Result != 0)
            {
                Debug.LogError($"PlayerDiplomacyUpdateAck error : msg.Result == {ack.Result}");
            }
            else
            {
                // Version arrives as an int and is narrowed to ushort, so 65536 becomes 0.
                m_lbDiplomacy.PlayerDiplomacyUpdate((DeplomacyOptType)ack.OptType, ack.PlayerGameUserId, ack.GuildId, ack.AllienceId, (ushort)ack.Version);
            }
            EventOnPlayerDiplomacyUpdateAck?.Invoke(ack.Result);
        }

        public event Action<int /*result*/> EventOnIFFSetTarget2EnemyAck;
        public event Action<int /*result*/> EventOnPlayerDiplomacyUpdateAck;
    }
}

/*
 * Records one loss-compensation case for a kill. It holds the loser and the winner as
 * ProKillRecordOpponentInfo, the kill's solar system and time, and the lost items. It also holds
 * the player's id, name and mother ship solar system, and the case's status, creation time, close
 * time and close reason.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLossCompensation
    {
        [ProtoMember(1)]
        public int CompensationCloseReason { get; set; }

        [ProtoMember(2)]
        public long CompensationCloseTime { get; set; }

        [ProtoMember(3)]
        public long CompensationCreateTime { get; set; }

        [ProtoMember(4)]
        public int CompensationStatus { get; set; }

        /// <summary>
        /// InstanceId is a ulong, wider than the uint instance ids used by the scene launch
        /// messages.
        /// </summary>
        [ProtoMember(5)]
        public ulong InstanceId { get; set; }

        [ProtoMember(6)]
        public int KillSolarSystemId { get; set; }

        [ProtoMember(7)]
        public long KillTime { get; set; }

        [ProtoMember(8)]
        public ProKillRecordOpponentInfo LoserInfo { get; set; }

        [ProtoMember(9)]
        public List<ProLostItem> LostItemList { get; set; } = new List<ProLostItem>();

        [ProtoMember(10)]
        public int PlayerMotherShipSolarSystemId { get; set; }

        [ProtoMember(11)]
        public string PlayerUserId { get; set; }

        [ProtoMember(12)]
        public string PlayerUserName { get; set; }

        [ProtoMember(13)]
        public ProKillRecordOpponentInfo WinnerInfo { get; set; }
    }
}

/*
 * Holds the state of one delegate mission as a flat protobuf-net message. It covers start,
 * complete and invade times, an int State, reward lists, hired captains and invasion records. All
 * six list members start empty, so callers can iterate them without null checks. The nested
 * ProPlayerSimpleInfo and ProSignalInfo stay null when absent.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProDelegateMissionInfo
    {
        [ProtoMember(1)]
        public List<ProItemInfo> CompleteRewardList { get; set; } = new List<ProItemInfo>();

        [ProtoMember(2)]
        public long CompleteTime { get; set; }

        [ProtoMember(3)]
        public int CurrDelegateMissionPoolCount { get; set; }

        [ProtoMember(4)]
        public ProPlayerSimpleInfo CurrInvadingPlayerInfo { get; set; }

        [ProtoMember(5)]
        public List<ProHiredCaptainInfo> HiredCaptainList { get; set; } = new List<ProHiredCaptainInfo>();

        [ProtoMember(6)]
        public List<ProDelegateMissionInvadeInfo> InvadeInfo { get; set; } = new List<ProDelegateMissionInvadeInfo>();

        [ProtoMember(7)]
        public long InvadeStartTime { get; set; }

        [ProtoMember(8)]
        public List<ProItemInfo> ProcessRewardList { get; set; } = new List<ProItemInfo>();

        [ProtoMember(9)]
        public ProSignalInfo SouceSignal { get; set; }

        [ProtoMember(10)]
        public long StartTime { get; set; }

        [ProtoMember(11)]
        public int State { get; set; }

        /// <summary>
        /// This is a float, so a multiplier such as 1.5 is stored exactly, while 1.1 is only
        /// approximated.
        /// </summary>
        [ProtoMember(12)]
        public float CurrGuildRewardMulti { get; set; }

        /// <summary>
        /// No packed encoding is requested here, so protobuf-net writes one field-13 entry per id.
        /// </summary>
        [ProtoMember(13)]
        public List<ulong> DestroyCaptainInstanceIdList { get; set; } = new List<ulong>();

        [ProtoMember(14)]
        public List<int> HiredCaptainStaticBufList { get; set; } = new List<int>();

        [ProtoMember(15)]
        public float RewardMultiES { get; set; }
    }
}

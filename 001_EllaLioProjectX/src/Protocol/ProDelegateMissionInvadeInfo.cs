/*
 * Describes one invasion, as held in ProDelegateMissionInfo.InvadeInfo. It carries start and end
 * times, the ProPlayerSimpleInfo involved, item counts and destroyed captain ids. EventInfoList
 * holds ProDelegateMissionInvadeEventInfo records, and all three lists are created empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProDelegateMissionInvadeInfo
    {
        [ProtoMember(1)]
        public long EndTime { get; set; }

        [ProtoMember(2)]
        public List<ProDelegateMissionInvadeEventInfo> EventInfoList { get; set; } = new List<ProDelegateMissionInvadeEventInfo>();

        [ProtoMember(3)]
        public ProPlayerSimpleInfo PlayerInfo { get; set; }

        [ProtoMember(4)]
        public List<ProSimpleItemInfoWithCount> SimpleItemInfoWithCountList { get; set; } = new List<ProSimpleItemInfoWithCount>();

        [ProtoMember(5)]
        public long StartTime { get; set; }

        [ProtoMember(6)]
        public List<ulong> DestroyCaptainInstanceIdList { get; set; } = new List<ulong>();
    }
}

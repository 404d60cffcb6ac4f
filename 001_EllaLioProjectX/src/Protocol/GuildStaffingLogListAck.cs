/*
 * Protobuf-net message returning an int result, a uint version, a ProGuildStaffingLogInfo list
 * that starts empty, and a long earliest log time at tag 4.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildStaffingLogListAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
        [ProtoMember(2)]
        public uint Version { get; set; }
        [ProtoMember(3)]
        public List<ProGuildStaffingLogInfo> LogList { get; set; } = new List<ProGuildStaffingLogInfo>();
        [ProtoMember(4)]
        public long EarliestLogTime { get; set; }
    }
}

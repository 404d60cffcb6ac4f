/*
 * Protobuf-net notice listing objects that enter, with full enter info, and objects that leave, by
 * unsigned id only.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceObjectSyncNtf
    {
        [ProtoMember(1)]
        public List<ProSpaceObjectEnterInfo> EnterList { get; set; } = new List<ProSpaceObjectEnterInfo>();

        [ProtoMember(2)]
        public List<uint> LeaveList { get; set; } = new List<uint>();
    }
}

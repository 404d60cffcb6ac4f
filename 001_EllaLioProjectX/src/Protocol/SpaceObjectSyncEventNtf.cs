/*
 * Protobuf-net notice pairing an unsigned solar system time with a list of per-object sync event
 * lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceObjectSyncEventNtf
    {
        [ProtoMember(1)]
        public uint SolarSystemTime { get; set; }

        [ProtoMember(2)]
        public List<ProSynEventList4ObjInfo> SyncEventList { get; set; } = new List<ProSynEventList4ObjInfo>();
    }
}

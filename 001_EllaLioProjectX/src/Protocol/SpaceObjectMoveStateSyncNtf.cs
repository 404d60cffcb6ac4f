/*
 * Protobuf-net notice stamping a list of space object move state snapshots with one unsigned solar
 * system time.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceObjectMoveStateSyncNtf
    {
        [ProtoMember(1)]
        public uint SolarSystemTime { get; set; }

        [ProtoMember(2)]
        public List<ProSpaceObjectMoveStateSnapshot> SnapshotList { get; set; } = new List<ProSpaceObjectMoveStateSnapshot>();
    }
}

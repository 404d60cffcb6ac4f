/*
 * Protobuf-net message pairing a uint AllianceId with an int OccupySolarSystemList, empty by
 * default, at tags 1 and 2.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProAllianceOccupySolarSystemInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public List<int> OccupySolarSystemList { get; set; } = new List<int>();
    }
}

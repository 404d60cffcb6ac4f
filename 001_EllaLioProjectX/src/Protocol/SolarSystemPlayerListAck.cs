/*
 * Protobuf-net reply returning one slice of the player list. It holds a simple info list, the
 * total player count, the start index the slice begins at, and an int result.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SolarSystemPlayerListAck
    {
        [ProtoMember(1)]
        public List<ProPlayerSimplestInfo> PlayerSimpleInfo { get; set; } = new List<ProPlayerSimplestInfo>();

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public int SolarSystemPlayerCount { get; set; }

        [ProtoMember(4)]
        public int StartIndex { get; set; }
    }
}

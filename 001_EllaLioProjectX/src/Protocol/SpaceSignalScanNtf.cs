/*
 * Protobuf-net notice for one solar system and signal type. It carries a 64-bit expiry time and a
 * signal list that defaults to empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceSignalScanNtf
    {
        [ProtoMember(1)]
        public int SolarSystemId { get; set; }

        [ProtoMember(2)]
        public int SignalType { get; set; }

        [ProtoMember(3)]
        public long ExpiredTime { get; set; }

        [ProtoMember(4)]
        public List<ProSignalInfo> SignalList { get; set; } = new List<ProSignalInfo>();
    }
}

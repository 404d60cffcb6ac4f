/*
 * Protobuf-net contract carrying a captain's instance id, an int level and an initially empty list
 * of ProIdLevelInfo addition feats.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HiredCaptainLevelUpNtf
    {
        [ProtoMember(1)]
        public List<ProIdLevelInfo> AdditionFeats { get; set; } = new List<ProIdLevelInfo>();

        [ProtoMember(2)]
        public ulong CaptainInstanceId { get; set; }

        [ProtoMember(3)]
        public int Level { get; set; }
    }
}

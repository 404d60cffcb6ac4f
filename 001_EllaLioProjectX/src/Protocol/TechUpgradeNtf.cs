/*
 * Protobuf message with TechId, TechLevel and a NotifyByTime flag, at tags 3, 1 and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TechUpgradeNtf
    {
        [ProtoMember(1)]
        public bool NotifyByTime { get; set; }

        [ProtoMember(2)]
        public int TechId { get; set; }

        [ProtoMember(3)]
        public int TechLevel { get; set; }
    }
}

/*
 * Describes one guild anti-teleport entry in a solar system. It holds an InstanceId plus
 * EffectStartTime, EffectEndTime and EffectCDEndTime, each a long that reads 0 when unset.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildAntiTeleportInfo
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }

        [ProtoMember(3)]
        public long EffectStartTime { get; set; }

        [ProtoMember(4)]
        public long EffectEndTime { get; set; }

        [ProtoMember(5)]
        public long EffectCDEndTime { get; set; }
    }
}

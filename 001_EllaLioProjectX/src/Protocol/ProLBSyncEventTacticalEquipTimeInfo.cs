/*
 * Carries the start and end time of a tactical equipment effect as uint values.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventTacticalEquipTimeInfo
    {
        [ProtoMember(1)]
        public uint EffectEndTime { get; set; }

        [ProtoMember(2)]
        public uint EffectStartTime { get; set; }
    }
}

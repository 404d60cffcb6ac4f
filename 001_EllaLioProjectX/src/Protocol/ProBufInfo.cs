/*
 * Protobuf-net message of six fields tagged 1 to 6: an int ConfigId, a uint InstanceId, a float
 * InstanceParam, uint LeftTime and LifeEndTime, and a uint SrcTargetId.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProBufInfo
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public uint InstanceId { get; set; }

        [ProtoMember(3)]
        public float InstanceParam { get; set; }

        [ProtoMember(4)]
        public uint LeftTime { get; set; }

        [ProtoMember(5)]
        public uint LifeEndTime { get; set; }

        [ProtoMember(6)]
        public uint SrcTargetId { get; set; }
    }
}

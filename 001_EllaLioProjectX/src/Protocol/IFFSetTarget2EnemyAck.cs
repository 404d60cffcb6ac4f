/*
 * Protobuf-net contract with an OldIFFState int, a result code and a uint target object id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class IFFSetTarget2EnemyAck
    {
        [ProtoMember(1)]
        public int OldIFFState { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public uint TargetObjId { get; set; }
    }
}

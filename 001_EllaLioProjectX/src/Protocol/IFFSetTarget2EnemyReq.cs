/*
 * Protobuf-net contract naming a target by uint object id together with its OldIFFState.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class IFFSetTarget2EnemyReq
    {
        [ProtoMember(1)]
        public int OldIFFState { get; set; }

        [ProtoMember(2)]
        public uint TargetObjId { get; set; }
    }
}

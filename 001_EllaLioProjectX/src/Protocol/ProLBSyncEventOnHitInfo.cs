/*
 * Reports a hit: a float damage amount, an int flag and the source object id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventOnHitInfo
    {
        [ProtoMember(1)]
        public float Damage { get; set; }

        [ProtoMember(2)]
        public int Flag { get; set; }

        [ProtoMember(3)]
        public uint SrcObjId { get; set; }
    }
}

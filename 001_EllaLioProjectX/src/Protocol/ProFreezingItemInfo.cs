/*
 * Names an item by Id and Type with a long ExpiryTime. Unset fields read back as 0.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProFreezingItemInfo
    {
        [ProtoMember(1)]
        public long ExpiryTime { get; set; }

        [ProtoMember(2)]
        public int Id { get; set; }

        [ProtoMember(3)]
        public int Type { get; set; }
    }
}

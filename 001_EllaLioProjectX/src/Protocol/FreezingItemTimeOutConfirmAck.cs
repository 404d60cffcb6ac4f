/*
 * Reply with the same item id and type fields as the request, plus an int Result.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FreezingItemTimeOutConfirmAck
    {
        [ProtoMember(1)]
        public int ItemId { get; set; }

        [ProtoMember(2)]
        public int ItemType { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}

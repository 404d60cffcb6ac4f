/*
 * Confirms a timeout for one item, named by its id and type.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FreezingItemTimeOutConfirmReq
    {
        [ProtoMember(1)]
        public int ItemId { get; set; }

        [ProtoMember(2)]
        public int ItemType { get; set; }
    }
}

/*
 * Returns a Result code, the store item index also sent in the request, and a suspended box's
 * index and unsigned 64-bit instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CrackQueueAddBoxAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int StoreItemIndex { get; set; }

        [ProtoMember(3)]
        public int SuspendBoxItemIndex { get; set; }

        [ProtoMember(4)]
        public ulong SuspendBoxItemInstanceId { get; set; }
    }
}

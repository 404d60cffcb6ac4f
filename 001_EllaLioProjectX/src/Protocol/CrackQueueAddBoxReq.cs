/*
 * Carries a single StoreItemIndex as a signed int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CrackQueueAddBoxReq
    {
        [ProtoMember(1)]
        public int StoreItemIndex { get; set; }
    }
}

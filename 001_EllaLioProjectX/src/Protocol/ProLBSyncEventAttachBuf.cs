/*
 * Wraps the buff info of a buff attached by a sync event.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventAttachBuf
    {
        [ProtoMember(1)]
        public ProBufInfo BufInfo { get; set; }
    }
}

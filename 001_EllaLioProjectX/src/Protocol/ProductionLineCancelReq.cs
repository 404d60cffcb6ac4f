/*
 * Request naming, by LineIndex, the production line to cancel.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProductionLineCancelReq
    {
        [ProtoMember(1)]
        public int LineIndex { get; set; }
    }
}

/*
 * Request confirming completion of the production line at LineIndex.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProductionLineCompleteConfirmReq
    {
        [ProtoMember(1)]
        public int LineIndex { get; set; }
    }
}

/*
 * Pairs a captain ship id with a repair flag.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProHiredCaptainShipInfo
    {
        [ProtoMember(1)]
        public int CaptainShipId { get; set; }

        [ProtoMember(2)]
        public bool NeedRepair { get; set; }
    }
}

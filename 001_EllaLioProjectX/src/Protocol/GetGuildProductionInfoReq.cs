/*
 * Protobuf request carrying one unsigned ProdcutionDataVersion value under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GetGuildProductionInfoReq
    {
        [ProtoMember(1)]
        public uint ProdcutionDataVersion { get; set; }
    }
}

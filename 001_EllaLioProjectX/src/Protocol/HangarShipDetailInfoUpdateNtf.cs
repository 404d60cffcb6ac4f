/*
 * Protobuf-net contract wrapping one nested ProDSShipHangarInfo, which is null when the field is
 * absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipDetailInfoUpdateNtf
    {
        [ProtoMember(1)]
        public ProDSShipHangarInfo HangarInfo { get; set; }
    }
}

/*
 * Protobuf-net request giving the int start index of the wanted player list.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SolarSystemPlayerListReq
    {
        [ProtoMember(1)]
        public int StartIndex { get; set; }
    }
}

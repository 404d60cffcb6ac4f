/*
 * Protobuf-net message with two solar system ids: EndSolarSystemId at tag 1 and StartSolarSystemId
 * at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class NavigationInfoNtf
    {
        [ProtoMember(1)]
        public int EndSolarSystemId { get; set; }

        [ProtoMember(2)]
        public int StartSolarSystemId { get; set; }
    }
}

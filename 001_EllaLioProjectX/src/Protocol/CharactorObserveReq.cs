/*
 * Carries a single DestGameUserId string.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharactorObserveReq
    {
        [ProtoMember(1)]
        public string DestGameUserId { get; set; }
    }
}

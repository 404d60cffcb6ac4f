/*
 * Start reply: an int Result and the mission info, which is null if omitted.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DelegateMissionStartAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProDelegateMissionInfo MissionInfo { get; set; }
    }
}

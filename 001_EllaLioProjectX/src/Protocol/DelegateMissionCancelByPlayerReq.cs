/*
 * Names the delegate mission to cancel by its instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DelegateMissionCancelByPlayerReq
    {
        [ProtoMember(1)]
        public ulong MissionInstanceId { get; set; }
    }
}

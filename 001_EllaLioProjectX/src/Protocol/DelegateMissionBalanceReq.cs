/*
 * Names one delegate mission to balance by its 64-bit instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DelegateMissionBalanceReq
    {
        [ProtoMember(1)]
        public ulong MissionInstanceId { get; set; }
    }
}

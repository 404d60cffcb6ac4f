/*
 * Starts a delegate mission on a signal instance with a list of captain instance ids; the list is
 * empty if none are sent.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DelegateMissionStartReq
    {
        [ProtoMember(1)]
        public ulong SignalInstanceId { get; set; }

        [ProtoMember(2)]
        public List<ulong> CaptainInstanceIdList { get; set; } = new List<ulong>();
    }
}

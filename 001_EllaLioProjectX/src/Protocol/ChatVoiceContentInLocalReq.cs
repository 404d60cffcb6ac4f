/*
 * Lists unsigned 64-bit instance ids in a list that starts empty, never null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ChatVoiceContentInLocalReq
    {
        [ProtoMember(1)]
        public List<ulong> InstanceIdList { get; set; } = new List<ulong>();
    }
}

/*
 * Puts an output location type before chat info and content, so its tags differ from
 * ChatInAllianceReq's.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ChatInAllianceNtf
    {
        [ProtoMember(1)]
        public int ChatExtraOutputLocationType { get; set; }

        [ProtoMember(2)]
        public ProChatInfo ChatInfo { get; set; }

        [ProtoMember(3)]
        public ProChatCententInfo ChatContent { get; set; }
    }
}

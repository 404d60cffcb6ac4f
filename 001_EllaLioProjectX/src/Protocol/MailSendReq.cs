/*
 * Protobuf-net message with three strings, Content, ReceiverGameUserId and Title, tagged 1 to 3;
 * unset strings stay null.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class MailSendReq
    {
        [ProtoMember(1)]
        public string Content { get; set; }

        [ProtoMember(2)]
        public string ReceiverGameUserId { get; set; }

        [ProtoMember(3)]
        public string Title { get; set; }
    }
}

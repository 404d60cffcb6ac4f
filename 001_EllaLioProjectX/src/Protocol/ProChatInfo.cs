/*
 * Describes a chat entry through int codes for content type, source and language, plus a nested
 * ProPlayerSimplestInfo that stays null when the message omits it.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProChatInfo
    {
        [ProtoMember(1)]
        public int ChatContentType { get; set; }

        [ProtoMember(2)]
        public int ChatSrcType { get; set; }

        [ProtoMember(3)]
        public int LanguageType { get; set; }

        [ProtoMember(4)]
        public ProPlayerSimplestInfo ProPlayerInfo { get; set; }
    }
}

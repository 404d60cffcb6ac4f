/*
 * Holds a list of voice chat content entries that starts empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ChatVoiceContentAck
    {
        [ProtoMember(1)]
        public List<ProChatContentVoice> ChatContentVoiceList { get; set; } = new List<ProChatContentVoice>();
    }
}

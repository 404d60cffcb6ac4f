/*
 * Describes one mail. It holds sender and receiver ids, the sender's name, avatar and guild, a
 * title and text content, optional binary content with its type, attachments, read state, and
 * send, display and timeout times. Title and content each come with their own list of
 * format-string parameters.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProMailInfo
    {
        /// <summary>
        /// AttchmentList keeps its spelling, since only tag 1 goes on the wire. HasAttachment is a
        /// separate field, and nothing here keeps it in step with the list.
        /// </summary>
        [ProtoMember(1)]
        public List<ProItemInfo> AttchmentList { get; set; } = new List<ProItemInfo>();

        /// <summary>
        /// BinContent has no initialiser, so it stays null unless a value was set or decoded.
        /// BinContentType travels alongside it as an int.
        /// </summary>
        [ProtoMember(2)]
        public byte[] BinContent { get; set; }

        [ProtoMember(3)]
        public int BinContentType { get; set; }

        [ProtoMember(4)]
        public string Content { get; set; }

        [ProtoMember(5)]
        public int DeleteType { get; set; }

        [ProtoMember(6)]
        public long DisplayTime { get; set; }

        [ProtoMember(7)]
        public bool HasAttachment { get; set; }

        [ProtoMember(8)]
        public ulong InstanceId { get; set; }

        [ProtoMember(9)]
        public bool IsReaded { get; set; }

        [ProtoMember(10)]
        public int MailType { get; set; }

        [ProtoMember(11)]
        public int PredefineMailId { get; set; }

        [ProtoMember(12)]
        public int Profession { get; set; }

        /// <summary>
        /// ReadedExpiredTime is an int, while the other times in this message are long.
        /// </summary>
        [ProtoMember(13)]
        public int ReadedExpiredTime { get; set; }

        [ProtoMember(14)]
        public string ReciverGameUserId { get; set; }

        [ProtoMember(15)]
        public int SenderAvatarId { get; set; }

        [ProtoMember(16)]
        public string SenderGameUserId { get; set; }

        [ProtoMember(17)]
        public string SenderPlayerName { get; set; }

        [ProtoMember(18)]
        public string SendGuildCodeName { get; set; }

        [ProtoMember(19)]
        public long SendTime { get; set; }

        [ProtoMember(20)]
        public long TimeoutTime { get; set; }

        [ProtoMember(21)]
        public string Title { get; set; }

        [ProtoMember(22)]
        public List<ProFormatStringParamInfo> ContentFormatStrParamList { get; set; } = new List<ProFormatStringParamInfo>();

        [ProtoMember(23)]
        public List<ProFormatStringParamInfo> TitleFormatStrParamList { get; set; } = new List<ProFormatStringParamInfo>();
    }
}

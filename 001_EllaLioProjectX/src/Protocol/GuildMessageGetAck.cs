/*
 * Protobuf-net message returning guild messages: two time values, a uint guild id, an int result,
 * an int version, and a ProGuildMessageInfo list at tag 6.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMessageGetAck
    {
        [ProtoMember(1)]
        public int CacheLastMessageTime { get; set; }

        [ProtoMember(2)]
        public long EarliestGuildMessageTime { get; set; }

        [ProtoMember(3)]
        public uint GuildId { get; set; }

        [ProtoMember(4)]
        public int Result { get; set; }

        [ProtoMember(5)]
        public int Version { get; set; }

        /// <summary>
        /// The list starts empty, so a reply with no messages reads as an empty list, not null.
        /// </summary>
        [ProtoMember(6)]
        public List<ProGuildMessageInfo> MessageList { get; set; } = new List<ProGuildMessageInfo>();
    }
}

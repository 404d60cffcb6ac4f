/*
 * Describes one guild benefit entry: config and content template ids, a SubType, create and expire
 * times, guild and instance ids, items with counts, and an IsReceived flag.
 * ContentFormatStrParamList holds ProFormatStringParamInfo entries, and both lists start empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildBenefitsCommon
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public int ContentTemplateId { get; set; }

        [ProtoMember(3)]
        public long CreateTime { get; set; }

        [ProtoMember(4)]
        public long ExpireTime { get; set; }

        [ProtoMember(5)]
        public uint GuildId { get; set; }

        [ProtoMember(6)]
        public ulong InstanceId { get; set; }

        [ProtoMember(7)]
        public List<ProSimpleItemInfoWithCount> ItemList { get; set; } = new List<ProSimpleItemInfoWithCount>();

        [ProtoMember(8)]
        public int SubType { get; set; }

        [ProtoMember(9)]
        public List<ProFormatStringParamInfo> ContentFormatStrParamList { get; set; } = new List<ProFormatStringParamInfo>();

        [ProtoMember(10)]
        public bool IsReceived { get; set; }
    }
}

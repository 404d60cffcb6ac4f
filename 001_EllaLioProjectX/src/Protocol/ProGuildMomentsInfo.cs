/*
 * Describes one guild moments entry: create and expire times, a summary flag, a sequence id, type
 * and subtype ids, and two separate format parameter lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildMomentsInfo
    {
        [ProtoMember(1)]
        public long CreateTime { get; set; }

        /// <summary>
        /// CreateTime and ExpireTime are independent longs; nothing here requires the expiry to
        /// come after creation.
        /// </summary>
        [ProtoMember(2)]
        public long ExpireTime { get; set; }

        [ProtoMember(3)]
        public bool IsShowInSummary { get; set; }

        [ProtoMember(4)]
        public uint SeqId { get; set; }

        [ProtoMember(5)]
        public int SubTypeId { get; set; }

        [ProtoMember(6)]
        public int TypeId { get; set; }

        /// <summary>
        /// Both parameter lists start empty and are filled independently, one from field 7 and one
        /// from field 8.
        /// </summary>
        [ProtoMember(7)]
        public List<ProFormatStringParamInfo> BriefFormatStrParamList { get; set; } = new List<ProFormatStringParamInfo>();

        [ProtoMember(8)]
        public List<ProFormatStringParamInfo> ContentFormatStrParamList { get; set; } = new List<ProFormatStringParamInfo>();
    }
}

/*
 * Carries one staffing log entry: type, string template id, format parameters and a time.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildStaffingLogInfo
    {
        [ProtoMember(1)]
        public int Type { get; set; }

        [ProtoMember(2)]
        public int StringTemplateId { get; set; }

        /// <summary>
        /// Starts empty; parameters are added in wire order.
        /// </summary>
        [ProtoMember(3)]
        public List<ProFormatStringParamInfo> FormatStrParamList { get; set; } = new List<ProFormatStringParamInfo>();

        [ProtoMember(4)]
        public long Time { get; set; }
    }
}

/*
 * Carries one log entry as a list of format parameters plus creation time, log type, sequence id
 * and solar system.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildFlagShipOptLogInfo
    {
        /// <summary>
        /// Starts empty, so an entry with no parameters decodes to an empty list.
        /// </summary>
        [ProtoMember(1)]
        public List<ProFormatStringParamInfo> Content { get; set; } = new List<ProFormatStringParamInfo>();

        [ProtoMember(2)]
        public long CreateTime { get; set; }

        [ProtoMember(3)]
        public int LogType { get; set; }

        /// <summary>
        /// A uint sequence value, so it cannot go negative.
        /// </summary>
        [ProtoMember(4)]
        public uint SeqId { get; set; }

        [ProtoMember(5)]
        public int SolarSystemId { get; set; }
    }
}

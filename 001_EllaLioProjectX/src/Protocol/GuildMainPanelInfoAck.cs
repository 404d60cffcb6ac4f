/*
 * Protobuf reply for the guild main panel: a result code, basic, dynamic and simple runtime info
 * records, a moments brief info list and two signed version numbers.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMainPanelInfoAck
    {
        [ProtoMember(1)]
        public int GuildMessageBoardInfoVersion { get; set; }

        /// <summary>
        /// Starts empty, so a reply with no moments reads back as an empty list.
        /// </summary>
        [ProtoMember(2)]
        public List<ProGuildMomentsInfo> GuildMomentsBriefInfoList { get; set; } = new List<ProGuildMomentsInfo>();

        [ProtoMember(3)]
        public int MomentsBriefInfoVersion { get; set; }

        [ProtoMember(4)]
        public int Result { get; set; }

        [ProtoMember(5)]
        public ProGuildBasicInfo BasicInfo { get; set; }

        [ProtoMember(6)]
        public ProGuildDynamicInfo DynamicInfo { get; set; }

        [ProtoMember(7)]
        public ProGuildSimpleRuntimeInfo SimpleRuntimeInfo { get; set; }
    }
}

/*
 * Protobuf request with a guild id and three version numbers: basic and simple runtime info as
 * ushort, moments brief info as uint.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMainPanelInfoReq
    {
        [ProtoMember(1)]
        public ushort BasicInfoVersion { get; set; }

        [ProtoMember(2)]
        public uint GuildId { get; set; }

        [ProtoMember(3)]
        public uint MomentsBriefInfoVersion { get; set; }

        [ProtoMember(4)]
        public ushort SimpleRuntimeInfoVersion { get; set; }
    }
}

/*
 * Protobuf-net message carrying one uint SettingFlag under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerGuildFleetSettingUpdateReq
    {
        [ProtoMember(1)]
        public uint SettingFlag { get; set; }
    }
}

/*
 * Same layout as PlayerGuildFleetSettingAck: an int Result at tag 1 and a uint SettingFlag at tag
 * 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerGuildFleetSettingUpdateAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public uint SettingFlag { get; set; }
    }
}

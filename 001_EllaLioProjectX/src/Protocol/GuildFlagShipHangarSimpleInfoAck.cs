/*
 * Protobuf reply carrying a flagship count and a hangar slot count as tags 1 and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarSimpleInfoAck
    {
        [ProtoMember(1)]
        public int FlagShipCount { get; set; }

        [ProtoMember(2)]
        public int HangarSlotCount { get; set; }
    }
}

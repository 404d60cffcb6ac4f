/*
 * Protobuf reply with an instance id, a result code and a fuel supplement info list; the list
 * starts empty, so no entries read back as empty, not null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarShipSupplementFuelAck
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public List<ProGuildFlagShipHangarShipSupplementFuelInfo> HangarShipSupplementFuelInfoList { get; set; } = new List<ProGuildFlagShipHangarShipSupplementFuelInfo>();
    }
}

/*
 * Protobuf request with a list of hangar ship fuel supplement infos and an instance id; the list
 * is tag 1, the id tag 2.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarShipSupplementFuelReq
    {
        [ProtoMember(1)]
        public List<ProGuildFlagShipHangarShipSupplementFuelInfo> HangarShipSupplementFuelInfoList { get; set; } = new List<ProGuildFlagShipHangarShipSupplementFuelInfo>();

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }
    }
}

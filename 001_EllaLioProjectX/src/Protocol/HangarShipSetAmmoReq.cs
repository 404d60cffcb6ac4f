/*
 * Protobuf-net contract pairing a hangar ship index with a list of ShipSetAmmoInfo entries, which
 * is empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipSetAmmoReq
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(2)]
        public List<ShipSetAmmoInfo> SetAmmoReqInfoList { get; set; } = new List<ShipSetAmmoInfo>();
    }
}

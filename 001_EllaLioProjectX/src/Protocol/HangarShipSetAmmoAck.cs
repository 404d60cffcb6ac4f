/*
 * Protobuf-net contract with a ship index, a result code and two lists, removed ammo infos and
 * ShipSetAmmoInfo entries, each initialized empty so that absent fields read as empty lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipSetAmmoAck
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public List<ProAmmoStoreItemInfo> RemoveAmmoInfoList { get; set; } = new List<ProAmmoStoreItemInfo>();

        [ProtoMember(4)]
        public List<ShipSetAmmoInfo> SetAmmoReqInfoList { get; set; } = new List<ShipSetAmmoInfo>();
    }
}

/*
 * Protobuf-net message returning an int result, a hangar index, the ship's item index and ulong
 * instance id, two ProStoreItemTransformInfo lists, and a ProAmmoStoreItemInfo list at tag 7.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarPackShipAck
    {
        [ProtoMember(1)]
        public int HangarIndex { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        /// <summary>
        /// Each of the three lists starts empty, so any list whose tag is absent decodes to zero
        /// items rather than null.
        /// </summary>
        [ProtoMember(3)]
        public List<ProStoreItemTransformInfo> ShipEquips { get; set; } = new List<ProStoreItemTransformInfo>();

        [ProtoMember(4)]
        public int ShipItemIndex { get; set; }

        [ProtoMember(5)]
        public ulong ShipItemInsId { get; set; }

        [ProtoMember(6)]
        public List<ProStoreItemTransformInfo> ShipStoreItems { get; set; } = new List<ProStoreItemTransformInfo>();

        [ProtoMember(7)]
        public List<ProAmmoStoreItemInfo> AmmoInfoList { get; set; } = new List<ProAmmoStoreItemInfo>();
    }
}

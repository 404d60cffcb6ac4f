/*
 * Reports a change to a ship's store in three variants, plain, bound and freezing, each with its
 * own item snapshot and int change value; variants not sent stay null and 0.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProShipStoreItemUpdateInfo
    {
        [ProtoMember(1)]
        public int BindItemChangeValue { get; set; }

        [ProtoMember(2)]
        public int ChangeValue { get; set; }

        [ProtoMember(3)]
        public int FreezingItemChangeValue { get; set; }

        [ProtoMember(4)]
        public ProShipStoreItemInfo ShipBindItem { get; set; }

        [ProtoMember(5)]
        public ProShipStoreItemInfo ShipFreezingItem { get; set; }

        [ProtoMember(6)]
        public ProShipStoreItemInfo ShipItem { get; set; }
    }
}

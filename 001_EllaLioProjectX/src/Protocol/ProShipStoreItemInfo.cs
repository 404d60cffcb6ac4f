/*
 * One item in a ship's store at StoreIndex, with its item data and a freezing flag.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProShipStoreItemInfo
    {
        [ProtoMember(1)]
        public bool IsFreezing { get; set; }

        [ProtoMember(2)]
        public ProItemInfo ItemInfo { get; set; }

        [ProtoMember(3)]
        public int StoreIndex { get; set; }
    }
}

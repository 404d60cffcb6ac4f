/*
 * Holds a lost item with its count, a flag for ship store items, and the lost bind money as a
 * double.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLostItemInfo
    {
        [ProtoMember(1)]
        public bool IsShipStoreItem { get; set; }

        [ProtoMember(2)]
        public ProSimpleItemInfoWithCount Item { get; set; }

        [ProtoMember(3)]
        public double LostBindMoney { get; set; }
    }
}

/*
 * Pairs one lost item with its compensation state: donator name and type, an int status, a long
 * compensation time and the item details.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLostItem
    {
        [ProtoMember(1)]
        public string CompensationDonatorName { get; set; }

        [ProtoMember(2)]
        public int CompensationDonatorType { get; set; }

        [ProtoMember(3)]
        public int CompensationStatus { get; set; }

        [ProtoMember(4)]
        public long CompensationTime { get; set; }

        [ProtoMember(5)]
        public ProLostItemInfo Item { get; set; }
    }
}

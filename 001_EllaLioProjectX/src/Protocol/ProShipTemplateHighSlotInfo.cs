/*
 * One high slot in a ship template: the item id and type fitted there and the ammo item id and
 * type for it.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProShipTemplateHighSlotInfo
    {
        [ProtoMember(1)]
        public int AmmoItemId { get; set; }

        [ProtoMember(2)]
        public int AmmoItemType { get; set; }

        [ProtoMember(3)]
        public int ItemId { get; set; }

        [ProtoMember(4)]
        public int ItemType { get; set; }
    }
}

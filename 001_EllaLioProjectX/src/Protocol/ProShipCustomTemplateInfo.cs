/*
 * A saved ship fitting template: index, name, ship config and whether it can be deleted. High
 * slots carry ProShipTemplateHighSlotInfo entries with ammo, while middle and low slots are plain
 * int lists; all three start empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProShipCustomTemplateInfo
    {
        [ProtoMember(1)]
        public bool CanBeDelete { get; set; }

        [ProtoMember(2)]
        public int Index { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public int ShipConfId { get; set; }

        [ProtoMember(5)]
        public List<ProShipTemplateHighSlotInfo> HighSlot { get; set; } = new List<ProShipTemplateHighSlotInfo>();

        [ProtoMember(6)]
        public List<int> LowSlot { get; set; } = new List<int>();

        [ProtoMember(7)]
        public List<int> MiddleSlot { get; set; } = new List<int>();
    }
}

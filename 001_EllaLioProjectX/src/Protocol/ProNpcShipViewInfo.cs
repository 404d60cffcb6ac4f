/*
 * Describes how an NPC ship appears: creation effect, monster config id and level, ship name, and
 * armor, shield and energy as floats. It also lists static and dynamic buffs and holds the captain
 * properties and the master ship's object id.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProNpcShipViewInfo
    {
        [ProtoMember(1)]
        public int CreateEffectType { get; set; }

        [ProtoMember(2)]
        public int NpcMonsterConfId { get; set; }

        [ProtoMember(3)]
        public int MonsterLevel { get; set; }

        [ProtoMember(4)]
        public string ShipName { get; set; }

        [ProtoMember(5)]
        public float Armor { get; set; }

        [ProtoMember(6)]
        public float Shield { get; set; }

        [ProtoMember(7)]
        public float Energy { get; set; }

        /// <summary>
        /// Static buffs are plain int ids, while dynamic buffs carry full ProBufInfo entries. Both
        /// lists start empty.
        /// </summary>
        [ProtoMember(8)]
        public List<int> StaticBufList { get; set; } = new List<int>();

        [ProtoMember(9)]
        public List<ProBufInfo> DynamicBufList { get; set; } = new List<ProBufInfo>();

        [ProtoMember(10)]
        public ProCaptainBasicPropertiesInfo CaptainProperties { get; set; }

        /// <summary>
        /// The ship this one belongs to (a wing ship's master); 0 for none.
        /// </summary>
        [ProtoMember(11)]
        public uint MasterShipObjId { get; set; }
    }
}

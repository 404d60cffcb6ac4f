/*
 * Protobuf notification pairing one property id with that property's values for several
 * categories: a list of 64-bit values under tag 2 and single 64-bit values under tags 3 to 6.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GMClientPropertiesValueNtf
    {
        [ProtoMember(1)]
        public int PropertyId { get; set; }

        /// <summary>
        /// Repeated field, initialized empty so a newly built message never holds null here.
        /// </summary>
        [ProtoMember(2)]
        public List<long> PropertyValueForHightSlot { get; set; } = new List<long>();

        [ProtoMember(3)]
        public long PropertyValueForNormalAttack { get; set; }

        [ProtoMember(4)]
        public long PropertyValueForPlayer { get; set; }

        [ProtoMember(5)]
        public long PropertyValueForSuperWeapon { get; set; }

        [ProtoMember(6)]
        public long PropertyValueForTacticalEquip { get; set; }
    }
}

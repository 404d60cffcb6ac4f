/*
 * Basic properties: a free count and four basic values for attack, defence, drive and electron,
 * with a Version.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerPropertiesNtf
    {
        [ProtoMember(1)]
        public int FreeBasicProperties { get; set; }

        /// <summary>
        /// Version is tag 2, between the free count and the four values, so tag order does not
        /// follow the order of meaning.
        /// </summary>
        [ProtoMember(2)]
        public int Version { get; set; }

        [ProtoMember(3)]
        public int PropertiesBasicAttack { get; set; }

        [ProtoMember(4)]
        public int PropertiesBasicDefence { get; set; }

        [ProtoMember(5)]
        public int PropertiesBasicDrive { get; set; }

        [ProtoMember(6)]
        public int PropertiesBasicElectron { get; set; }
    }
}

/*
 * Chip schemes of the character: a current scheme index, a Version, and the list of
 * ProCharChipSchemeInfo records.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerChipNtf
    {
        [ProtoMember(1)]
        public int CurrSchemeIndex { get; set; }

        [ProtoMember(2)]
        public int Version { get; set; }

        [ProtoMember(3)]
        public List<ProCharChipSchemeInfo> ChipSchemeList { get; set; } = new List<ProCharChipSchemeInfo>();
    }
}

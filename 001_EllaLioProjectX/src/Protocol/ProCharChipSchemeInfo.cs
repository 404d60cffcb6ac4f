/*
 * Protobuf-net message holding a list of ProCharChipSlotInfo (empty by default), an int Index and
 * a bool UnLock at tags 1 to 3.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProCharChipSchemeInfo
    {
        [ProtoMember(1)]
        public List<ProCharChipSlotInfo> ChipSlotList { get; set; } = new List<ProCharChipSlotInfo>();

        [ProtoMember(2)]
        public int Index { get; set; }

        [ProtoMember(3)]
        public bool UnLock { get; set; }
    }
}

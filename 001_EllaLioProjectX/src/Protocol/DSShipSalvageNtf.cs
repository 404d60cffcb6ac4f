/*
 * Count of daily ship salvages used, plus a Version number.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSShipSalvageNtf
    {
        [ProtoMember(1)]
        public int UsedDailyShipSalvageCount { get; set; }

        [ProtoMember(2)]
        public int Version { get; set; }
    }
}

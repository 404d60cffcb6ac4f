/*
 * Wraps one hangar info message for the mother ship, null if absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSMotherShipHangarNtf
    {
        [ProtoMember(1)]
        public ProDSShipHangarInfo HangarInfo { get; set; }
    }
}

/*
 * Reports a failed teleport with an int Reason code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FlagShipTeleportFailNtf
    {
        [ProtoMember(1)]
        public int Reason { get; set; }
    }
}

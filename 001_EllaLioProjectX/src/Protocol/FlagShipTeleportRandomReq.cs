/*
 * Requests a teleport to a destination solar system, given by id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FlagShipTeleportRandomReq
    {
        [ProtoMember(1)]
        public int DestSolarSystemId { get; set; }
    }
}

/*
 * Protobuf request with a fleet id, one unsigned fleet position id and a game user id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetTransferPositionReq
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }

        [ProtoMember(2)]
        public uint FleetPositionId { get; set; }

        [ProtoMember(3)]
        public string GameUserId { get; set; }
    }
}

/*
 * Describes one teleport tunnel: instance id, solar system, distance, two flags, a scene config id
 * and a guild code name.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildTeleportTunnelInfo
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }

        [ProtoMember(3)]
        public float TeleportDistance { get; set; }

        /// <summary>
        /// IsCreatedByFlagShip sits beside FlagShipSceneConfId and FlagShipGuildCodeName; nothing
        /// here clears those when the flag is false.
        /// </summary>
        [ProtoMember(4)]
        public bool IsCreatedByFlagShip { get; set; }

        /// <summary>
        /// An independent bool sent as field 5.
        /// </summary>
        [ProtoMember(5)]
        public bool IsLimitedByAntiTeleport { get; set; }

        [ProtoMember(6)]
        public int FlagShipSceneConfId { get; set; }

        [ProtoMember(7)]
        public string FlagShipGuildCodeName { get; set; }
    }
}

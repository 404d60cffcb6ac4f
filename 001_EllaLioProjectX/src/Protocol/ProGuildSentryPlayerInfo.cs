/*
 * Carries a ship id, an int threat value and a user id string for one sentry entry.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildSentryPlayerInfo
    {
        [ProtoMember(1)]
        public int ShipId { get; set; }

        [ProtoMember(2)]
        public int ThreatValue { get; set; }

        /// <summary>
        /// The name is used as written, with a lowercase i.
        /// </summary>
        [ProtoMember(3)]
        public string GameUserid { get; set; }
    }
}

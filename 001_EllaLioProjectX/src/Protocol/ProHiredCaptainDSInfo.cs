/*
 * Wraps a hired captain record with an int version.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProHiredCaptainDSInfo
    {
        /// <summary>
        /// Nested record; stays null when field 1 is absent.
        /// </summary>
        [ProtoMember(1)]
        public ProHiredCaptainInfo CaptainInfo { get; set; }

        [ProtoMember(2)]
        public int Version { get; set; }
    }
}

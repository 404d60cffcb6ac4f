/*
 * Splits a hired captain into a static part and a dynamic part, each a nested message.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProHiredCaptainInfo
    {
        [ProtoMember(1)]
        public ProHiredCaptainStaticInfo StaticInfo { get; set; }

        /// <summary>
        /// The name is used as written; it stays null when field 2 is absent.
        /// </summary>
        [ProtoMember(2)]
        public ProHiredCaptainDynmicInfo DynmicInfo { get; set; }
    }
}

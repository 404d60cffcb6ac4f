/*
 * Carries one ProSignalInfo, the element type of the signal lists in DSSignalInfoNtf.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class EmergencySignalAddNtf
    {
        [ProtoMember(1)]
        public ProSignalInfo Signal { get; set; }
    }
}

/*
 * Driving license notification with one field, a Version number at tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerDrivingLicenseInfoNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}

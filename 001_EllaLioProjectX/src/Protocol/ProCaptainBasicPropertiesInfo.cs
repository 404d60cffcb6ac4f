using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// A ship captain's basic properties, and the driving licence the ship needs with the
    /// captain's level in it.
    /// </summary>
    [ProtoContract]
    public class ProCaptainBasicPropertiesInfo
    {
        [ProtoMember(1)]
        public int Attack { get; set; }

        [ProtoMember(2)]
        public int Defence { get; set; }

        [ProtoMember(3)]
        public int Electron { get; set; }

        [ProtoMember(4)]
        public int Drive { get; set; }

        [ProtoMember(5)]
        public int DrivingLicenseId { get; set; }

        [ProtoMember(6)]
        public int DrivingLicenseLevel { get; set; }
    }
}

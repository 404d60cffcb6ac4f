using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Request for the gift package list, sending an int Version.
    /// </summary>
    [ProtoContract]
    public class RechargeGiftPackageListReq
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}

/*
 * Request naming the GiftPackageId to buy.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class RechargeGiftPackageBuyReq
    {
        [ProtoMember(1)]
        public int GiftPackageId { get; set; }
    }
}

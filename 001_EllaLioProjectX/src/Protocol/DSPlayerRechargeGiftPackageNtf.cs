/*
 * Recharge gift package records plus a Version, which here is a long, unlike the int Version of
 * most DS messages.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerRechargeGiftPackageNtf
    {
        [ProtoMember(1)]
        public List<ProRechargeGiftPackage> RechargeGiftPackageList { get; set; } = new List<ProRechargeGiftPackage>();

        [ProtoMember(2)]
        public long Version { get; set; }
    }
}

/*
 * Reply listing gift packages with a Result and an int Version, the same field
 * RechargeGiftPackageListReq sends.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class RechargeGiftPackageListAck
    {
        /// <summary>
        /// GiftPackageList starts empty, so an empty reply reads as an empty list, not null.
        /// </summary>
        [ProtoMember(1)]
        public List<ProRechargeGiftPackage> GiftPackageList { get; set; } = new List<ProRechargeGiftPackage>();

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public int Version { get; set; }
    }
}

/*
 * Protobuf request naming a benefit instance id and listing items with counts; the item list
 * starts empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBenefitsReceiveReq
    {
        [ProtoMember(1)]
        public ulong BenefitsInstanceId { get; set; }

        [ProtoMember(2)]
        public List<ProSimpleItemInfoWithCount> ItemList { get; set; } = new List<ProSimpleItemInfoWithCount>();
    }
}

/*
 * Protobuf acknowledgement returning an integer result, the list of loss compensations, empty by
 * default, and an integer list version; the matching list request carries no version.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationListAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProLossCompensation> CompensationList { get; set; } = new List<ProLossCompensation>();

        [ProtoMember(3)]
        public int ListVersion { get; set; }
    }
}

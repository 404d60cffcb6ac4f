/*
 * Returns a Result code and a list of alliance basic-info entries; the list starts empty rather
 * than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceSimpleInfoGetAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProAllianceBasicInfo> AllianceBasicInfoList { get; set; } = new List<ProAllianceBasicInfo>();
    }
}

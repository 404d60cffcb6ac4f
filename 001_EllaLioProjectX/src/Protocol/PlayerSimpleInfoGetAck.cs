/*
 * Protobuf-net message with an int Result at tag 1 and a list of ProPlayerSimplestInfo at tag 2,
 * empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerSimpleInfoGetAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProPlayerSimplestInfo> PlayerInfoList { get; set; } = new List<ProPlayerSimplestInfo>();
    }
}

/*
 * Protobuf-net contract with a captain instance id, a feats book item index, a result code and a
 * list of addition feats that is empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HiredCaptainLearnFeatsBookAck
    {
        [ProtoMember(1)]
        public List<ProIdLevelInfo> AdditionFeats { get; set; } = new List<ProIdLevelInfo>();

        [ProtoMember(2)]
        public ulong CaptainInstanceId { get; set; }

        [ProtoMember(3)]
        public int FeatsBookItemIndex { get; set; }

        [ProtoMember(4)]
        public int Result { get; set; }
    }
}

/*
 * Protobuf-net contract with a captain instance id, a result code and a list of store item updates
 * that is initialized empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HiredCaptainRetireAck
    {
        [ProtoMember(1)]
        public ulong CaptainInstanceId { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public List<ProStoreItemUpdateInfo> UpdateItemList { get; set; } = new List<ProStoreItemUpdateInfo>();
    }
}

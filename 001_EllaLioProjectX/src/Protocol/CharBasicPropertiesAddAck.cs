/*
 * Repeats the CountList and PropertiesIdList tags of CharBasicPropertiesAddReq, then adds a Result
 * code at tag 3.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharBasicPropertiesAddAck
    {
        [ProtoMember(1)]
        public List<int> CountList { get; set; } = new List<int>();

        [ProtoMember(2)]
        public List<int> PropertiesIdList { get; set; } = new List<int>();

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}

/*
 * Defines a protobuf contract message whose only member, a required MessageId, starts at a fixed
 * default that callers or deserialization may overwrite.
 */
using System;

namespace EllaLio.LibClient
{
    [ProtoBuf.ProtoContractAttribute(Name = @"CCMSGConnectionFailure")]
    [Serializable]
    public class CCMSGConnectionFailure
    {
        private int _MessageId = 9003;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"MessageId", DataFormat = ProtoBuf.DataFormat.Default)]
        public int MessageId
        {
            get { return _MessageId; }
            set { _MessageId = value; }
        }
    }
}

/*
 * A protobuf contract message holding one required integer, MessageId, whose field starts at its
 * own fixed default unless set otherwise.
 */
using System;

namespace EllaLio.LibClient
{
    [ProtoBuf.ProtoContractAttribute(Name = @"CCMSGConnectionReady")]
    [Serializable]
    public class CCMSGConnectionReady
    {
        private int _MessageId = 9001;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"MessageId", DataFormat = ProtoBuf.DataFormat.Default)]
        public int MessageId
        {
            get { return _MessageId; }
            set { _MessageId = value; }
        }
    }
}

/*
 * The local message Connection queues when an established connection is closed by the peer or by
 * Disconnect.
 */
using System;

namespace EllaLio.LibClient
{
    [ProtoBuf.ProtoContractAttribute(Name = @"CCMSGConnectionBreak")]
    [Serializable]
    public class CCMSGConnectionBreak
    {
        /// <summary>
        /// 9002 is LocalMsgId.CCMSGConnectionBreak; IsRequired writes it even though it is the
        /// default.
        /// </summary>
        private int _MessageId = 9002;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"MessageId", DataFormat = ProtoBuf.DataFormat.Default)]
        public int MessageId
        {
            get { return _MessageId; }
            set { _MessageId = value; }
        }
    }
}

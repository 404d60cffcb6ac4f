/*
 * The local message Connection queues when a send on an established connection throws.
 */
using System;

namespace EllaLio.LibClient
{
    [ProtoBuf.ProtoContractAttribute(Name = @"CCMSGConnectionSendFailure")]
    [Serializable]
    public class CCMSGConnectionSendFailure
    {
        /// <summary>
        /// 9004 is LocalMsgId.CCMSGConnectionSendFailure; IsRequired writes it even though it is
        /// the default.
        /// </summary>
        private int _MessageId = 9004;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"MessageId", DataFormat = ProtoBuf.DataFormat.Default)]
        public int MessageId
        {
            get { return _MessageId; }
            set { _MessageId = value; }
        }
    }
}

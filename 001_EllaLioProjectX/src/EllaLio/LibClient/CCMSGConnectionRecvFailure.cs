/*
 * The local message Connection queues when receiving or decoding on an established connection
 * fails.
 */
using System;

namespace EllaLio.LibClient
{
    [ProtoBuf.ProtoContractAttribute(Name = @"CCMSGConnectionRecvFailure")]
    [Serializable]
    public class CCMSGConnectionRecvFailure
    {
        /// <summary>
        /// 9005 is LocalMsgId.CCMSGConnectionRecvFailure; IsRequired writes it even though it is
        /// the default.
        /// </summary>
        private int _MessageId = 9005;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"MessageId", DataFormat = ProtoBuf.DataFormat.Default)]
        public int MessageId
        {
            get { return _MessageId; }
            set { _MessageId = value; }
        }
    }
}

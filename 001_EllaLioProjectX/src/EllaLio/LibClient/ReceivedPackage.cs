using System;

namespace EllaLio.LibClient
{
    /// <summary>
    /// A package taken off the connection: either the decoded message, or the body still to be
    /// decoded (when decoding waits for Tick). Connection events carry their CCMSG object and, for
    /// failures, the error text. ReceivedTime: when the receive thread took it (local time).
    /// </summary>
    public class ReceivedPackage
    {
        public int MsgId;
        public object Msg;
        public byte[] Body;
        public string ErrorInfo;
        public DateTime ReceivedTime;
    }
}

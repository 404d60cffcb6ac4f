/*
 * Ids for locally raised connection events, fixed at 9001 to 9005; send and receive failures have
 * separate ids.
 */
namespace EllaLio.LibClient
{
    public enum LocalMsgId
    {
        CCMSGConnectionReady = 9001,
        ///
        /// CCMSGConnectionBreak消息数据是CCMSGConnectionBreak，客户端应用层可能需要监听此消息
        /// 
        CCMSGConnectionBreak = 9002,
        ///
        /// CCMSGConnectionFailure消息数据是CCMSGConnectionFailure
        /// 
        CCMSGConnectionFailure = 9003,
        CCMSGConnectionSendFailure = 9004,
        CCMSGConnectionRecvFailure = 9005,
    }
}

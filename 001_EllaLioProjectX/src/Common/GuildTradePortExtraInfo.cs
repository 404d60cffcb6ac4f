/*
 * Extra state of a guild trade port in one solar system: the current purchase order, the cargo
 * order heading to it, and a log list that starts empty.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildTradePortExtraInfo
    {
        public GuildTradePortExtraInfo()
        {
            m_logList = new List<GuildTradePurchaseOrderTransportLogInfo>();
        }
        public int m_solarSystemId;
        public ulong m_purchaseInstanceId; // 当前采购单
        public ulong m_outGoingTransportInstanceId; // 正在运往这个贸易港的货物订单

        public List<GuildTradePurchaseOrderTransportLogInfo> m_logList; // 采购单/货物订单日志
    }
}

/*
 * One entry in a guild flagship operation log: sequence number, log type, star system, format
 * parameters for its text and creation time.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildFlagShipOptLogInfo
    {
        public uint m_seqId;                    // 序号Id
        public ConfigData.GuildFlagShipOptLogType m_type; //操作Log类型, GuildFlagShipOptLogType			
        public int m_solarSystemId;             // 旗舰操作发生在哪个星团			
        public List<ConfigData.FormatStringParamInfo> m_contentFormatStrParamList; // 变长的替换文本列表			
        public DateTime m_createTime = default(DateTime);        // 服务器创建时间

        public GuildFlagShipOptLogInfo()
        {
            m_contentFormatStrParamList = new List<ConfigData.FormatStringParamInfo>();
            // A new entry has an empty parameter list and DateTime.MinValue as its creation time.
            m_createTime = DateTime.MinValue;
        }
    }
}

/*
 * Describes one guild moments entry: a sequence id, a type and sub type id, parameter lists for
 * the brief and full text, create and expire times, and a summary flag.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildMomentsInfo
    {
        public GuildMomentsInfo()
        {
            // Both parameter lists start empty, so a new entry can be filled without a null check.
            m_briefFormatStrParamList = new List<FormatStringParamInfo>();
            m_contentFormatStrParamList = new List<FormatStringParamInfo>();
            m_createTime = DateTime.MinValue; // CreateTime和ExpireTime在客户端会用来做排序，两个值不能一样，所以这么默认
            m_expireTime = DateTime.MaxValue;
        }
        public uint m_seqId;
        public GuildMomentsType m_type;
        public int m_subTypeId;
        public List<FormatStringParamInfo> m_briefFormatStrParamList;
        public List<FormatStringParamInfo> m_contentFormatStrParamList;
        public DateTime m_createTime;
        public DateTime m_expireTime;
        public bool m_isShowInSummary;
    }
}

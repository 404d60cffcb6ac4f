/*
 * Guild supply records come in three kinds that share one base: common ones with a text template,
 * information-point ones with a threshold, and sovereignty ones. The base holds identity, owning
 * guild, type and subtype, life span, the items to hand out and the game user ids that have
 * already received them, and it creates both lists empty. Each derived constructor runs after the
 * base one and stamps its own m_type. The information-point and sovereignty kinds also set the
 * subtype to NotAvailable.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 军团补给信息，多继承分支之祖基类
    /// </summary>
    [Serializable]
    public class GuildBenefitsInfoBase
    {
        public ulong m_instanceId;
        public uint m_guildId;
        public ConfigData.GuildBenefitsType m_type;
        public ConfigData.GuildBenefitsSubType m_subType;
        public DateTime m_createTime;
        public DateTime m_expireTime;
        public List<SimpleItemInfoWithCount> m_itemList;
        /// <summary>
        /// This is a list, not a set: lookups are linear and this class does not reject duplicates.
        /// </summary>
        public List<string> m_receivedGameUserIdList;

        public int m_configId; // 军团补给表中的ID

        public GuildBenefitsInfoBase()
        {
            m_itemList = new List<SimpleItemInfoWithCount>();
            m_receivedGameUserIdList = new List<string>();
        }
    }

    /// <summary>
    ///  军团普通补给信息，继承自军团补给信息
    /// </summary>
    public class GuildCommonBenefitsInfo : GuildBenefitsInfoBase
    {
        public int m_textTemplateId;
        public List<ConfigData.FormatStringParamInfo> m_textTemplateParamList;

        public GuildCommonBenefitsInfo()
        {
            m_textTemplateParamList = new List<ConfigData.FormatStringParamInfo>();
            // The common kind leaves m_subType at its default enum value, unlike the other two
            // kinds.
            m_type = ConfigData.GuildBenefitsType.GuildBenefitsType_Common;
        }
    }

    /// <summary>
    ///  军团信息点补给信息 ，继承自军团补给信息
    /// </summary>
    public class GuildInformationPointBenefitsInfo : GuildBenefitsInfoBase
    {
        public int m_informationPointThresholdValue;

        public GuildInformationPointBenefitsInfo()
        {
            m_type = ConfigData.GuildBenefitsType.GuildBenefitsType_InformationPoint;
            m_subType = ConfigData.GuildBenefitsSubType.GuildBenefitsSubType_NotAvailable;
        }
    }

    /// <summary>
    /// 军团领地计酬补给信息，继承自军团补给信息基类
    /// </summary>
    public class GuildSovereigntyBenefitsInfo : GuildBenefitsInfoBase
    {
        public GuildSovereigntyBenefitsInfo()
        {
            m_type = ConfigData.GuildBenefitsType.GuildBenefitsType_Sovereignty;
            m_subType = ConfigData.GuildBenefitsSubType.GuildBenefitsSubType_NotAvailable;
        }
    }
}

using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// These handle server notices and acks on basic guild data. currTime is the server's time, not
    /// the local clock.
    /// </summary>
    public interface IGuildBasicLogicClient : IGuildBasicLogicBase
    {

        /// <summary>
        /// 军团修改基础信息ntf
        /// </summary>
        /// <param name="languageType"></param>
        /// <param name="joinPolicy"></param>
        /// <param name="manifesto"></param>
        /// <param name="announcement"></param>
        /// <param name="currTime">当前服务器时间</param>
        void OnGuildChangeBasicInfoNtf(GuildAllianceLanguageType languageType,
                GuildJoinPolicy joinPolicy, string manifesto, string announcement,
                DateTime currTime);

        /// <summary>
        /// 军团修改Name Code
        /// </summary>
        void OnGuildChangeNameAndCodeNtf(string name, string code);

        /// <summary>
        /// 基地星系id设置
        /// </summary>
        /// <param name="solarSystemId"></param>
        void OnGuildBaseSolarSystemSetAck(int solarSystemId, int stationId);

        /// <summary>
        /// A logo update arrives whole as one GuildLogoInfo. The dismiss end time below is a long,
        /// unlike the DateTime used elsewhere in this interface.
        /// </summary>
        void OnGuildLogoInfoNtf(GuildLogoInfo logo);

        /// <summary>
        /// 设置解散军团结束时间
        /// </summary>
        /// <param name="dismissEndTime"></param>
        void OnSetDismissEndTime(long dismissEndTime);
    }
}

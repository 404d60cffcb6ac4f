/*
 * Client-side basic-logic component of a guild that applies server notifications about the guild's
 * basic info. Language, join policy, manifesto, announcement, name and code go through the
 * inherited modify methods. Base location, logo, dismiss end time and whole-info refreshes are
 * written to the guild data container, which DC fetches from the owner on each access.
 */
using System;

namespace EllaLio.ProjectX.Common.Client
{
    [Serializable]
    public class GuildCompBasicLogicClient : GuildCompBasicLogicBase, IGuildCompBasicLogicClient
    {
        protected IGuildClientCompOwner m_owner;

        public GuildCompBasicLogicClient(IGuildClientCompOwner owner) : base(owner)
        {
            m_owner = owner;
        }

        public void OnGuildChangeBasicInfoNtf(EllaLio.ConfigData.GuildAllianceLanguageType languageType, GuildJoinPolicy joinPolicy, string manifesto, string announcement, System.DateTime currTime)
        {
            this.ModifyGuildBasicInfo(languageType, joinPolicy);
            // A null or empty manifesto or announcement leaves the stored text as it was, so a
            // notice that only changes language or join policy keeps both texts.
            if (!string.IsNullOrEmpty(manifesto))
            {
                this.ModifyManifesto(manifesto);
            }
            if (!string.IsNullOrEmpty(announcement))
            {
                this.ModifyAnnouncement(announcement);
            }
            // Stamped after all the modifications, with the time carried by the notification.
            this.m_guildBasicInfoLastModifyTime = currTime;
        }

        public void OnGuildChangeNameAndCodeNtf(string name, string code)
        {
            this.ModifyName(name);
            this.ModifyCodeName(code);
        }

        public void OnGuildBaseSolarSystemSetAck(int solarSystemId, int stationId)
        {
            DC.UpdateGuildBasicInfo(solarSystemId, stationId);
        }

        public void OnGuildLogoInfoNtf(GuildLogoInfo logo)
        {
            DC.UpdateGuildLogoInfo(logo);
        }

        public void OnSetDismissEndTime(long dismissEndTime)
        {
            // dismissEndTime is read as DateTime ticks (100-nanosecond units counted from year 1),
            // not as Unix seconds.
            DC.UpdateGuildBasicInfo(new System.DateTime(dismissEndTime));
        }

        public void UpdateGuildBasicInfo(GuildBasicInfo info)
        {
            DC.UpdateGuildBasicInfo(info);
        }

        protected IGuildDataContainerClient DC
        {
            get
            {
                return m_owner.GetGuildDataContainer();
            }
        }
    }
}

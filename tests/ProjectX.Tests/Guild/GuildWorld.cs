/*
 * Builds a client-side guild state by calling the guild logic block's handlers directly. The
 * config loader first gets its own leader and manager job rows. The block is then initialized and
 * fed a self info notice naming the guild, the member's jobs and one occupied solar system. Tests
 * read the result through LB and Guild, and SetCurrency and SetStore push further state into the
 * same block.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using ProjectX.Tests.ConfigData;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// A player context whose guild logic block is set up as the player info's end sets it up,
    /// then fed the guild replies through the block's own handlers. The config rows the shipped
    /// data lacks (guild jobs, templates, actions) go into the loader's live tables.
    /// </summary>
    class GuildWorld
    {
        /// <summary>
        /// The id the self info notice gives the guild and the solar system the occupied list
        /// holds, kept public so tests can compare against them.
        /// </summary>
        public const uint GuildId = 7;
        public const int HeldSolarSystemId = 101;
        /// <summary>
        /// One context per world; LB and Guild read from it on each access, so they follow whatever
        /// the handlers last set.
        /// </summary>
        public readonly ProjectXPlayerContext Ctx = new ProjectXPlayerContext();

        public LogicBlockGuildClient LB
        {
            get { return Ctx.GetLBGuild(); }
        }

        public GuildClient Guild
        {
            get { return LB.GetSelfGuild(); }
        }

        /// <summary>
        /// jobs may be empty, which sends a job notice with no jobs; duplicates pass through as
        /// given.
        /// </summary>
        public GuildWorld(params GuildJobType[] jobs)
        {
            // The rows below are written into this loader's live job table, keyed by the job
            // type's value.
            ConfigDataLoader = ShippedData.CommonLoader();
            // Leaders may do everything a test asks; managers only produce.
            ConfigDataLoader.GetAllConfigDataGuildJobInfo()[(int)GuildJobType.GuildJobType_Leader] = new ConfigDataGuildJobInfo
            {
                ID = (int)GuildJobType.GuildJobType_Leader,
                PermissionList = new List<GuildPermission>((GuildPermission[])Enum.GetValues(typeof(GuildPermission)))
            };
            // The indexer writes over any row already at that key, so these rows stand whatever
            // the shipped data held.
            ConfigDataLoader.GetAllConfigDataGuildJobInfo()[(int)GuildJobType.GuildJobType_Manager] = new ConfigDataGuildJobInfo
            {
                ID = (int)GuildJobType.GuildJobType_Manager,
                PermissionList = new List<GuildPermission> { GuildPermission.GuildPermission_GuildProductionAdmin }
            };

            // Initialize and PostInitialize run before any handler is called.
            LB.Initialize(Ctx);
            LB.PostInitialize();
            LB.OnGuildSelfInfoNtf(new GuildSelfInfoNtf { BasicInfo = new ProGuildBasicInfo { GuildId = GuildId, Name = "Test Guild" } });
            var jobNtf = new GuildMemberJobUpdateNtf();
            foreach (GuildJobType job in jobs)
            {
                jobNtf.Jobs.Add((int)job);
            }
            LB.OnGuildMemberJobUpdateNtf(jobNtf);
            var occupied = new GuildOccupiedSolarSystemInfoAck();
            occupied.BasicInfoAckList.Add(new GuildSolarSystemBasicInfoAck { SolarSystemId = HeldSolarSystemId, CurrDynamicDataVersion = 1 });
            // The occupied list carries one system at dynamic data version 1, stamped with the
            // current time.
            LB.OnGuildOccupiedSolarSystemInfoAck(occupied, DateTime.Now);
        }

        public ClientConfigDataLoader ConfigDataLoader { get; private set; }

        public void SetCurrency(ulong tradeMoney, ulong informationPoint)
        {
            // Sets trade money and information point together through the block's own update call.
            LB.UpdateGuildCurrency(new GuildCurrencyInfo { m_tradeMoney = tradeMoney, m_informationPoint = informationPoint });
        }

        public void SetStore(params ItemInfo[] items)
        {
            var page = new GuildStoreItemListInfo();
            // All items go on a single page, each with its array position as its store index, so
            // items[0] is index 0; that page is passed as a one-page list.
            for (int i = 0; i < items.Length; i++)
            {
                page.m_itemList.Add(new GuildStoreItemInfo { m_itemInfo = items[i], m_index = i });
            }
            LB.UpdateGuildItemStoreInfo(new List<GuildStoreItemListInfo> { page });
        }
    }
}

using System;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using ProjectX.Tests.Guild;
using Xunit;

namespace ProjectX.Tests.Production
{
    /// <summary>
    /// The character's tech section at the player info init, through the player context against
    /// the stand-in server: the levels the client kept from an earlier login (its cached section)
    /// give way to the server's.
    /// </summary>
    [Collection("GameManager")]
    public class TechSectionTests : IDisposable
    {
        private readonly GuildServerWorld m_world = new GuildServerWorld("engineer", "Ida Marsh");

        public void Dispose() => m_world.Dispose();

        [Fact]
        public void TheInitReplacesTheCachedTechLevelsWithTheServers()
        {
            var character = m_world.Server.Store.FindCharacter(m_world.Ctx.m_gameUserId);
            character.Techs[30001] = 1;
            character.TechVersion++;
            // Hull Plating at level 2 and Reinforced Frames kept from another server's run.
            m_world.Ctx.InitDataSections();
            m_world.Ctx.GetTechDC().AddTech(30001, 2);
            m_world.Ctx.GetTechDC().AddTech(30002, 1);
            m_world.Run(new PlayerInfoInitReqNetTask(false));
            var techs = m_world.Ctx.GetTechDC().GetTechList();
            Assert.Equal("30001:1", string.Join(",", techs.ConvertAll(t => t.ID + ":" + t.Level)));
        }
    }
}

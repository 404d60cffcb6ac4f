using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Social
{
    /// <summary>
    /// README's location link run: UnityHost with --input UnityHost/social-location.input, frame by
    /// frame from the start: the starfield map's solar system detail window sends Beta's location
    /// through the link's channel choice into the local chat, once no channel is ticked (refused),
    /// then with the local channel.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class LocationLinkInputTests
    {
        [Fact]
        public void TheDetailWindowSendsTheSolarSystemsLocationIntoTheLocalChatOnlyWithAChannel()
        {
            using (var run = new StationInputRun("social-location.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                // Issue with no channel ticked was refused by the client with its tip, and one location
                // went out, with the local channel.
                Assert.Contains(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NotSelectAnyChannelWhenSendLink), tips);
                lock (run.ServerLog)
                {
                    Assert.Single(run.ServerLog.FindAll(line => line.Contains("Chat local (Location) \"solar system 1002 at ") && line.EndsWith("-> 0")));
                }
                // The server's broadcast brought it back into the local channel as Beta's location.
                var ctx = (ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext;
                var local = (ctx.GetLBChat() as LogicBlockChatClient).GetChatInfoList(ChatChannel.Local);
                var location = Assert.IsType<ChatContentLocation>(Assert.Single(local.FindAll(info => info is ChatContentLocation)));
                Assert.Equal(1002, location.m_solarSystemId);
                Assert.Equal(ctx.m_gameUserId, location.m_playerInfo.m_gameUserId);
            }
        }
    }
}

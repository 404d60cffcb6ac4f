using EllaLio.ProjectX.Common;
using ProjectX.Tests.Start;
using Xunit;

namespace ProjectX.Tests.Social
{
    /// <summary>
    /// The chat screen as social.input drives it: a message in the local and in the solar system
    /// channel reaches the server and comes back in its broadcast; the empty one is not sent. The
    /// item store's share sends the repair parts' link in the local channel once a channel is
    /// ticked (the Issue before it sends nothing). The team tab, for a player in no team, shows its
    /// notice (a system warning, which the chat row had no case for).
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class ChatTests
    {
        private readonly SocialInputRun m_run = SocialInputRun.Run;

        [Fact]
        public void MessagesInTwoChannelsComeBackInTheServersBroadcastAndTheEmptyOneIsNotSent()
        {
            Assert.True(m_run.InputDone, m_run.Pending);
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("Chat local (Text) \"Hello station\" -> 0"));
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("Chat solar system (Text) \"Hello solar system\" -> 0"));
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("Chat local (Item) \"item StoreItemType_Normal 400101\" -> 0"));
            // The other player's answer (SocialInputRun's second player) is the fourth.
            Assert.Equal(4, m_run.ServerLog.FindAll(line => line.Contains(": Chat ") && line.Contains(" -> ")).Count);
            // The link came back in the broadcast after the texts (no text of its own).
            Assert.Equal(new[] { "Hello station", "Hello Nova", null }, m_run.ChatTexts[ChatChannel.Local]);
            Assert.Equal(new[] { "Hello solar system" }, m_run.ChatTexts[ChatChannel.SolarSystem]);
            Assert.Contains("【提示】你还没有加入队伍", m_run.SystemNotices);
        }
    }
}

using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Framework
{
    [Xunit.Collection("GameManager")]
    public class NetWorkTransactionTaskTests
    {
        // A request answered while it is sent (from the client's own data, as the guild battle
        // reports within their cooldown) leaves nothing to wait for: the UI keeps its input. One
        // that waits blocks the input until its reply ends it.
        [Fact]
        public void OnlyATaskThatStillWaitsBlocksTheUIInput()
        {
            new AnsweringTask(true).Start();
            Assert.True(UIManager.Instance.IsGlobalUIInputEnable());

            var waiting = new AnsweringTask(false);
            waiting.Start();
            Assert.False(UIManager.Instance.IsGlobalUIInputEnable());
            waiting.Stop();
            Assert.True(UIManager.Instance.IsGlobalUIInputEnable());
        }

        private class AnsweringTask : NetWorkTransactionTask
        {
            private readonly bool m_answerWhileSending;

            public AnsweringTask(bool answerWhileSending)
            {
                m_answerWhileSending = answerWhileSending;
            }

            protected override bool StartNetWorking()
            {
                if (m_answerWhileSending)
                {
                    Stop();
                }
                return true;
            }
        }
    }
}

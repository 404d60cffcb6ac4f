using ProjectX.Tests.Start;
using Xunit;

namespace ProjectX.Tests.Social
{
    /// <summary>
    /// The mail screen as social.input opens it from the station menu's mail button: the two
    /// mails a new character finds are listed (on the System tab, then on All again), one is read, deleting it while it holds its
    /// attachment is refused by the client, the other is read and Delete All removes it alone
    /// (the first still holds its attachment), the attachment moves into the item store, and then
    /// the first is deleted and its detail gives way to the list.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class MailTests
    {
        private readonly SocialInputRun m_run = SocialInputRun.Run;

        [Fact]
        public void AMailIsReadItsAttachmentTakenIntoTheItemStoreAndItIsDeleted()
        {
            Assert.True(m_run.InputDone, m_run.Pending);
            Assert.Equal(2, m_run.MailCount);
            // The tabs are one choice: after System, All alone is on and lists both mails again.
            var system = m_run.MailTabs.IndexOf("SystemToggle: 2 mails");
            Assert.True(system >= 0 && m_run.MailTabs.IndexOf("AllToggle: 2 mails", system) > system, string.Join(" | ", m_run.MailTabs));
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("MailSetReadedReq mail 0 -> 0"));
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("item 400101 x5 into the item store (slot 1, now 5)"));
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("MailGetAttachmentReq mail 0 -> 0"));
            // The delete before the attachment was taken sent nothing. Delete All sent both read
            // mails: the server removed the second, kept the first (it held its attachment) and
            // answered 0 with what it removed, so the client's list dropped the second alone.
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("MailSetReadedReq mail 1 -> 0"));
            var removes = m_run.ServerLog.FindAll(line => line.Contains("MailRemoveReq"));
            Assert.Equal(2, removes.Count);
            Assert.EndsWith("MailRemoveReq mails [0,1] -> 0, removed [1]", removes[0]);
            Assert.True(m_run.ServerLog.IndexOf(removes[0]) < m_run.ServerLog.FindIndex(line => line.Contains("MailGetAttachmentReq")));
            // The first's delete after the attachment was taken.
            Assert.EndsWith("MailRemoveReq mails [0] -> 0, removed [0]", removes[1]);
            Assert.True(m_run.ServerLog.FindIndex(line => line.Contains("MailGetAttachmentReq")) < m_run.ServerLog.IndexOf(removes[1]));
            Assert.Equal(0, m_run.MailsLeft);
            Assert.False(m_run.DetailAfterDelete);
        }

        [Fact]
        public void AMailWrittenToTheOtherPlayerFromHisChatHeadReachesHisMailboxAndAnEmptyTitleIsRefused()
        {
            // social.input: his chat head's panel, its mail button, the writing panel's Send with
            // the title emptied (the client's tip, nothing sent), then with a title.
            Assert.True(m_run.InputDone, m_run.Pending);
            var sends = m_run.ServerLog.FindAll(line => line.Contains("MailSendReq"));
            Assert.Single(sends);
            Assert.EndsWith("MailSendReq to Kai Morrow \"Convoy at Beta\" -> 0", sends[0]);
            Assert.Equal(2, m_run.ClientLog.FindAll(line => line.Contains("MailUITask::OnMailSendButtonClick")).Count);
            Assert.Equal(new[] { "Nova Reyes: Convoy at Beta" }, m_run.SecondPlayerNewMails);
        }
    }
}

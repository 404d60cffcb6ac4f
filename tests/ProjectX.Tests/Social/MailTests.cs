using ProjectX.Tests.Start;
using Xunit;

namespace ProjectX.Tests.Social
{
    /// <summary>
    /// The mail screen as social.input opens it from the station menu's mail button: the two
    /// mails a new character finds are listed, one is read, deleting it while it holds its
    /// attachment is refused by the client, its attachment moves into the item store, and then it
    /// is deleted.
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
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("MailSetReadedReq mail 0 -> 0"));
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("item 400101 x5 into the item store (slot 0, now 5)"));
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("MailGetAttachmentReq mail 0 -> 0"));
            // The delete before the attachment was taken sent nothing: one remove, after it.
            var remove = Assert.Single(m_run.ServerLog, line => line.Contains("MailRemoveReq"));
            Assert.EndsWith("MailRemoveReq mails [0] -> 0, removed [0]", remove);
            Assert.True(m_run.ServerLog.FindIndex(line => line.Contains("MailGetAttachmentReq")) < m_run.ServerLog.IndexOf(remove));
            Assert.Equal(1, m_run.MailsLeft);
        }
    }
}

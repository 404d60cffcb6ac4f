/*
 * Client-side stored mail that keeps the player context it was built with and reads the mail info,
 * read flag and send time from the base class's m_readOnlyMailInfo.m_mailInfo.
 */
using System;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBStoredMailClient : LBStoredMail
    {
        private ILBPlayerContext m_playerContext;

        public LBStoredMailClient(StoredMailInfo info, ILBPlayerContext playerCtx)
            : base(info)
        {
            m_playerContext = playerCtx;
        }

        public MailInfo GetMailInfo()
        {
            return m_readOnlyMailInfo.m_mailInfo;
        }

        public bool IsReaded()
        {
            return m_readOnlyMailInfo.m_mailInfo.m_isReaded;
        }

        public DateTime GetMailSendTime()
        {
            return m_readOnlyMailInfo.m_mailInfo.m_sendTime;
        }
    }
}

/*
 * Applies client-side mail changes to the mail data container m_mailDC inherited from
 * LogicBlockMailBase: storing a new mail into a slot, marking mails read, removing mails or
 * attachments, and a bulk collect over a list of stored indexes. Mutating methods stamp
 * LastMailChangeTime with the server time from m_lbPlayerCtx, so callers can compare it to detect
 * list changes. Mails whose delete type is MailDeleteType_Auto are removed outright rather than
 * flagged once nothing is left to take from them. The base class builds mail objects through the
 * CreateLBStoredMailByMailInfo override.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockMailClient : LogicBlockMailBase
    {
        /// <summary>
        /// Stays at default(DateTime) until the first change and holds server time, not local time.
        /// </summary>
        public DateTime LastMailChangeTime = default(DateTime);

        public LogicBlockMailClient()
            : base()
        {
        }

        public void AddNewMail2Store(MailInfo mailInfo, int storedIndex)
        {
            var lbMail = GetStoredMailByIndex(storedIndex);
            if (lbMail == null)//客户端创建空的LBmail对象（客户端没有Mail数据）
            {
                lbMail = CreateEmptyStoredMailItemForIndex(storedIndex);
            }

            // If no object could be had for the slot, the mail is dropped and LastMailChangeTime
            // is left unchanged.
            if (lbMail != null)
            {
                m_mailDC.UpdateStoredMailInfo(lbMail.GetStoredIndex(), false, mailInfo);
                LastMailChangeTime = m_lbPlayerCtx.GetCurrServerTime();
            }
        }

        public void SetMailReaded(int storedIndex)
        {
            var mail = GetStoredMailByIndex(storedIndex);
            if (mail != null)
            {
                // Mails that are not auto-delete are only flagged as read, never removed here.
                if (mail.GetDeleteType() != ConfigData.MailDeleteType.MailDeleteType_Auto)
                {
                    m_mailDC.UpdateStoredMailInfoForReaded(mail.GetStoredIndex(), true);
                }
                else 
                {
                    // An auto-delete mail is removed on reading when it has no attachment or its
                    // attachment was already taken; otherwise it is kept and flagged read so the
                    // attachment can still be collected.
                    if (!mail.HasAttachement() || !mail.HasAttachementStillInMail())
                    {
                        RemoveMailDirectly(mail);
                    }
                    else 
                    {
                        m_mailDC.UpdateStoredMailInfoForReaded(mail.GetStoredIndex(), true);
                    }
                }

                LastMailChangeTime = m_lbPlayerCtx.GetCurrServerTime();
            }
            else 
            {
                CommonLogHelper.LogImp.ErrorLog(true, "LogicBlockMailClient::SetMailReaded storedIndex={0} GetMail Error", storedIndex);
            }
        }

        public void RemoveMail(int storedIndex)
        {
            RemoveMailDirectly(storedIndex);

            LastMailChangeTime = m_lbPlayerCtx.GetCurrServerTime();
        }

        public void RemoveAttachment(int storedIndex)
        {
            var mail = GetStoredMailByIndex(storedIndex);
            if (mail != null)
            {
                if (mail.GetDeleteType() == ConfigData.MailDeleteType.MailDeleteType_Auto)
                {
                    RemoveMailDirectly(mail);
                }
                else 
                {
                    m_mailDC.ClearStoredMailAttachment(storedIndex);
                }
            }
            else
            {
                CommonLogHelper.LogImp.ErrorLog(true, "LogicBlockMailClient::SetMailReaded storedIndex={0} GetMail Error", storedIndex);
            }

            // Stamped even when no mail was found at storedIndex.
            LastMailChangeTime = m_lbPlayerCtx.GetCurrServerTime();
        }

        /// <summary>
        /// For each listed index that has a mail, clears any attachment and marks it read, then
        /// removes it if auto-delete; indexes without a mail are skipped. A null list returns
        /// without stamping the change time.
        /// </summary>
        public void GetAllMailList(List<int> storedIndexList)
        {
            if (storedIndexList == null)
            {
                return;
            }

            foreach (var storedIndex in storedIndexList)
            {
                var mail = GetStoredMailByIndex(storedIndex);
                if (mail == null)
                {
                    continue;
                }

                if (!mail.HasAttachement())
                {
                    m_mailDC.UpdateStoredMailInfoForReaded(storedIndex, true);
                }
                else
                {
                    m_mailDC.ClearStoredMailAttachment(storedIndex);
                    m_mailDC.UpdateStoredMailInfoForReaded(storedIndex, true);
                }

                // Checked after the attachment is cleared, so every auto-delete mail in the list
                // is removed whatever it held.
                if (mail.GetDeleteType() == ConfigData.MailDeleteType.MailDeleteType_Auto)
                {
                    RemoveMailDirectly(mail);
                }
            }

            LastMailChangeTime = m_lbPlayerCtx.GetCurrServerTime();
        }

        /// <summary>
        /// Returns the base list object itself, so callers see live contents, including deleted and
        /// timed-out mails.
        /// </summary>
        public List<LBStoredMail> GetMailList()
        {
            return m_mailList;
        }

        /// <summary>
        /// A mail is kept only if it is neither deleted nor timed out at the current server time
        /// and every filter returns true; checking stops at the first false. With an empty filter
        /// list only the deleted and timeout checks apply.
        /// </summary>
        public List<LBStoredMail> GetFilteredMailList(List<Func<LBStoredMail, bool>> filterlist)
        {
            var list = new List<LBStoredMail>();
            foreach (var mail in m_mailList)
            {
                if (mail.IsDeleted() || mail.IsTimeOut(m_lbPlayerCtx.GetCurrServerTime()))
                {
                    continue;
                }
                bool toSkip = false;
                foreach (var func in filterlist)
                {
                    if (!func(mail))
                    {
                        toSkip = true;
                        break;
                    }
                }
                if (toSkip)
                {
                    continue;
                }

                list.Add(mail);
            }

            return list;
        }

        /// <summary>
        /// Makes the base class create LBStoredMailClient objects that share this block's player
        /// context.
        /// </summary>
        protected override LBStoredMail CreateLBStoredMailByMailInfo(StoredMailInfo mailInfo)
        {
            return new LBStoredMailClient(mailInfo, m_lbPlayerCtx);
        }
    }
}

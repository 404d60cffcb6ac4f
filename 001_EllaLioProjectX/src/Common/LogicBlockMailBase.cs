/*
 * Keeps a player's mailbox as a list of LBStoredMail wrappers, one per StoredMailInfo held by the
 * mail data container. Initialize must run first to get the context and container, then
 * PostInitialize builds the wrappers. Mails are found by slot index or mail instance id. Adding
 * and removing write through the container's UpdateStoredMailInfo, and a wrapper is created when a
 * slot is first used. The check methods return false with an error code at the first failed rule,
 * and the send check validates a title and content before a mail is sent.
 */
using System;
using EllaLio.ConfigData;
using System.Collections.Generic;
using EllaLio.SensitiveWords;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockMailBase
    {
        protected ILBPlayerContext m_lbPlayerCtx;
        protected IMailDataContainer m_mailDC;

        /// <summary>
        /// Wrappers are kept for the lifetime of the block; removing a mail marks its slot deleted
        /// but leaves the wrapper in this list.
        /// </summary>
        protected List<LBStoredMail> m_mailList;


        //邮件发送相关
        private const int MailSendTitleLengthMax = 30;
        /// <summary>
        /// Limits are compared with string.Length, so they count UTF-16 code units rather than
        /// visible characters.
        /// </summary>
        private const int MailSendContentLengthMax = 360;

        public LogicBlockMailBase()
        {
            // Created here so the list exists before PostInitialize fills it.
            m_mailList = new List<LBStoredMail>();
        }

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_mailDC = m_lbPlayerCtx.GetMailDC();

            return true;
        }

        /// <summary>
        /// 返回false，则认为登录检测失败
        /// </summary>
        public bool PostInitialize()
        {
            //create LBStoredMailList
            InitStoredMailList();

            return true;
        }

        /// <summary>
        /// Adds one wrapper for each stored info, built through the virtual factory so derived
        /// blocks get their own wrapper type.
        /// </summary>
        void InitStoredMailList()
        {
            var mailInfoList = m_mailDC.GetStoredMailInfoList();
            foreach (var item in mailInfoList)
            {
                m_mailList.Add(CreateLBStoredMailByMailInfo(item));
            }
        }

        /// <summary>
        /// Deleted slots are skipped, so a removed mail can no longer be found by its instance id.
        /// </summary>
        public LBStoredMail GetStoredMailByInstanceId(ulong instanceId)
        {
            foreach (var item in m_mailList)
            {
                if (item.GetMailInstanceId() == instanceId && !item.IsDeleted())
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Deleted slots are not skipped, so a cleared slot can still be found and reused by its
        /// index.
        /// </summary>
        public LBStoredMail GetStoredMailByIndex(int index)
        {
            foreach (var item in m_mailList)
            {
                if (item.GetStoredIndex() == index)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 创建一个之前被清空的，指定邮箱索引的，LBStoredMail
        /// 所谓被清空的LBStoredMail
        ///     StoredMail的Idx
        ///     StoredMail的MailInstanceID是0
        /// </summary>
        protected LBStoredMail CreateEmptyStoredMailItemForIndex(int index)
        {
            // The container chooses the new slot's index; the wrapper is added to m_mailList
            // before the check, and an ApplicationException is thrown if the index differs from
            // the one requested.
            var created = m_mailDC.CreateEmptyStoredMailInfo();
            LBStoredMail newLBStoredMail = CreateLBStoredMailByMailInfo(created);
            m_mailList.Add(newLBStoredMail);

            if (newLBStoredMail.GetStoredIndex() == index)
            {
                return newLBStoredMail;
            }
            else
            {
                throw new ApplicationException("CreateEmptyStoredMailItemForIndex index error");
            }
        }

        protected virtual LBStoredMail CreateLBStoredMailByMailInfo(StoredMailInfo mailInfo)
        {
            return new LBStoredMail(mailInfo);
        }

        /// <summary>
        /// 直接将邮件设置到玩家的邮件列表中
        /// </summary>
        protected void AddMailDirectly(int storedIndex, MailInfo mailInfo)
        {
            // A slot is only created when no wrapper exists for the index, then the slot is
            // overwritten and marked not deleted.
            if (GetStoredMailByIndex(storedIndex) == null)
            {
                CreateEmptyStoredMailItemForIndex(storedIndex);
            }

            m_mailDC.UpdateStoredMailInfo(storedIndex, false, mailInfo);
        }

        /// <summary>
        /// 直接删除玩家的邮件，主要用于清理过期邮件
        /// </summary>
        protected void RemoveMailDirectly(int storedIndex)
        {
            var storedMail = GetStoredMailByIndex(storedIndex);
            if (storedMail == null)
            {
                return;
            }

            RemoveMailDirectly(storedMail);
        }


        /// <summary>
        /// 直接删除玩家的邮件，主要用于清理过期邮件
        /// </summary>
        protected void RemoveMailDirectly(LBStoredMail storedMail)
        {
            // Marks the slot deleted without removing its wrapper, then drops the cached config so
            // a later mail stored in the same slot does not reuse it.
            m_mailDC.UpdateStoredMailInfo(storedMail.GetStoredIndex(), true);
            storedMail.ClearPredefineMailConf();
        }

        /// <summary>
        /// A missing slot gives -1201; otherwise the mail's own removal rules are applied using the
        /// current server time.
        /// </summary>
        protected bool CheckRemoveMail(int storedIndex, out int errCode)
        {
            errCode = 0;
            var storedMail = GetStoredMailByIndex(storedIndex);
            if (storedMail == null)
            {
                errCode = -1201;
                return false;
            }

            return storedMail.CheckRemove(out errCode,m_lbPlayerCtx.GetCurrServerTime());
        }

        /// <summary>
        /// Checks run in order: the character must stay with the mother ship (-1205), the slot must
        /// exist (-1201), the mail must be flagged with an attachment and still hold a non-empty
        /// list (both -1206), and its display time must have been reached (-1210).
        /// </summary>
        protected bool CheckGetAttachment(int storedIndex, out int errCode)
        {
            errCode = 0;
            if (!m_lbPlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                errCode = -1205;
                return false;
            }

            LBStoredMail storedMail = GetStoredMailByIndex(storedIndex);
            if (storedMail == null)
            {
                errCode = -1201;
                return false;
            }

            if (!storedMail.HasAttachement())
            {
                errCode = -1206;
                return false;
            }

            if (!storedMail.HasAttachementStillInMail())
            {
                errCode = -1206;
                return false;
            }

            if (!storedMail.IsDisplay(m_lbPlayerCtx.GetCurrServerTime()))
            {
                errCode = -1210;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 邮件标题和内容的检查，此处需要判断字符串是否合规
        /// </summary>
        public static bool CheckMailSendForTitleContent(string title, string content,out int errCode)
        {
            // The title is required: an empty or sensitive title gives -1211 and over 30
            // characters gives -1213. The sensitive word check runs before the length check, so a
            // long sensitive title gives -1211.
            errCode = 0;
            if (string.IsNullOrEmpty(title))
            {
                errCode = -1211;
                return false;
            }


            if (!CheckStringValidation(title))
            {
                errCode = -1211;
                return false;
            }

            if (title.Length > MailSendTitleLengthMax)
            {
                errCode = -1213;
                return false;
            }

            // Content is optional; an empty or null content skips both content checks.
            if (!string.IsNullOrEmpty(content) && !CheckStringValidation(content))
            {
                errCode = -1212;
                return false;
            }

            if (!string.IsNullOrEmpty(content) && content.Length > MailSendContentLengthMax)
            {
                errCode = -1214;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when IsSensitiveWord reports no sensitive word.
        /// </summary>
        public static bool CheckStringValidation(string stringToCheck)
        {
            return !SensitiveWords.SensitiveWords.IsSensitiveWord(stringToCheck);
        }
    }
}

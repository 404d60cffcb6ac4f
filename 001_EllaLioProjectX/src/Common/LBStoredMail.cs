/*
 * Wraps one stored mail slot's StoredMailInfo and answers questions about it without changing it:
 * index, deleted flag, type, attachments, display and timeout times. The predefined mail config is
 * looked up from ConfigDataLoader by m_predefineMailId and cached in m_preDefineMailConf; when it
 * is found, its delete type overrides the one stored in the mail. CheckRemove combines these
 * queries, in a fixed order, into one yes/no answer with an error code.
 */
using System;
using EllaLio.ConfigData;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public class LBStoredMail
    {
        /*
         * 具体的邮件在Client/Server端都由逻辑块来管理，
         * 但是Client和Server的逻辑块接口是不一样的，PublisMail接口的调用方不需要关心
         * StoredMail接口的调用方可能是Client也可能是Server，但是都是通过生成Egg的Handler方式来调用的，检查参数即可
         * 
         * 需要尽量保持LBStoredMail接口的只读性，不能允许直接修改，只能由MailBase逻辑块通过StoredMail的SC来修改
         */
        protected StoredMailInfo m_readOnlyMailInfo;
        /// <summary>
        /// Lazily filled cache of the config row; it stays null while the id is 0 or the mail info
        /// is null.
        /// </summary>
        protected ConfigDataPredefineMailInfo m_preDefineMailConf;

        public LBStoredMail(StoredMailInfo stroedMailInfo)
        {
            m_readOnlyMailInfo = stroedMailInfo;
        }

        /// <summary>
        /// Reloads the cache even if it is already set; an id of 0 is treated as having no
        /// predefined config.
        /// </summary>
        public void InitPreDefineMailConf()
        {
            if (m_readOnlyMailInfo.m_mailInfo != null && m_readOnlyMailInfo.m_mailInfo.m_predefineMailId != 0)
            {
                m_preDefineMailConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataPredefineMailInfo(m_readOnlyMailInfo.m_mailInfo.m_predefineMailId);
            }
        }

        public int GetStoredIndex()
        {
            return m_readOnlyMailInfo.m_index;
        }

        public bool IsDeleted()
        {
            return m_readOnlyMailInfo.m_deleted;
        }

        /// <summary>
        /// The predefined config's DeleteType wins over m_deleteType, so a mail built from config
        /// follows the config even if the stored value differs.
        /// </summary>
        public MailDeleteType GetDeleteType()
        {
            var preDefineMailConf = GetPredefineMailConf();
            if (preDefineMailConf != null)
            {
                return preDefineMailConf.DeleteType;
            }
            else
            {
                return m_readOnlyMailInfo.m_mailInfo.m_deleteType;
            }
        }

        public MailType GetMailType()
        {
            return m_readOnlyMailInfo.m_mailInfo.m_mailType;
        }

        public ConfigDataPredefineMailInfo GetPredefineMailConf()
        {
            // Because the guard tests for null, a lookup that returns null is tried again on every
            // call.
            if (m_preDefineMailConf == null && m_readOnlyMailInfo.m_mailInfo != null && m_readOnlyMailInfo.m_mailInfo.m_predefineMailId != 0)
            {
                m_preDefineMailConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataPredefineMailInfo(m_readOnlyMailInfo.m_mailInfo.m_predefineMailId);
            }

            return m_preDefineMailConf;
        }

        /// <summary>
        /// Forces the next GetPredefineMailConf call to read the config again; RemoveMailDirectly
        /// calls it after a slot is marked deleted.
        /// </summary>
        public void ClearPredefineMailConf()
        {
            m_preDefineMailConf = null;
        }

        public ulong GetMailInstanceId()
        {
            return m_readOnlyMailInfo.m_mailInfo.m_instanceId;
        }

        public StoredMailInfo GetReadonlyStoredMailInfo()
        {
            return m_readOnlyMailInfo;
        }

        public DateTime GetDisplayTime()
        {
            return m_readOnlyMailInfo.m_mailInfo.m_displayTime;
        }

        public bool HasAttachement()
        {
            return m_readOnlyMailInfo.m_mailInfo.m_hasAttachment;
        }

        /// <summary>
        /// Unlike HasAttachement, this reads the actual list, so it returns false once the list is
        /// null or emptied even if m_hasAttachment is still set.
        /// </summary>
        public bool HasAttachementStillInMail()
        {
            return m_readOnlyMailInfo.m_mailInfo.m_attachmentList != null
                && m_readOnlyMailInfo.m_mailInfo.m_attachmentList.Count > 0;
        }

        public List<ItemInfo> GetAttachments()
        {
            return m_readOnlyMailInfo.m_mailInfo.m_attachmentList;
        }

        /// <summary>
        /// Only OnlyByTime mails can time out; any other delete type returns false whatever the
        /// time. A time equal to m_timeoutTime already counts as timed out.
        /// </summary>
        public bool IsTimeOut(DateTime currTime)
        {
            if (GetDeleteType() != MailDeleteType.MailDeleteType_OnlyByTime)
            {
                return false;
            }

            return currTime >= m_readOnlyMailInfo.m_mailInfo.m_timeoutTime;
        }

        public bool IsDisplay(DateTime currTime)
        {
            return currTime >= m_readOnlyMailInfo.m_mailInfo.m_displayTime;
        }

        /// <summary>
        /// Checks run in order: already deleted gives -1202, attachments still in the mail give
        /// -1203, an OnlyByTime mail not yet timed out gives -1204. Example: an OnlyByTime mail
        /// timing out at 12:00 and checked at 11:59 gives -1204, and at 12:00 it returns true.
        /// Mails of any other delete type with no attachments left return true.
        /// </summary>
        public bool CheckRemove(out int errCode, DateTime currTime)
        {
            errCode = 0;
            if (IsDeleted())
            {
                errCode = -1202;
                return false;
            }

            if (HasAttachement() && HasAttachementStillInMail())
            {
                errCode = -1203;
                return false;
            }

            if (GetDeleteType() == MailDeleteType.MailDeleteType_OnlyByTime)
            {
                if (IsTimeOut(currTime))
                {
                    return true;
                }
                else
                {
                    errCode = -1204;
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
    }
}

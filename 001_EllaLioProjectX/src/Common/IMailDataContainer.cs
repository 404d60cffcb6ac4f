/*
 * Declares index-addressed mail storage: list, lookup by index, creating an empty record, and
 * updating deletion, read state or attachment at an index.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IMailDataContainer
    {
        List<StoredMailInfo> GetStoredMailInfoList();
        StoredMailInfo GetStoredMailInfoByIndex(int index);
        StoredMailInfo CreateEmptyStoredMailInfo();
        /// <summary>
        /// One overload also replaces the MailInfo at the index; the other changes only the deleted
        /// flag.
        /// </summary>
        void UpdateStoredMailInfo(int index, bool isDeleted, MailInfo mailInfo);
        void UpdateStoredMailInfo(int index, bool isDeleted);
        void UpdateStoredMailInfoForReaded(int index, bool isReaded);
        void ClearStoredMailAttachment(int index);
    }
}

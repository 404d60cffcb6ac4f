using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The texts of a mail as the mail screens show them.
    /// </summary>
    public static partial class CommonUIUtil
    {
        /// <summary>
        /// The mail's title; with showTranslate, its translation once the translate manager has
        /// one (the title itself until then).
        /// </summary>
        public static string GetMailTitleString(LBStoredMail mail, bool showTranslate)
        {
            return GetMailText(mail == null ? null : mail.GetReadonlyStoredMailInfo().m_mailInfo.m_title, showTranslate);
        }

        /// <summary>
        /// The mail's text; with showTranslate, its translation once the translate manager has
        /// one (the text itself until then).
        /// </summary>
        public static string GetMailContentString(LBStoredMail mail, bool showTranslate)
        {
            return GetMailText(mail == null ? null : mail.GetReadonlyStoredMailInfo().m_mailInfo.m_content, showTranslate);
        }

        private static string GetMailText(string text, bool showTranslate)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            if (showTranslate)
            {
                string translated = EllaLio.ProjectX.Runtime.TranslateManager.Instance.GetTranslateString(text);
                if (!string.IsNullOrEmpty(translated))
                {
                    return translated;
                }
            }
            return text;
        }
    }
}

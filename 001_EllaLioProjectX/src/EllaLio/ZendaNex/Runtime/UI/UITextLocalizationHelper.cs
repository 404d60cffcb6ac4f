using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// Put beside a Text whose content is a key of the default string table: LoadLocatizedString
    /// replaces the text with the key's string in the current language. The key is taken from the
    /// text the first time (when m_stringKey is not set), so loading again after a language change
    /// looks the same key up.
    /// </summary>
    public class UITextLocalizationHelper : MonoBehaviour
    {
        public string m_stringKey;

        public void LoadLocatizedString()
        {
            var text = GetComponent<Text>();
            if (text == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(m_stringKey))
            {
                m_stringKey = text.text;
            }
            if (string.IsNullOrEmpty(m_stringKey) || GameManager.Instance == null || GameManager.Instance.StringTableManager == null)
            {
                return;
            }
            text.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(m_stringKey);
        }
    }
}

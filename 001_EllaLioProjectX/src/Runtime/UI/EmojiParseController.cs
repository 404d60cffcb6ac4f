using System.Collections.Generic;
using System.Text;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Shows chat text with emojis. The emoji list (a text asset, one "code,spriteName" a line,
    /// e.g. "[smile],Emoji_01") names the codes players type; each code in a message becomes an
    /// empty quad of the emoji's width in the text, and a copy of the emoji prefab, its state set
    /// to that emoji's name, is placed over the quad.
    /// </summary>
    public class EmojiParseController : MonoBehaviour
    {
        private const string EmojiObjectName = "EmojiShow";

        private readonly Dictionary<string, string> m_code2SpriteName = new Dictionary<string, string>();
        private GameObject m_emojiShowPrefab;
        private Vector2 m_emojiSize;
        private float m_offsetX;
        private float m_offsetY;
        private int m_emSpace;

        private struct EmojiPlace
        {
            public string m_spriteName;
            // Index in the shown text of the quad that holds the emoji's place.
            public int m_charIndex;
        }

        public void InitEmojiParseHelper(TextAsset emojiInfo, GameObject emojiShowPrefab, Vector2 emojiSize,
            float offsetX, float offsetY, int emSpace)
        {
            m_code2SpriteName.Clear();
            m_emojiShowPrefab = emojiShowPrefab;
            m_emojiSize = emojiSize;
            m_offsetX = offsetX;
            m_offsetY = offsetY;
            m_emSpace = emSpace;
            if (emojiInfo == null || string.IsNullOrEmpty(emojiInfo.text))
            {
                return;
            }
            foreach (var rawLine in emojiInfo.text.Split('\n'))
            {
                var line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                var sepIndex = line.IndexOf(',');
                if (sepIndex <= 0 || sepIndex == line.Length - 1)
                {
                    continue;
                }
                m_code2SpriteName[line.Substring(0, sepIndex).Trim()] = line.Substring(sepIndex + 1).Trim();
            }
        }

        /// <summary>
        /// Writes the message into the text with its emoji codes replaced by quads, and shows the
        /// emojis over them; the text's earlier emojis are taken away first.
        /// </summary>
        public void SetEmojiAndText4ChatItem(Text text, string inputStr)
        {
            if (text == null)
            {
                return;
            }
            var places = new List<EmojiPlace>();
            text.text = ParseEmoji(inputStr ?? string.Empty, places);
            ClearEmojiObjects(text.transform);
            if (places.Count == 0 || m_emojiShowPrefab == null)
            {
                return;
            }
            var characters = text.cachedTextGenerator.characters;
            foreach (var place in places)
            {
                var emojiObj = Instantiate(m_emojiShowPrefab);
                emojiObj.name = EmojiObjectName;
                emojiObj.transform.SetParent(text.transform, false);
                emojiObj.SetActive(true);
                var rectTrans = emojiObj.transform as RectTransform;
                if (rectTrans != null)
                {
                    rectTrans.sizeDelta = m_emojiSize;
                }
                var cursorPos = place.m_charIndex < characters.Count ? characters[place.m_charIndex].cursorPos : Vector2.zero;
                emojiObj.transform.localPosition = new Vector3(cursorPos.x + m_offsetX, cursorPos.y + m_offsetY, 0f);
                var stateCtrl = emojiObj.GetComponent<CommonUIStateController>();
                if (stateCtrl != null)
                {
                    stateCtrl.SetToUIStateExtra(place.m_spriteName, true);
                }
            }
        }

        /// <summary>
        /// The text with every known emoji code replaced by a quad of the emoji's width; the
        /// places list gets each emoji with the index of its quad in the returned text.
        /// </summary>
        private string ParseEmoji(string inputStr, List<EmojiPlace> places)
        {
            if (m_code2SpriteName.Count == 0)
            {
                return inputStr;
            }
            var quad = string.Format("<quad size={0} width=1 />", m_emSpace);
            var builder = new StringBuilder(inputStr.Length);
            int index = 0;
            while (index < inputStr.Length)
            {
                string matchedCode = null;
                foreach (var code in m_code2SpriteName.Keys)
                {
                    if (string.CompareOrdinal(inputStr, index, code, 0, code.Length) == 0
                        && (matchedCode == null || code.Length > matchedCode.Length))
                    {
                        matchedCode = code;
                    }
                }
                if (matchedCode == null)
                {
                    builder.Append(inputStr[index]);
                    index++;
                    continue;
                }
                places.Add(new EmojiPlace { m_spriteName = m_code2SpriteName[matchedCode], m_charIndex = builder.Length });
                builder.Append(quad);
                index += matchedCode.Length;
            }
            return builder.ToString();
        }

        private static void ClearEmojiObjects(Transform textTrans)
        {
            for (int i = textTrans.childCount - 1; i >= 0; --i)
            {
                var child = textTrans.GetChild(i);
                if (child.name == EmojiObjectName)
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }
}

using System.Collections.Generic;
using System.Text;

namespace EllaLio.SensitiveWords
{
    /// <summary>
    /// The sensitive word filter. Words are added one by one (from the ConfigDataSensitiveWords
    /// table after config data loads) into a character tree; matching ignores case and, at each
    /// position, takes the longest word that starts there.
    /// </summary>
    public static class SensitiveWords
    {
        private class WordNode
        {
            public Dictionary<char, WordNode> m_children;
            public bool m_isWordEnd;

            public WordNode GetChild(char c)
            {
                WordNode child;
                if (m_children != null && m_children.TryGetValue(c, out child))
                {
                    return child;
                }
                return null;
            }

            public WordNode GetOrAddChild(char c)
            {
                var child = GetChild(c);
                if (child == null)
                {
                    if (m_children == null)
                    {
                        m_children = new Dictionary<char, WordNode>();
                    }
                    child = new WordNode();
                    m_children.Add(c, child);
                }
                return child;
            }
        }

        private static readonly WordNode m_root = new WordNode();
        private static readonly object m_lock = new object();

        /// <summary>
        /// Adds one word to the filter; surrounding blanks are dropped and an empty word is
        /// ignored. Adding a word twice is harmless.
        /// </summary>
        public static void InitSensitiveWord(string word)
        {
            if (string.IsNullOrEmpty(word))
            {
                return;
            }
            word = word.Trim();
            if (word.Length == 0)
            {
                return;
            }
            lock (m_lock)
            {
                var node = m_root;
                foreach (var c in word)
                {
                    node = node.GetOrAddChild(char.ToLowerInvariant(c));
                }
                node.m_isWordEnd = true;
            }
        }

        /// <summary>
        /// True when the text holds any sensitive word.
        /// </summary>
        public static bool IsSensitiveWord(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            lock (m_lock)
            {
                for (int i = 0; i < text.Length; i++)
                {
                    if (GetMatchLength(text, i) > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The text with every character of each sensitive word in it replaced by replaceChar.
        /// </summary>
        public static string ReplaceSensitiveWord(string text, char replaceChar)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            StringBuilder sb = null;
            lock (m_lock)
            {
                int i = 0;
                while (i < text.Length)
                {
                    int len = GetMatchLength(text, i);
                    if (len == 0)
                    {
                        i++;
                        continue;
                    }
                    if (sb == null)
                    {
                        sb = new StringBuilder(text);
                    }
                    for (int j = i; j < i + len; j++)
                    {
                        sb[j] = replaceChar;
                    }
                    i += len;
                }
            }
            return sb == null ? text : sb.ToString();
        }

        /// <summary>
        /// The length of the longest word starting at start, 0 when none does.
        /// </summary>
        private static int GetMatchLength(string text, int start)
        {
            int matchLength = 0;
            var node = m_root;
            for (int i = start; i < text.Length; i++)
            {
                node = node.GetChild(char.ToLowerInvariant(text[i]));
                if (node == null)
                {
                    break;
                }
                if (node.m_isWordEnd)
                {
                    matchLength = i - start + 1;
                }
            }
            return matchLength;
        }
    }
}

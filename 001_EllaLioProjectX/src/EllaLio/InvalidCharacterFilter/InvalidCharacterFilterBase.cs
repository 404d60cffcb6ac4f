using System.Globalization;

namespace EllaLio.InvalidCharacterFilter
{
    /// <summary>
    /// Checks that player text (names, messages) holds only characters that can be shown and
    /// sent: no control or format characters (zero-width and direction marks), no private-use or
    /// unassigned code points and no broken surrogate pairs. The game manager creates it once
    /// after the assemblies load; the instance made last is the one used through Instance.
    /// </summary>
    public class InvalidCharacterFilterBase
    {
        public static InvalidCharacterFilterBase Instance { get; private set; }

        public InvalidCharacterFilterBase()
        {
            Instance = this;
        }

        /// <summary>
        /// True when every character of the text is allowed (an empty text is valid).
        /// </summary>
        public virtual bool CharacterValidCheck(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return true;
            }
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (char.IsHighSurrogate(c))
                {
                    if (i + 1 >= text.Length || !char.IsLowSurrogate(text[i + 1]))
                    {
                        return false;
                    }
                    if (!IsValidCategory(CharUnicodeInfo.GetUnicodeCategory(text, i)))
                    {
                        return false;
                    }
                    i++;
                    continue;
                }
                if (char.IsLowSurrogate(c))
                {
                    return false;
                }
                if (!IsValidCategory(CharUnicodeInfo.GetUnicodeCategory(c)))
                {
                    return false;
                }
            }
            return true;
        }

        protected virtual bool IsValidCategory(UnicodeCategory category)
        {
            switch (category)
            {
                case UnicodeCategory.Control:
                case UnicodeCategory.Format:
                case UnicodeCategory.PrivateUse:
                case UnicodeCategory.OtherNotAssigned:
                case UnicodeCategory.Surrogate:
                case UnicodeCategory.LineSeparator:
                case UnicodeCategory.ParagraphSeparator:
                    return false;
            }
            return true;
        }
    }
}

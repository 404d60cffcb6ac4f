/*
 * Draws a Unity UI Text that keeps its full string but, when the string does not fit its rect,
 * shows a shortened copy ending in "...". OnPopulateMesh raises a flag around the base mesh build.
 * While the flag is up, the text getter measures the full string and returns the shortened copy;
 * at other times callers get the full string. The measuring also records whether the string
 * overflowed. A click on an overflowing label raises a static event shared by every instance.
 */
using System;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ZendaNex.Runtime.UI
{
    [AddComponentMenu("UI/TextSupportStringOverflow")]
    public class TextSupportStringOverflow : Text,  IPointerClickHandler, IPointerUpHandler, IPointerDownHandler
    {
        /// <summary>
        /// True only while OnPopulateMesh runs; it switches the text getter to its truncating path.
        /// </summary>
        private bool m_isNeedRedrawTextStringMesh;
        private string m_displayText;
        /// <summary>
        /// Set by each truncation pass and checked before the click event is raised.
        /// </summary>
        private bool m_isTextOverflow;

        protected static GameObject m_overflowTextTipWindowGameObject;
        /// <summary>
        /// Static, so one subscriber list serves all instances; handlers receive the clicked Text.
        /// </summary>
        public static event Action<UnityEngine.UI.Text> EventOnOverflowTextClick;

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            // Cleared after the base call, so reads from other code get the untouched string.
            m_isNeedRedrawTextStringMesh = true;
            base.OnPopulateMesh(toFill);
            m_isNeedRedrawTextStringMesh = false;
        }


        public override string text
        {
            get
            {
                if(m_isNeedRedrawTextStringMesh == true)
                {
                    var fullStr = base.text;
                    // Each read during a mesh build runs a new TextGenerator layout, so the cost
                    // repeats with every read.
                    RefreshDisplayTextWithEllipsis(fullStr);
                    return m_displayText;
                }
                else
                {
                    return base.text;
                }
            }
            set
            {
                base.text = value;
            }
        }

        protected void RefreshDisplayTextWithEllipsis(string srcStr)
        {
            var generator = new TextGenerator();
            var rt = GetComponent<RectTransform>();
            var rtRect = rt.rect;
            // Settings are built for the current rect size, so the visible-character count
            // reflects the rect as it is laid out now.
            var textGenerationSettings = GetGenerationSettings(rtRect.size);
            generator.Populate(srcStr, textGenerationSettings);

            var currTotalDisplayedCharCount = GetCurrDisplayedCharCountFromTextGenerator(generator);
            // Example: a 20-character string with 12 visible characters takes this branch and
            // starts from the first 12 characters plus "...", 15 characters in total.
            if (srcStr.Length > currTotalDisplayedCharCount&& currTotalDisplayedCharCount >= 0)
            {
                System.Text.StringBuilder sb =
                    (currTotalDisplayedCharCount == 0)
                    ? new System.Text.StringBuilder(string.Empty)
                    : new System.Text.StringBuilder(srcStr, 0, currTotalDisplayedCharCount, 0);
                sb.Append("...");
                const int maxTryCount = 5;
                // Adding "..." can push text out again, so each pass measures again and drops the
                // one character just before the ellipsis; with 12 of 15 visible, the 12th source
                // character is removed, leaving 14. After five passes the last attempt is kept
                // whether it fits or not.
                for (int i = 0; i < maxTryCount; i++)
                {
                    generator.Populate(sb.ToString(), textGenerationSettings);
                    if(sb.Length <= GetCurrDisplayedCharCountFromTextGenerator(generator))
                    {
                        break;
                    }
                    else
                    {
                        if (sb.Length > "...".Length)
                        {
                            sb.Remove(sb.Length - "...".Length - 1, 1);
                        }
                        else
                        {
                            // Only the ellipsis is left and even that does not fit, so nothing is
                            // displayed.
                            sb = null;
                            break;
                        }
                    }
                }
                m_displayText = sb == null ? String.Empty : sb.ToString();
            }
            else
            {
                m_displayText = srcStr;
            }

            // Any difference, including an empty result, counts as overflow.
            if(m_displayText != srcStr)
            {
                // text string is overflow
                m_isTextOverflow = true;
            }
            else
            {
                m_isTextOverflow = false;
            }
        }

        protected virtual void OnDisplayTextOverflow()
        {
        }

        protected int GetCurrDisplayedCharCountFromTextGenerator(TextGenerator generator)
        {
            return generator.characterCountVisible;
        }

        #region Interface IPointerClickHandler

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            // Clicks on text that fit its rect raise nothing.
            if (m_isTextOverflow && EventOnOverflowTextClick != null)
            {
                EventOnOverflowTextClick(this);
            }
        }
        #endregion

        #region Interface IPointerUpHandler

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            // nothing
        }

        #endregion

        #region Interface IPointerDownHandler
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            // nothing
        }
        #endregion
    }
}

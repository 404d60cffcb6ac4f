/*
 * Shows a floating tip that copies a source Text's content and style and places it over that text.
 * The tip grows toward the vertical centre of the screen. The camera is found by searching the
 * parents and is then cached. Hiding simply deactivates the root object.
 */
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class OverflowTextTipUIController : UIControllerBase
    {
        [AutoBind("")] 
        public ButtonEx TipUIBGButton;
        [AutoBind("./TipWindowBG")] 
        public Image TipTextBG;
        [AutoBind("./TipWindowBG/Text")] 
        public Text TipText;
        
        private Camera m_canvasCamera;
        private float m_tipWindowDistanceToSrcText = 5;
        /// <summary>
        /// The lookup runs again whenever the cached camera is null, which under Unity's null check
        /// includes a destroyed camera.
        /// </summary>
        private Camera CanvasCamera 
        {
            get
            {
                if(m_canvasCamera == null)
                {
                    m_canvasCamera = transform.GetComponentInParent<Camera>();
                }

                return m_canvasCamera;
            }
        }

        public void ShowOverflowTextTipWindow(Text srcText)
        {
            var tipTextGlobalPos = Vector3.zero;
            var srcTextRectTransform = srcText.rectTransform;
            Transform parent = srcText.transform.parent;

            // World-space centre of the source rect: the text's local position in its parent plus
            // the rect's centre offset, transformed by the parent.
            var srcTextWorldPos = parent.TransformPoint(srcTextRectTransform.localPosition + (Vector3)srcTextRectTransform.rect.center);
            tipTextGlobalPos.z = srcTextWorldPos.z;

            Vector3 srcTextWorldViewPortPos = CanvasCamera.WorldToViewportPoint(srcTextWorldPos);

            // In the upper half of the viewport (y >= 0.5), the tip gets a top pivot at the
            // source's top edge and extends downward. In the lower half, it gets a bottom pivot at
            // the bottom edge and extends upward. For example, viewport y 0.8 gives pivot y 1. The
            // tip text's x pivot is kept and shared with the background.
            if (srcTextWorldViewPortPos.y >= 0.5f)
            {
                var tipBgRectTransform = TipTextBG.rectTransform;
                var textPivot = TipText.rectTransform.pivot;
                Vector2 pivot = new Vector2(textPivot.x, 1);
                TipText.rectTransform.pivot = pivot;
                tipBgRectTransform.pivot = pivot;
                tipTextGlobalPos = parent.TransformPoint(srcTextRectTransform.localPosition + (Vector3)srcTextRectTransform.rect.center + new Vector3(0, srcTextRectTransform.rect.height/2, 0));
            }
            else
            {
                var tipBgRectTransform = TipTextBG.rectTransform;
                var textPivot = TipText.rectTransform.pivot;
                Vector2 pivot = new Vector2(textPivot.x, 0);
                TipText.rectTransform.pivot = pivot;
                tipBgRectTransform.pivot = pivot;
                tipTextGlobalPos = parent.TransformPoint(srcTextRectTransform.localPosition + (Vector3)srcTextRectTransform.rect.center + new Vector3(0, -srcTextRectTransform.rect.height/2, 0));
            }

            var layoutElement = TipText.gameObject.GetComponent<LayoutElement>();
            // Matching the source width makes the tip wrap over the same width. A LayoutElement
            // must exist on the tip text, or this line throws.
            layoutElement.preferredWidth = srcTextRectTransform.rect.width;

            // Text, font, size, line spacing and alignment are copied so the tip renders like the
            // source.
            TipText.text = srcText.text;
            TipText.font = srcText.font;
            TipText.fontSize = srcText.fontSize;
            TipText.lineSpacing = srcText.lineSpacing;
            TipText.alignment = srcText.alignment;
            // Only the background is positioned; the text follows it as its child.
            TipTextBG.transform.position = tipTextGlobalPos;
            
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
        }

        public void HideOverflowTextTipWindow()
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
    }
}

/*
 * Places invisible clickable buttons over a substring of a UI Text so that the substring acts as a
 * link. Callers get the shared instance through Instance, call Init with a camera to build a
 * hidden button template, then run ParseString as a coroutine with the Text, its string, the
 * substring and a click callback. ParseString first returns any earlier link buttons under that
 * Text to a pool. It then finds the substring's glyph quads in the Text's generated vertices and
 * sizes one pooled or newly cloned button to cover them. Freed buttons are deactivated, parked
 * under the camera and reused by later calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;


public class LinkParseController : MonoBehaviour
{
    /// <summary>
    /// Empty marker component. FreeItemsFormParent uses it to tell pooled link buttons apart from
    /// other children of a Text.
    /// </summary>
    public class LinkItemMark : MonoBehaviour
    {

    }
    /// <summary>
    /// Inactive holder under the camera that keeps the button template out of view.
    /// </summary>
    GameObject m_unUseItemRoot = null;
    private GameObject m_buttonAsset;
    Camera m_camera;
    private static LinkParseController m_instance;
    /// <summary>
    /// Freed link buttons waiting for reuse. GetLinkButtonItem takes from the front and
    /// FreeLinkButtonItem appends.
    /// </summary>
    private List<GameObject> m_unUsedButtonItemList = new List<GameObject>();
    private LinkParseController()
    {

    }
    /// <summary>
    /// Must run before ParseString, because buttons are cloned from the template built here and
    /// freed buttons are parked under m_camera. Repeat calls replace the camera but keep the
    /// existing template and root.
    /// </summary>
    public void Init(Camera camera)
    {
        m_camera = camera;
        if (m_buttonAsset == null)
        {
            m_buttonAsset = new GameObject("ButtonItem");
            m_buttonAsset.AddComponent<ButtonEx>();
            Image image = m_buttonAsset.AddComponent<Image>();
            // A fully transparent Image keeps the button invisible while still giving it a graphic
            // that can receive clicks.
            image.color = new Color(0f, 0f, 0f, 0.0f);
            RectTransform trans = m_buttonAsset.GetComponent<RectTransform>();
            // With a top-left pivot, placing the button at a glyph's top-left vertex makes its
            // size grow right and down over the text.
            trans.pivot = new Vector2(0f, 1f);
            m_buttonAsset.AddComponent<LinkItemMark>();
        }
        if (m_unUseItemRoot == null)
        {
            m_unUseItemRoot = new GameObject("UnUsedItemRoot");
            m_unUseItemRoot.transform.SetParent(m_camera.gameObject.transform, false);
            m_buttonAsset.transform.SetParent(m_unUseItemRoot.transform, false);
            m_unUseItemRoot.SetActive(false);
        }
    }
    public void ParseStringForLink(Text showText, string showString, List<string> specialStringList, System.Action clickEvent)
    {
        showText.text = showString;
    }

    public void ParseStringForLink(Text showText, string showString, string specialString, System.Action clickEvent)
    {
        showText.text = showString;
    }

    /// <summary>
    /// Coroutine that links only the first occurrence of specialString. An empty specialString, or
    /// one not found in showString, leaves the Text without link buttons.
    /// </summary>
    public IEnumerator ParseString(Text showText, string showString,string specialString,System.Action clickEvent)
    {
        //要在解析时把showText上的所有链接子物体都free掉
        showText.text = showString;
        // Clears buttons from an earlier parse first, so that repeated calls on the same Text do
        // not stack overlapping links.
        FreeItemsFormParent(showText.gameObject);
        if (string.IsNullOrEmpty(specialString))
        {
            yield break;
        }
        int startIndex = showString.IndexOf(specialString);
        if (startIndex == -1)
        {
            yield break; ;
        }
        // Example: "abc" found at index 5 gives endIndex 5 + 3 - 1 = 7, the last character of the
        // match.
        int endIndex = startIndex + specialString.Length - 1;
        // Waits one frame before reading vertices, giving the Text a chance to regenerate its mesh
        // for the new string.
        yield return null;

        // Prefers the layout generator and falls back to the render generator when the layout one
        // has no vertices.
        TextGenerator textGen = showText.cachedTextGeneratorForLayout;
        if (textGen == null || textGen.vertexCount == 0)
        {
            textGen = showText.cachedTextGenerator;
        }
        if (textGen == null || textGen.vertexCount == 0)
        {
            textGen = showText.cachedTextGeneratorForLayout;
            if (textGen == null || textGen.vertexCount == 0)
            {
                textGen = showText.cachedTextGenerator;
            }
            Debug.LogWarning(string.Format("<color=red>No Verts Data , Name: {0} Ticks: {1}</color>",
                showText.transform.parent.gameObject.name, Timer.m_currTick));
            yield break;
        }
        // Each character owns four vertices, so character n starts at n*4. For index 5 and
        // endIndex 7 this reads verts[20] (top-left), verts[23] (bottom-left) and verts[29]
        // (top-right of the last character).
        var startPoint = textGen.verts[startIndex * 4];
        var startPoint3 = textGen.verts[startIndex * 4 + 3];
        var endPoint = textGen.verts[endIndex * 4 + 1];
        float checkSize = Math.Abs(startPoint3.position.y - startPoint.position.y);
        // If the top edge of the first and last characters differ by at least one glyph height,
        // the match wrapped onto another line, and no button is placed.
        if (Math.Abs(startPoint.position.y - endPoint.position.y) >= checkSize)
        {
            Debug.LogError("not a line");
        }
        else
        {
            GameObject buttonInstance = GetLinkButtonItem();
            buttonInstance.transform.SetParent(showText.transform, false);
            buttonInstance.gameObject.SetActive(true);
            buttonInstance.transform.localPosition = new Vector3(startPoint.position.x, startPoint.position.y, 0f);
            Vector2 pos1 = LocationPosToScreenPos(showText.transform, startPoint.position);
            Vector2 pos2 = LocationPosToScreenPos(showText.transform, startPoint3.position);
            Vector2 pos3 = LocationPosToScreenPos(showText.transform, endPoint.position);
            // Size is measured in the Text's local space, from top-left to the end character's top-right and
            // down to the bottom-left.
            float width = Math.Abs(endPoint.position.x - startPoint.position.x);
            float height = Math.Abs(startPoint3.position.y - startPoint.position.y);
            buttonInstance.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            // The listener calls whatever clickEvent was passed for this parse. Reused buttons had
            // their old listeners cleared when they were freed and again when taken from the pool.
            buttonInstance.GetComponent<ButtonEx>().onClick.AddListener(() => { clickEvent(); });
        }
        yield break;

    }
    /// <summary>
    /// Without a camera, returns the local x and y unchanged. Otherwise converts the point to world
    /// space through transf and then to screen space with m_camera.
    /// </summary>
    Vector2 LocationPosToScreenPos(Transform transf, Vector3 orignalPos)
    {
        if (m_camera == null)
        {
            return new Vector2(orignalPos.x,orignalPos.y);
        }
        Vector3 newPos = transf.transform.TransformPoint(orignalPos);
        return RectTransformUtility.WorldToScreenPoint(m_camera, newPos);
    }
    /// <summary>
    /// Reuses the first pooled button when one is available, and otherwise clones m_buttonAsset.
    /// </summary>
    GameObject GetLinkButtonItem()
    {
        if (m_unUsedButtonItemList == null || m_unUsedButtonItemList.Count == 0)
        {
            return GameObject.Instantiate(m_buttonAsset);
        }
        else
        {
            var buttonItemObj = m_unUsedButtonItemList[0];
            m_unUsedButtonItemList.Remove(buttonItemObj);
            buttonItemObj.GetComponent<ButtonEx>().onClick.RemoveAllListeners();
            return buttonItemObj;
        }
    }
    void FreeItemsFormParent(GameObject showText)
    {
        if (showText != null)
        {
            // The index advances only past non-link children, because freeing a link button
            // reparents it away and shifts the next child into slot i.
            for (int i = 0; i < showText.transform.childCount;)
            {
                var childTrans = showText.transform.GetChild(i);
                var linkItemMark = childTrans.GetComponent<LinkItemMark>();
                if (linkItemMark != null)
                {
                    FreeLinkButtonItem(childTrans.gameObject);
                }
                else
                {
                    i++;
                }
            }
        }
        else
        {
            Debug.LogError("FreeItemsFormParent::Null Item");
        }
    }
    void FreeLinkButtonItem(GameObject buttonItem)
    {
        if (buttonItem != null)
        {
            buttonItem.GetComponent<ButtonEx>().onClick.RemoveAllListeners();
            // Freed buttons are moved under the camera rather than left on the Text, so the Text's
            // child list holds only live links.
            buttonItem.gameObject.transform.SetParent(m_camera.transform, false);
            buttonItem.gameObject.SetActive(false);
            m_unUsedButtonItemList.Add(buttonItem);
        }
        else
        {
            Debug.LogError("FreeLinkButtonItem::Null Item");
        }

    }
    /// <summary>
    /// Lazily creates a GameObject named LinkParseManager carrying this component the first time it
    /// is read, then returns the same instance.
    /// </summary>
    public static LinkParseController Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject obj = new GameObject("LinkParseManager");
                m_instance = obj.AddComponent<LinkParseController>();
            }
            return m_instance;
        }
    }
}

/*
 * Draws a colored box, or a 1-unit-high underline when underLine is set, behind each link region
 * of an attached TextExpand. TextExpand raises onMeshPopulateEnd with its link list;
 * OnMeshPopulateEnd only stores it and sets a flag, and Update consumes it at most once per frame
 * through UpdateBgImage and OnMeshChanged. Images come from a pool seeded in Start with one hidden
 * template; the pool grows on demand and never shrinks.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	[AddComponentMenu("UI/BackgroupPrint", 11)]
	public class BackgroupPrint : MonoBehaviour
	{
		private bool m_isMeshDataChanged;

		private List<TextExpand.LinkInfo> m_linkInfoList;

		private GameObject m_bgImageItem;

		private TextExpand m_attachText;

		[SerializeField]
		[Header("下划线:")]
		private bool m_underLine;

		/// <summary>
		/// Filled and cleared within one UpdateBgImage pass; if two links share an identical Rect,
		/// the later link's color wins.
		/// </summary>
		private Dictionary<Rect, Color> m_boxToColorDict = new Dictionary<Rect, Color>();

		private List<GameObject> m_bgImageList = new List<GameObject>();

		public TextExpand attachText
		{
			get { return m_attachText; }
			set
			{
				// Assigning null is ignored, so the current text and its listener stay in place.
				if (value != null)
				{
					if (m_attachText != null)
					{
						m_attachText.onMeshPopulateEnd.RemoveListener(OnMeshPopulateEnd);
					}

					m_attachText = value;
					m_attachText.onMeshPopulateEnd.AddListener(OnMeshPopulateEnd);
				}
			}
		}

		public bool underLine
		{
			get { return m_underLine; }
			set
			{
				if (m_attachText != null)
				{
					// Forces the text to rebuild its mesh, which raises onMeshPopulateEnd again so
					// the new style is applied.
					m_attachText.SetVerticesDirty();
				}

				m_underLine = value;
			}
		}

		private void Start()
		{
			// The search includes inactive children.
			if (attachText == null && transform.childCount != 0 && GetComponentInChildren<TextExpand>(true) != null)
			{
				attachText = GetComponentInChildren<TextExpand>(true);
			}

			if (m_bgImageItem != null)
			{
				return;
			}

			m_bgImageItem = CreateBgImageItem();
			m_bgImageItem.transform.SetParent(transform, true);
			// The template is also pool entry 0, so it is shown directly when at least one box
			// exists.
			m_bgImageItem.SetActive(false);
			m_bgImageList.Add(m_bgImageItem);
		}

		private void Update()
		{
			UpdateBgImage();
		}

		private void OnDestroy()
		{
			if (m_attachText != null)
			{
				m_attachText.onMeshPopulateEnd.RemoveListener(OnMeshPopulateEnd);
			}
		}

		public void OnMeshPopulateEnd(List<TextExpand.LinkInfo> linkInfos)
		{
			m_isMeshDataChanged = true;
			m_linkInfoList = linkInfos;
		}

		protected void UpdateBgImage()
		{
			if (m_isMeshDataChanged)
			{
				if (m_linkInfoList != null)
				{
					List<Rect> list = new List<Rect>();
					foreach (var item in m_linkInfoList)
					{
						// Zero-alpha links get no image, yet their boxes still enter the color map
						// below.
						if (item.bgImageColor.a != 0)
						{
							list.AddRange(item.boxes);
						}

						foreach (var box in item.boxes)
						{
							m_boxToColorDict[box] = item.bgImageColor;
						}
					}

					OnMeshChanged(list);
				}

				// Reset even when the list was null, so a null event only clears pending state.
				m_isMeshDataChanged = false;
				m_linkInfoList = null;
				m_boxToColorDict.Clear();
			}
		}

		private GameObject CreateBgImageItem()
		{
			GameObject go = DefaultControls.CreateImage(new DefaultControls.Resources());
			go.AddComponent<BgTag>();
			go.transform.localScale = Vector3.one;
			Image image = go.GetComponent<Image>();
			image.color = new Color();
			return go;
		}

		private void OnMeshChanged(List<Rect> rectList)
		{
			if (m_bgImageList.Count < rectList.Count)
			{
				int count = rectList.Count - m_bgImageList.Count;
				for (int i = 0; i < count; i++)
				{
					// Example: a pool of 1 and 3 rects creates 2 clones. Clones of the inactive
					// template start inactive.
					var bgImage = Object.Instantiate(m_bgImageItem);
					bgImage.transform.SetParent(transform, true);
					m_bgImageList.Add(bgImage);
				}
			}

			for (int i = 0; i < m_bgImageList.Count; i++)
			{
				if (i < rectList.Count)
				{
					var bgImage = m_bgImageList[i];
					Vector3 v3;
					if (m_underLine)
					{
						bgImage.GetComponent<RectTransform>().sizeDelta = new Vector2(rectList[i].size.x, 1f);
						// Boxes are in the text's local space; the underline sits centered
						// horizontally on the box's bottom edge.
						v3 = m_attachText.transform.TransformPoint(new Vector2(rectList[i].center.x, rectList[i].yMin));
					}
					else
					{
						bgImage.GetComponent<RectTransform>().sizeDelta = rectList[i].size;
						v3 = m_attachText.transform.TransformPoint(rectList[i].center);
					}

					bgImage.transform.position = v3;
					bgImage.transform.localScale = m_attachText.transform.localScale;
					Image image = bgImage.GetComponent<Image>();
					image.color = m_boxToColorDict[rectList[i]];
					// Moving to first sibling makes the image render before, and so behind, the
					// other children such as the text.
					bgImage.transform.SetAsFirstSibling();
					bgImage.gameObject.SetActive(true);
				}
				else
				{
					// Surplus pooled images are hidden rather than destroyed.
					m_bgImageList[i].gameObject.SetActive(false);
				}
			}
		}
	}
}

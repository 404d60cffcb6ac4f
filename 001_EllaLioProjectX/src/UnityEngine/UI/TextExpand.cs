/*
 * Renders a Unity UI Text whose source string may contain <link ...>content</link> tags. The tags
 * are stripped for display, and each recognised link is recorded with the vertex range its content
 * occupies. After each mesh build, the vertices in that range become one rectangle per wrapped
 * line, and the list is passed to onMeshPopulateEnd. A pointer click inside a rectangle of a
 * clickable link invokes onLinkClick with the link's type. The tagged source is kept in
 * m_orignalText; the text property returns the stripped string, which is rebuilt whenever vertices
 * are marked dirty.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[AddComponentMenu("UI/TextExpand", 10)]
	public class TextExpand : Text, IPointerClickHandler, IPointerUpHandler, IPointerDownHandler
	{
		[System.Serializable]
		public class MeshPopulateEvent : UnityEvent<List<LinkInfo>>
		{
		}

		[System.Serializable]
		public class LinkClickEvent : UnityEvent<string>
		{
		}

		public class LinkInfo : Object
		{
			/// <summary>
			/// Indices into the generated mesh vertices, four per character of the stripped text;
			/// both stay -1 until a tag is parsed.
			/// </summary>
			public int startIndex = -1;
			public int endIndex = -1;
			public string type = string.Empty;
			public bool isCareClick = true;
			public Color bgImageColor = new Color(0, 0, 0, 0);
			/// <summary>
			/// Rebuilt on every mesh population, with one rectangle for each line the link spans.
			/// </summary>
			public readonly List<Rect> boxes = new List<Rect>();
		}

		[SerializeField]
		[TextArea(3, 10)]
		protected string m_orignalText;

		[SerializeField]
		protected readonly List<LinkInfo> m_LinkInfos = new List<LinkInfo>();

		// linkClick event
		[SerializeField]
		private LinkClickEvent m_OnLinkClick = new LinkClickEvent();

		// Populate event (Vert data Erery Frame)
		[SerializeField]
		private MeshPopulateEvent m_OnMeshPopulateEnd = new MeshPopulateEvent();

		/// <summary>
		/// Shared by every instance and cleared at the start of both GetOutputText and GetViewText,
		/// so each result is taken with ToString before another call reuses the builder.
		/// </summary>
		protected static readonly StringBuilder s_TextBuilder = new StringBuilder();
		static readonly Regex s_LinkRegex = new Regex(@"<link(?<DETAIL>.*?)>(?<CONTENT>.*?)(</link>)", RegexOptions.Singleline);
		/// <summary>
		/// Matches only attributes preceded by whitespace: type runs up to the next whitespace,
		/// click accepts only true or false, and bgcolor only # followed by eight hex digits; any
		/// other attribute is ignored.
		/// </summary>
		static readonly Regex s_LinkRegexDetail = new Regex(@"[\s]+type=(?<TYPE>[^\s]+)|[\s]+click=(?<CLICK>true|false)|[\s]+bgcolor=(?<BGCOLOR>#[0-9a-fA-F]{8})");

		protected override void Awake()
		{
			base.Awake();
			// The returned string is dropped; the call fills m_LinkInfos from the serialized
			// source before the first rebuild.
			GetOutputText(m_orignalText);
		}

		protected override void OnPopulateMesh(VertexHelper toFill)
		{
			base.OnPopulateMesh(toFill);

			var vert = new UIVertex();
			foreach (var info in m_LinkInfos)
			{
				info.boxes.Clear();
				// A link whose start lies beyond the generated vertices gets no boxes and cannot
				// be clicked.
				if (info.startIndex >= toFill.currentVertCount)
				{
					continue;
				}

				toFill.PopulateUIVertex(ref vert, info.startIndex);
				var pos = vert.position;
				var bounds = new Bounds(pos, Vector3.zero);
				// A vertex to the left of the current box's minimum x means the content wrapped to
				// a new line, so the box so far is saved and a new one starts at that vertex. The
				// loop stops before endIndex or at the vertex count, whichever comes first.
				for (int i = info.startIndex, m = info.endIndex; i < m; i++)
				{
					if (i >= toFill.currentVertCount)
					{
						break;
					}

					toFill.PopulateUIVertex(ref vert, i);
					pos = vert.position;
					if (pos.x < bounds.min.x)
					{
						info.boxes.Add(new Rect(bounds.min, bounds.size));
						bounds = new Bounds(pos, Vector3.zero);
					}
					else
					{
						bounds.Encapsulate(pos);
					}
				}
				info.boxes.Add(new Rect(bounds.min, bounds.size));
			}
			// Fires on every rebuild, after every link's boxes have been recomputed.
			m_OnMeshPopulateEnd.Invoke(m_LinkInfos);
		}

		public override void SetVerticesDirty()
		{
			base.SetVerticesDirty();
			// Runs after the base call so that m_Text matches the source before the queued rebuild
			// reads it.
			UpdateOutputText();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!IsActive())
			{
				return;
			}

			Vector2 lp;
			// Converts the screen point into the rect's local space, the same space as the vertex
			// positions the boxes were built from.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out lp);
			// The first clickable link with a box containing the point wins; links marked
			// click=false are skipped.
			foreach (var info in m_LinkInfos)
			{
				if (!info.isCareClick)
				{
					continue;
				}

				var boxes = info.boxes;
				for (var i = 0; i < boxes.Count; ++i)
				{
					if (boxes[i].Contains(lp))
					{
						UISystemProfilerApi.AddMarker("TextExpand.onClick", this);
						m_OnLinkClick.Invoke(info.type);
						return;
					}
				}
			}
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
		}

		public void OnPointerDown(PointerEventData eventData)
		{
		}

		protected void UpdateOutputText()
		{
			m_Text = GetOutputText(m_orignalText);
		}

		/// <summary>
		/// 搜索超链接标签 重新拼接output text
		/// </summary>
		/// <param name="outputText"></param>
		protected virtual string GetOutputText(string outputText)
		{
			s_TextBuilder.Length = 0;
			m_LinkInfos.Clear();
			int indexText = 0;

			foreach (Match match in s_LinkRegex.Matches(outputText))
			{
				var length = s_LinkRegexDetail.Matches(match.Groups["DETAIL"].Value).Count;
				if (length == 0)
				{
					// A tag with no recognised attribute is not consumed, so its raw markup stays
					// in the output through the next Substring.
					continue;
				}

				s_TextBuilder.Append(outputText.Substring(indexText, match.Index - indexText));

				var info = new LinkInfo();
				// Example: with "ab" already output and content "xyz", start is 8 and end is (2 +
				// 3 - 1) * 4 + 3 = 19, spanning the vertices 8 to 19 of the three characters.
				info.startIndex = s_TextBuilder.Length * 4;
				info.endIndex = (s_TextBuilder.Length + match.Groups["CONTENT"].Length - 1) * 4 + 3;
				var matches = s_LinkRegexDetail.Matches(match.Groups["DETAIL"].Value);

				// A later attribute of the same kind overwrites an earlier one; a colour that
				// fails to parse leaves the transparent default.
				foreach (Match item in matches)
				{
					if (!string.IsNullOrEmpty(item.Groups["TYPE"].Value))
					{
						info.type = item.Groups["TYPE"].Value;
					}
					if (!string.IsNullOrEmpty(item.Groups["CLICK"].Value))
					{
						info.isCareClick = bool.Parse(item.Groups["CLICK"].Value);
					}
					if (!string.IsNullOrEmpty(item.Groups["BGCOLOR"].Value))
					{
						Color color = new Color(0, 0, 0, 0);
						if (ColorUtility.TryParseHtmlString(item.Groups["BGCOLOR"].Value, out color))
						{
							info.bgImageColor = color;
						}
					}
				}

				m_LinkInfos.Add(info);
				s_TextBuilder.Append(match.Groups["CONTENT"].Value);
				indexText = match.Index + match.Length;
			}
			// Appends the tail after the last consumed tag, or the whole string when no tag was
			// consumed.
			s_TextBuilder.Append(outputText.Substring(indexText, outputText.Length - indexText));
			return s_TextBuilder.ToString();
		}

		/// <summary>
		/// 搜索超链接标签 截取显示文本
		/// </summary>
		/// <param name="outputText"></param>
		public string GetViewText(string outputText)
		{
			// Strips tags the same way as GetOutputText but leaves m_LinkInfos untouched.
			s_TextBuilder.Length = 0;
			int indexText = 0;

			foreach (Match match in s_LinkRegex.Matches(outputText))
			{
				var length = s_LinkRegexDetail.Matches(match.Groups["DETAIL"].Value).Count;
				if (length == 0)
				{
					continue;
				}

				s_TextBuilder.Append(outputText.Substring(indexText, match.Index - indexText));
				s_TextBuilder.Append(match.Groups["CONTENT"].Value);
				indexText = match.Index + match.Length;
			}
			s_TextBuilder.Append(outputText.Substring(indexText, outputText.Length - indexText));
			return s_TextBuilder.ToString();
		}

		public override string text
		{
			get
			{
				return m_Text;
			}
			set
			{
				// A null or empty value clears both strings unless m_Text is already empty. A
				// non-empty value is stored as the source only if it differs, and SetVerticesDirty
				// then derives m_Text from it.
				if (string.IsNullOrEmpty(value))
				{
					if (string.IsNullOrEmpty(m_Text))
						return;
					m_Text = "";
					m_orignalText = "";
					SetVerticesDirty();
				}
				else if (m_orignalText != value)
				{
					m_orignalText = value;
					SetVerticesDirty();
					this.SetLayoutDirty();
				}
			}
		}

		/// <summary>
		/// linkUI click callback
		/// </summary>
		public LinkClickEvent onLinkClick
		{
			get
			{
				return m_OnLinkClick;
			}
			set
			{
				m_OnLinkClick = value;
			}
		}

		/// <summary>
		/// Mesh populate callback
		/// </summary>
		public MeshPopulateEvent onMeshPopulateEnd
		{
			get
			{
				return m_OnMeshPopulateEnd;
			}
			set
			{
				m_OnMeshPopulateEnd = value;
			}
		}
	}
}

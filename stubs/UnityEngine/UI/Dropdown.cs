// Stand-in for the Unity engine: Dropdown, a list of options and the index chosen; choosing another
// one invokes onValueChanged, and the caption shows the chosen option's text. Shown, it lists its
// options as the engine does: "Dropdown List" (a ScrollRect) whose Viewport/Content holds the
// inactive item template and a toggle "Item N: text" an option; a tap on one chooses it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }

            public string text { get; set; }
            public Sprite image { get; set; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        List<OptionData> m_Options = new List<OptionData>();
        int m_Value;

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public Text captionText { get; set; }

        public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }

        /// <summary>Whether the option list is open (Show opens it, Hide or a choice closes it).</summary>
        public bool IsExpanded { get; private set; }

        public int value { get { return m_Value; } set { Set(value); } }

        void Set(int input, bool sendCallback = true)
        {
            int v = m_Options.Count == 0 ? 0 : Mathf.Clamp(input, 0, m_Options.Count - 1);
            if (m_Value == v) return;
            m_Value = v;
            RefreshShownValue();
            if (sendCallback) onValueChanged.Invoke(m_Value);
        }

        public void RefreshShownValue()
        {
            var data = m_Options.Count > 0 && m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value] : null;
            if (captionText != null) captionText.text = data == null ? "" : data.text ?? "";
        }

        public void AddOptions(List<OptionData> options) { m_Options.AddRange(options); RefreshShownValue(); }

        public void AddOptions(List<string> options)
        {
            foreach (var s in options) m_Options.Add(new OptionData(s));
            RefreshShownValue();
        }

        public void AddOptions(List<Sprite> options)
        {
            foreach (var s in options) m_Options.Add(new OptionData(s));
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        GameObject m_List;

        public void Show()
        {
            if (!IsActive() || !IsInteractable() || m_List != null) return;
            IsExpanded = true;
            m_List = NewChild("Dropdown List", transform);
            var content = NewChild("Content", NewChild("Viewport", m_List.transform).transform);
            m_List.AddComponent<ScrollRect>().content = (RectTransform)content.transform;
            NewChild("Item", content.transform).SetActive(false);
            for (int i = 0; i < m_Options.Count; i++)
            {
                int index = i;
                var item = NewChild("Item " + i + ": " + m_Options[i].text, content.transform).AddComponent<Toggle>();
                item.isOn = i == m_Value;
                item.onValueChanged.AddListener(on => { Hide(); Set(index); });
            }
        }

        public void Hide()
        {
            IsExpanded = false;
            if (m_List != null) Destroy(m_List);
            m_List = null;
        }

        static GameObject NewChild(string name, Transform parent)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go;
        }

        public virtual void OnPointerClick(PointerEventData eventData) { Show(); }
    }
}

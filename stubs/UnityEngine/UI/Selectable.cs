// Stand-in for the Unity engine: Selectable, the base of the UI controls that take input. It is
// interactable when its flag is set and no CanvasGroup above it turns input off.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        bool m_interactable = true;

        public bool interactable { get { return m_interactable; } set { m_interactable = value; } }

        public virtual bool IsInteractable()
        {
            if (!m_interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (g.enabled && !g.interactable) return false;
                    if (g.enabled && g.ignoreParentGroups) return true;
                }
            }
            return true;
        }

        /// <summary>Makes it the event system's selected object.</summary>
        public virtual void Select()
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
        }

        /// <summary>Whether the pointer is over it (between OnPointerEnter and OnPointerExit).</summary>
        protected bool IsHighlighted { get; private set; }

        public virtual void OnPointerEnter(PointerEventData eventData) { IsHighlighted = true; }

        public virtual void OnPointerExit(PointerEventData eventData) { IsHighlighted = false; }

        /// <summary>Whether the pointer is held down on it.</summary>
        protected bool IsPressed { get; private set; }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) IsPressed = true;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) IsPressed = false;
        }
    }
}

// Stand-in for the Unity engine: ScrollRect, a content rectangle moved inside a viewport by drags.
// Its normalized positions are computed from the content and viewport rectangles; a move invokes
// onValueChanged with the normalized position.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Content moves freely. With no movement type, drags and inertia never clamp it or pull it
    /// back elastically into the viewport as the engine's default does. Mouse-wheel scrolling is
    /// absent, since no scroll handler is implemented, and there are no scrollbars.
    /// </summary>
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        RectTransform m_viewport;
        [NonSerialized] bool m_dragging;
        [NonSerialized] Vector2 m_prevPosition;

        public RectTransform content { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        public RectTransform viewport { get { return m_viewport; } set { m_viewport = value; } }

        protected RectTransform viewRect { get { return m_viewport != null ? m_viewport : (RectTransform)transform; } }

        /// <summary>The content's rectangle in the viewport's space.</summary>
        Rect ContentInView()
        {
            if (content == null) return new Rect(0f, 0f, 0f, 0f);
            var corners = new Vector3[4];
            content.GetWorldCorners(corners);
            var view = viewRect;
            var min = view.InverseTransformPoint(corners[0]);
            var max = view.InverseTransformPoint(corners[2]);
            return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
        }

        float GetNormalized(int axis)
        {
            var c = ContentInView();
            var v = viewRect.rect;
            float hidden = c.size[axis] - v.size[axis];
            if (hidden <= 0f) return v.min[axis] > c.min[axis] ? 1f : 0f;
            return (v.min[axis] - c.min[axis]) / hidden;
        }

        void SetNormalized(float value, int axis)
        {
            if (content == null) return;
            var c = ContentInView();
            var v = viewRect.rect;
            float hidden = c.size[axis] - v.size[axis];
            float want = v.min[axis] - value * hidden;
            float delta = want - c.min[axis];
            if (Mathf.Abs(delta) < 0.01f) return;
            var move = Vector3.zero;
            move[axis] = delta;
            var world = viewRect.localToWorldMatrix.MultiplyVector(move);
            content.localPosition += content.parent == null ? world : content.parent.InverseTransformVector(world);
            velocity = Vector2.zero;
            onValueChanged.Invoke(normalizedPosition);
        }

        public float horizontalNormalizedPosition { get { return GetNormalized(0); } set { SetNormalized(value, 0); } }
        public float verticalNormalizedPosition { get { return GetNormalized(1); } set { SetNormalized(value, 1); } }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                SetNormalized(value.x, 0);
                SetNormalized(value.y, 1);
            }
        }

        public virtual void StopMovement() { velocity = Vector2.zero; }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (!horizontal) position.x = content.anchoredPosition.x;
            if (!vertical) position.y = content.anchoredPosition.y;
            if (position == content.anchoredPosition) return;
            content.anchoredPosition = position;
            onValueChanged.Invoke(normalizedPosition);
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null) return;
            m_dragging = true;
            m_prevPosition = content.anchoredPosition;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null) return;
            SetContentAnchoredPosition(content.anchoredPosition + eventData.delta);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            m_dragging = false;
        }

        /// <summary>Keeps the velocity as the movement since the last frame while dragging, and lets it
        /// slow down with the deceleration rate afterwards.</summary>
        protected virtual void LateUpdate()
        {
            if (content == null) return;
            float dt = Time.unscaledDeltaTime;
            if (m_dragging)
            {
                if (dt > 0f) velocity = (content.anchoredPosition - m_prevPosition) / dt;
                m_prevPosition = content.anchoredPosition;
            }
            else if (inertia && velocity != Vector2.zero && dt > 0f)
            {
                var v = velocity * Mathf.Pow(decelerationRate, dt);
                if (v.magnitude < 1f) v = Vector2.zero;
                velocity = v;
                SetContentAnchoredPosition(content.anchoredPosition + v * dt);
            }
        }
    }

    /// <summary>Clips its children to its rectangle; nothing is drawn, so it keeps only its state.</summary>
    public class RectMask2D : MonoBehaviour
    {
    }
}

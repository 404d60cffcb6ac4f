using UnityEngine;
using UnityEngine.EventSystems;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Passes the pointer events of its object (press, release, enter, exit, click) to plain
    /// delegates that get the object, for controls that need more than a button's click.
    /// </summary>
    public class EventTriggerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,
        IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        public delegate void VoidDelegate(GameObject go);

        public VoidDelegate onDown;
        public VoidDelegate onUp;
        public VoidDelegate onEnter;
        public VoidDelegate onExit;
        public VoidDelegate onClick;

        /// <summary>
        /// The listener on the object, added when it has none.
        /// </summary>
        public static EventTriggerListener Get(GameObject go)
        {
            var listener = go.GetComponent<EventTriggerListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerListener>();
            }
            return listener;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (onDown != null)
            {
                onDown(gameObject);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (onUp != null)
            {
                onUp(gameObject);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (onEnter != null)
            {
                onEnter(gameObject);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (onExit != null)
            {
                onExit(gameObject);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (onClick != null)
            {
                onClick(gameObject);
            }
        }
    }
}

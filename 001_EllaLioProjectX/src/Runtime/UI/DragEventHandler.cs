/*
 * Turns event-system drag callbacks into C# events. Begin and drag events carry the pointer
 * position converted into this object's RectTransform local space; the end event carries no
 * position.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 拖拽事件
    /// </summary>
    public class DragEventHandler : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        public event Action<Vector2> EventOnBeginDrag;
        public event Action<Vector2> EventOnDrag;
        public event Action EventOnEndDrag;

        public void OnBeginDrag(PointerEventData eventData)
        {
            // The screen-to-local conversion uses the camera that received the press. It casts the
            // transform to RectTransform, so the component is meant to sit on a UI element.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.gameObject.transform as RectTransform, eventData.position, eventData.pressEventCamera, out var mousePos);
            EventOnBeginDrag?.Invoke(mousePos);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            EventOnEndDrag?.Invoke();
        }

        public void OnDrag(PointerEventData eventData)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.gameObject.transform as RectTransform, eventData.position, eventData.pressEventCamera, out var mousePos);
            EventOnDrag?.Invoke(mousePos);
        }
    }
}

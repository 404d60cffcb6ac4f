/*
 * Lets a UI element take pointer and drag input and then, on request, hand the same event to
 * whatever lies beneath it. Each of the six handlers raises its own event and then the shared
 * EventOnPointEventRaise. Each passes the event data together with the matching Pass method, and
 * nothing is forwarded unless a subscriber calls that method. Forwarding repeats the raycast at
 * the event's position and runs the handler on the next hit below this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 事件穿透
    /// </summary>
    public class PassAllEventUIController : UIBehaviour, IPointerClickHandler,
        IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        /// <summary>
        /// Subscribers get the event data plus a callback; calling the callback forwards the click
        /// downward, and calling it from several subscribers forwards it that many times.
        /// </summary>
        public event Action<PointerEventData, Action<PointerEventData>> EventOnPointClick;

        public void OnPointerClick(PointerEventData eventData)
        {
            EventOnPointClick?.Invoke(eventData, PassPointerClick);
            EventOnPointEventRaise?.Invoke(eventData, PassPointerClick);
        }

        public void PassPointerClick(PointerEventData eventData)
        {
            this.PassEvent(eventData, ExecuteEvents.pointerClickHandler);
        }

        public event Action<PointerEventData, Action<PointerEventData>> EventOnPointDown;

        public void OnPointerDown(PointerEventData eventData)
        {
            EventOnPointDown?.Invoke(eventData, PassPointerDown);
            EventOnPointEventRaise?.Invoke(eventData, PassPointerDown);
        }

        public void PassPointerDown(PointerEventData eventData)
        {
            this.PassEvent(eventData, ExecuteEvents.pointerDownHandler);
        }

        public event Action<PointerEventData, Action<PointerEventData>> EventOnPointUp;

        public void OnPointerUp(PointerEventData eventData)
        {
            EventOnPointUp?.Invoke(eventData, PassPointerUp);
            EventOnPointEventRaise?.Invoke(eventData, PassPointerUp);
        }

        public void PassPointerUp(PointerEventData eventData)
        {
            this.PassEvent(eventData, ExecuteEvents.pointerUpHandler);
        }

        public event Action<PointerEventData, Action<PointerEventData>> EventOnBeginDrag;

        public void OnBeginDrag(PointerEventData eventData)
        {
            EventOnBeginDrag?.Invoke(eventData, PassBeginDrag);
            EventOnPointEventRaise?.Invoke(eventData, PassBeginDrag);
        }

        public void PassBeginDrag(PointerEventData eventData)
        {
            this.PassEvent(eventData, ExecuteEvents.beginDragHandler);
        }

        public event Action<PointerEventData, Action<PointerEventData>> EventOnEndDrag;

        public void OnEndDrag(PointerEventData eventData)
        {
            EventOnEndDrag?.Invoke(eventData, PassEndDrag);
            EventOnPointEventRaise?.Invoke(eventData, PassEndDrag);
        }

        public void PassEndDrag(PointerEventData eventData)
        {
            this.PassEvent(eventData, ExecuteEvents.endDragHandler);
        }

        public event Action<PointerEventData, Action<PointerEventData>> EventOnDrag;

        public void OnDrag(PointerEventData eventData)
        {
            EventOnDrag?.Invoke(eventData, PassOnDrag);
            EventOnPointEventRaise?.Invoke(eventData, PassOnDrag);
        }

        /// <summary>
        /// Raised by all six handlers after their type-specific event, so one subscriber can watch
        /// every pointer type; the callback it receives is the Pass method matching that event.
        /// </summary>
        public event Action<PointerEventData, Action<PointerEventData>> EventOnPointEventRaise;

        public void PassOnDrag(PointerEventData eventData)
        {
            this.PassEvent(eventData, ExecuteEvents.dragHandler);
        }

        protected void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
        {
            Debug.LogWarning("[PassAllEventUIController]-事件穿透-PassEvent方法开始执行");

            // RaycastAll fills the list sorted with the topmost hit first, so entries after this
            // object lie beneath it.
            List<RaycastResult> raycastResults = new List<RaycastResult>();
            EventSystem.current.RaycastAll(data, raycastResults);
            GameObject currentGameObject = this.gameObject;

            // Example: hits [A, self, self, B] skip A, mark self as found, skip the repeated self
            // and send to B; hits [A, self] send nothing.
            bool isFoundSelf = false;
            for (int i = 0; i < raycastResults.Count; ++i)
            {
                if (isFoundSelf)
                {
                    if (currentGameObject != raycastResults[i].gameObject)
                    {
                        Debug.LogWarning($"[PassAllEventUIController]PassEvent src go:{this.gameObject.name}, target:{raycastResults[i].gameObject.name}  func:{function.ToString()}");
                        // ExecuteHierarchy walks from the hit up through its parents and runs the
                        // first handler of type T it finds, so a child graphic without its own
                        // handler still reaches its parent.
                        ExecuteEvents.ExecuteHierarchy(raycastResults[i].gameObject, data, function);

                        return;
                    }
                }

                if (currentGameObject == raycastResults[i].gameObject)
                {
                    isFoundSelf = true;
                }
            }

            // When this object is not among the hits at all, the event goes to the topmost hit
            // instead; with no hits nothing happens.
            if (!isFoundSelf && raycastResults.Count > 0)
            {
                Debug.LogWarning($"[PassAllEventUIController]PassEvent src go:{this.gameObject.name}, target:{raycastResults[0].gameObject.name}  func:{function.ToString()}");
                ExecuteEvents.ExecuteHierarchy(raycastResults[0].gameObject, data, function);
            }

            Debug.LogWarning("[PassAllEventUIController]-事件穿透-PassEvent方法执行结束");
        }
    }
}

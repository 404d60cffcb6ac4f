/*
 * Forwards a click on this UI element, one frame later, to the first object hit beneath it. The
 * click handler starts a coroutine that waits a frame and then repeats the raycast at the event's
 * position. Press and release are accepted but do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class PassEventUIController : MonoBehaviour, IPointerClickHandler,
        IPointerDownHandler, IPointerUpHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            StartCoroutine(PassEventNextFrame(eventData));
        }

        public void OnPointerDown(PointerEventData eventData)
        {
        }

        public void OnPointerUp(PointerEventData eventData)
        {
        }

        protected IEnumerator PassEventNextFrame(PointerEventData eventData)
        {
            // Yielding null resumes the coroutine on the next frame, after the current click has
            // finished dispatching.
            yield return null;

            PassEvent(eventData, ExecuteEvents.pointerClickHandler);
            
        }

        protected void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
            where T : IEventSystemHandler
        {
            List<RaycastResult> raycastResults = new List<RaycastResult>();
            EventSystem.current.RaycastAll(data, raycastResults);
            GameObject currentGameObject = this.gameObject;

            bool isFoundSelf = false;
            // Only the first different object after this one in the sorted hits gets the click; if
            // this object is not hit, or nothing lies beneath it, the click is dropped.
            for (int i = 0; i < raycastResults.Count; ++i)
            {
                if (isFoundSelf)
                {
                    if (currentGameObject != raycastResults[i].gameObject)
                    {
                        ExecuteEvents.ExecuteHierarchy(raycastResults[i].gameObject, data, function);

                        break;
                    }
                }

                if (currentGameObject == raycastResults[i].gameObject)
                {
                    isFoundSelf = true;
                }
            }
        }
    }
}

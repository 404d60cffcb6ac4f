/*
 * Forwards a scroll view's begin-drag, end-drag and pointer-down callbacks as plain C# events, so
 * other code can react without implementing the EventSystem handler interfaces itself.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
namespace EllaLio.ZendaNex.Runtime.UI
{
    [AddComponentMenu("UIExtend/ScrollViewEventHandler", 16)]
    public class ScrollViewEventHandler : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IEndDragHandler
    {
        public event System.Action EventOnScrollViewDragBegin;
        public event System.Action EventOnScrollViewDragEnd;
        public event System.Action EventOnScrollViewClick;

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (this.EventOnScrollViewDragBegin != null)
            {
                this.EventOnScrollViewDragBegin();
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (this.EventOnScrollViewDragEnd != null)
            {
                this.EventOnScrollViewDragEnd();
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (this.EventOnScrollViewClick != null)
            {
                this.EventOnScrollViewClick();
            }
        }

        /// <summary>
        /// Pointer down raises the click event at the first touch, so a press that turns into a
        /// drag raises both the click and the drag-begin events.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (this.EventOnScrollViewClick != null)
            {
                this.EventOnScrollViewClick();
            }
        }
    }
}

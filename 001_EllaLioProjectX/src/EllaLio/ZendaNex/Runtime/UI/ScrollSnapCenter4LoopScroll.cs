/*
 * Keeps one item of a LoopScrollRect centred in the viewport and reports which item is centred.
 * When a drag ends, it picks a target index from fling speed, the nearest centre or the drag
 * distance, and stores that as an absolute item index. LateUpdate then eases the content toward
 * the matching position each frame until it is within one unit. Target positions are computed
 * relative to the scroll rect's StartItemIndex, so the target is recomputed whenever that index
 * changes mid-snap.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace EllaLio.ZendaNex.Runtime.UI
{
    public class ScrollSnapCenter4LoopScroll : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        public float m_itemSize = 100;
        public ScrollSnapDirection m_scrollSnapDir;
        public ScrollSnapPageType m_scrollSnapPageType;
        /// <summary>
        /// Fraction of m_itemSize the pointer must travel, in screen units, before a non-swipe drag
        /// moves to a neighbouring item; with 100 and 0.1 that is more than 10.
        /// </summary>
        public float m_dragPercentage = 0.1F;

        [Header("回弹的敏感度")]
        public float m_sensitivity = 10f;

        [Header("是否允许快速滑动")]
        public bool m_isEnableSwipe = true;

        [Header("快速滑动的阈值")]
        public float m_swipeVelocity = 400.0f;

        public event System.Action<int> EventOnCenterItemChanged;
        public event System.Action EventOnEndDrag;

        /// <summary>
        /// StartItemIndex and EndItemIndex as last recorded; LateUpdate compares them with the live
        /// values to detect a change while snapping.
        /// </summary>
        private int m_scrollStartIndex;
        private int m_scrollEndIndex;
        private bool m_isSnaping;
        private Vector2 m_snapPosition;
        /// <summary>
        /// Absolute index of the snap target, kept so the relative target position can be rebuilt
        /// when the scroll rect's start index moves.
        /// </summary>
        private int m_snapIndex;
        private int m_itemCount;
        private LoopScrollRect m_scrollRect;

        /// <summary>
        /// Starts at 0, so no change event fires until the centre first moves off index 0.
        /// </summary>
        private int m_currentCenterIndex;

        private int m_beginDragCenterIndex;
        private Vector2 m_beginDragPosition;
        private Vector2 m_endFragPosition;

        private void Awake()
        {
            m_scrollRect = GetComponent<LoopScrollRect>();
        }

        void LateUpdate()
        {
            if (m_scrollRect == null)
            {
                return;
            }
            if (m_isSnaping)
            {
                // The start or end index has moved since the target was computed, so the position
                // is rebuilt from the absolute m_snapIndex to keep aiming at the same item.
                if (m_scrollStartIndex != m_scrollRect.StartItemIndex || m_scrollEndIndex != m_scrollRect.EndItemIndex)
                {
                    RecordStartAndEndIndex();
                    var snapIndex = m_snapIndex - m_scrollStartIndex;
                    m_snapPosition = ComputeSnapCenterPosition(snapIndex);
                }
                // Each frame covers a fraction sensitivity × deltaTime of the remaining distance,
                // e.g. 10 × 0.016 = 0.16; at 1 or more, Lerp clamps and lands at once.
                m_scrollRect.content.anchoredPosition = Vector3.Lerp(m_scrollRect.content.anchoredPosition, m_snapPosition, m_sensitivity * Time.deltaTime);

                // Within one unit the content is placed exactly and velocity cleared; without
                // this, the lerp would approach the target forever.
                if (Vector2.Distance(m_scrollRect.content.anchoredPosition, m_snapPosition) < 1)
                {
                    m_scrollRect.content.anchoredPosition = m_snapPosition;
                    m_scrollRect.velocity = Vector2.zero;
                    m_isSnaping = false;
                }
            }

            // The centre check runs every frame, not only while snapping, so free scrolling also
            // raises the event.
            if (m_itemCount > 0)
            {
                var idx = GetCenterItemIndexUnclamped() + m_scrollRect.StartItemIndex;
                if (idx != m_currentCenterIndex)
                {
                    m_currentCenterIndex = idx;
                    if (this.EventOnCenterItemChanged != null)
                    {
                        this.EventOnCenterItemChanged(idx);
                    }
                }
            }
        }

        public void SetItemCount(int count)
        {
            m_itemCount = count;
            if (m_scrollRect != null)
            {
                if (m_scrollSnapDir == ScrollSnapDirection.Horizontal)
                {
                    // Adds one viewport length so the first and last items can both reach the
                    // centre, e.g. 5 items of 100 in a 300 viewport give 400 + 300 = 700.
                    m_scrollRect.content.sizeDelta = new Vector2((count - 1) * m_itemSize + m_scrollRect.viewport.rect.width, m_scrollRect.content.sizeDelta.y);
                }
                else
                {
                    m_scrollRect.content.sizeDelta = new Vector2(m_scrollRect.content.sizeDelta.x, (count - 1) * m_itemSize + m_scrollRect.viewport.rect.height);
                }
            }
        }

        public int GetItemCount()
        {
            return m_itemCount;
        }

        public Vector2 ComputeItemPosition(int idx)
        {
            if (m_scrollRect == null)
            {
                return Vector2.zero;
            }
            if (m_scrollSnapDir == ScrollSnapDirection.Horizontal)
            {
                // Centre of item idx along the content, e.g. idx 2, size 100, viewport 300 gives
                // 350.
                return new Vector2(idx * m_itemSize + m_scrollRect.viewport.rect.width * 0.5F, 0);
            }
            else
            {
                return new Vector2(0, -(idx * m_itemSize + m_scrollRect.viewport.rect.height * 0.5F));
            }
        }

        public int GetCenterItemIndexUnclamped()
        {
            if (m_itemCount <= 0)
            {
                return 0;
            }
            if (m_scrollRect == null)
            {
                return 0;
            }
            var currentIndex = 0;
            if (m_scrollSnapDir == ScrollSnapDirection.Horizontal)
            {
                // Content moves to negative x to reveal later items, hence the negation; x = -230
                // with size 100 gives round(2.3) = 2. Vertically, positive y reveals later items.
                currentIndex = Mathf.RoundToInt(-m_scrollRect.content.anchoredPosition.x / m_itemSize);
            }
            else
            {
                currentIndex = Mathf.RoundToInt(m_scrollRect.content.anchoredPosition.y / m_itemSize);
            }
            return currentIndex;
        }

        public void Snap(int idx, bool smooth = true)
        {
            if (m_scrollRect == null)
            {
                return;
            }
            m_snapIndex = idx;
            RecordStartAndEndIndex();
            // Turns the absolute index into one relative to the scroll rect's current start, which
            // is what ComputeSnapCenterPosition expects.
            idx = idx - m_scrollRect.StartItemIndex;
            var snapPosition = ComputeSnapCenterPosition(idx);
            Snap(snapPosition);
            // Jumps straight to the target and calls LateUpdate, so the centre-change event fires
            // in this same call.
            if (!smooth)
            {
                m_scrollRect.content.anchoredPosition = m_snapPosition;
                m_isSnaping = false;
                LateUpdate();
            }
        }

        private int GetItemIndexByDragDistance()
        {
            var ret = m_beginDragCenterIndex;

            var content = m_scrollRect.content.GetComponent<RectTransform>();

            var dragDelta = m_endFragPosition - m_beginDragPosition;
            if (m_scrollSnapDir == ScrollSnapDirection.Horizontal)
            {
                // The move must exceed m_dragPercentage of one item; the m_itemSize check avoids
                // dividing by zero.
                if (m_itemSize != 0 && System.Math.Abs(dragDelta.x) / m_itemSize > m_dragPercentage)
                {
                    // Dragging right reveals the previous item, dragging left the next.
                    if (dragDelta.x > 0)
                    {
                        ret--;
                    }
                    else if (dragDelta.x < 0)
                    {
                        ret++;
                    }
                }
            }
            else if (m_scrollSnapDir == ScrollSnapDirection.Vertical)
            {
                if (m_itemSize != 0 && System.Math.Abs(dragDelta.y) / m_itemSize > m_dragPercentage)
                {
                    // Vertically the sense is reversed: dragging up reveals the next item.
                    if (dragDelta.y > 0)
                    {
                        ret++;
                    }
                    else if (dragDelta.y < 0)
                    {
                        ret--;
                    }
                }
            }

            // Keeps the result within 0 to m_itemCount - 1.
            if (ret < 0)
            {
                ret = 0;
            }
            if (ret >= m_itemCount)
            {
                ret = m_itemCount - 1;
            }
            return ret;
        }

        private int GetItemIndexBySwipeDistance()
        {
            var ret = m_beginDragCenterIndex;
            var dragDelta = m_endFragPosition - m_beginDragPosition;
            if (m_scrollSnapDir == ScrollSnapDirection.Horizontal)
            {
                // A swipe moves one item in the drag direction, with no distance threshold.
                if (m_itemSize != 0)
                {
                    if (dragDelta.x > 0)
                    {
                        ret--;
                    }
                    else if (dragDelta.x < 0)
                    {
                        ret++;
                    }
                }
            }
            else if (m_scrollSnapDir == ScrollSnapDirection.Vertical)
            {
                if (m_itemSize != 0)
                {
                    if (dragDelta.y > 0)
                    {
                        ret++;
                    }
                    else if (dragDelta.y < 0)
                    {
                        ret--;
                    }
                }
            }
            if (ret < 0)
            {
                ret = 0;
            }
            if (ret >= m_itemCount)
            {
                ret = m_itemCount - 1;
            }
            return ret;
        }

        private Vector2 ComputeSnapCenterPosition(int idx)
        {
            if (m_scrollRect == null)
            {
                return Vector2.zero;
            }
            if (m_scrollSnapDir == ScrollSnapDirection.Horizontal)
            {
                // Only the snap axis changes; the other axis keeps its current value.
                return new Vector2(-idx * m_itemSize, m_scrollRect.content.anchoredPosition.y);
            }
            else
            {
                Vector2 result = m_scrollRect.content.anchoredPosition;
                result.y = idx * m_itemSize;
                return result;
            }
        }

        private void Snap(Vector2 p)
        {
            if (m_scrollRect == null)
            {
                return;
            }
            m_snapPosition = p;
            // Clears inertia so the scroll rect's own movement does not fight the lerp.
            m_scrollRect.velocity = Vector2.zero;
            m_isSnaping = true;
        }

        /// <summary>
        /// A fast swipe, when enabled, takes priority; otherwise Center mode picks the nearest item
        /// and any other mode uses drag distance.
        /// </summary>
        private int GetNextItemIndex()
        {
            if (m_isEnableSwipe)
            {
                if (IsSwipe())
                {
                    return GetItemIndexBySwipeDistance();
                }
            }

            if (m_scrollSnapPageType == ScrollSnapPageType.Center)
            {
                return GetCenterItemIndexUnclamped() + m_scrollRect.StartItemIndex;
            }

            return GetItemIndexByDragDistance();
        }


        private bool IsSwipe()
        {
            if (m_scrollSnapDir == ScrollSnapDirection.Horizontal)
            {
                // Uses the absolute value of m_swipeVelocity, so a negative threshold behaves like
                // a positive one.
                return Mathf.Abs(m_scrollRect.velocity.x) > Mathf.Abs(m_swipeVelocity);
            }
            else
            {
                return Mathf.Abs(m_scrollRect.velocity.y) > Mathf.Abs(m_swipeVelocity);
            }
        }


        public void OnBeginDrag(PointerEventData eventData)
        {
            if (m_scrollRect == null)
            {
                return;
            }
            // Stops any running snap so the lerp does not pull against the user's drag.
            m_isSnaping = false;
            m_beginDragPosition = eventData.position;
            m_beginDragCenterIndex = m_currentCenterIndex;
            RecordStartAndEndIndex();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (m_scrollRect == null)
            {
                return;
            }
            m_endFragPosition = eventData.position;
            // Refreshes the count from totalCount before the clamping in GetNextItemIndex uses it.
            m_itemCount = m_scrollRect.totalCount;
            // Must run before Snap, which zeroes the velocity that IsSwipe reads.
            m_snapIndex = GetNextItemIndex();
            RecordStartAndEndIndex();
            Snap(m_snapIndex);

            if (this.EventOnEndDrag != null)
            {
                this.EventOnEndDrag();
            }
        }

        private void RecordStartAndEndIndex()
        {
            m_scrollStartIndex = m_scrollRect.StartItemIndex;
            m_scrollEndIndex = m_scrollRect.EndItemIndex;
        }
    }
}

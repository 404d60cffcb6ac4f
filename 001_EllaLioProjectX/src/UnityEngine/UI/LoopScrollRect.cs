using System.Collections.Generic;
using MarchingBytes;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A scroll list that holds cells only for the items in view. Item i sits at i cell sizes
    /// from the start of the content; the cells (taken from prefabPool by prefabPoolName) of the
    /// items that the viewport shows are laid out there, and when the content moves the cells of
    /// items that left the view go back to the pool and cells for the new ones come out of it.
    /// A cell is told its item by the message ScrollCellIndex(int) (ScrollItemBaseUIController
    /// answers it). Subclasses give the scroll axis.
    /// </summary>
    public abstract class LoopScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public EasyObjectPool prefabPool;
        public string prefabPoolName;
        public int totalCount;
        public RectTransform content;
        public RectTransform viewport;
        // How much of the velocity is left after a second of free scrolling.
        public float decelerationRate = 0.135f;
        // Whether drags move the list; only the list's own axis counts.
        public bool horizontal = true;
        public bool vertical = true;
        // Whether the list keeps gliding after a drag is released; off, it stops where the drag
        // left it.
        [SerializeField]
        protected bool m_Inertia = true;

        private readonly List<GameObject> m_cellList = new List<GameObject>();
        private int m_startItemIndex;
        private float m_cellSize;
        private Vector2 m_velocity;
        private bool m_isDragging;

        // 1 for a vertical list (positions grow along -y), 0 for a horizontal one.
        protected abstract int ScrollAxis { get; }

        public int StartItemIndex
        {
            get { return m_startItemIndex; }
        }

        public int EndItemIndex
        {
            get { return m_startItemIndex + m_cellList.Count; }
        }

        public Vector2 velocity
        {
            get { return m_velocity; }
            set { m_velocity = value; }
        }

        /// <summary>
        /// 0 at the start of the list, 1 at its end, on the scroll axis; the other axis reads 0.
        /// </summary>
        public Vector2 normalizedPosition
        {
            get
            {
                var pos = Vector2.zero;
                pos[ScrollAxis] = GetNormalizedOffset();
                return pos;
            }
            set
            {
                SetNormalizedOffset(value[ScrollAxis]);
            }
        }

        /// <summary>
        /// As in ScrollRect: 1 at the top of a vertical list, 0 at its bottom.
        /// </summary>
        public float verticalNormalizedPosition
        {
            get { return ScrollAxis == 1 ? 1f - GetNormalizedOffset() : 0f; }
            set
            {
                if (ScrollAxis == 1)
                {
                    SetNormalizedOffset(1f - value);
                }
            }
        }

        /// <summary>
        /// Rebuilds the cells with the item at offset first in view.
        /// </summary>
        public virtual void RefillCells(int offset = 0)
        {
            ReturnAllCells();
            m_velocity = Vector2.zero;
            m_startItemIndex = Mathf.Clamp(offset, 0, Mathf.Max(totalCount - 1, 0));
            UpdateContentSize();
            SetOffset(m_startItemIndex * m_cellSize);
            UpdateCells(true);
            // The cell size may only be known now that a cell exists.
            SetOffset(offset * m_cellSize);
            UpdateCells(false);
        }

        /// <summary>
        /// Rebuilds the cells; with isScroll the view goes to the end of the list, else it stays
        /// where it is.
        /// </summary>
        public void RefillCellsFromEnd(bool isScroll = true)
        {
            ReturnAllCells();
            m_velocity = Vector2.zero;
            UpdateContentSize();
            SetOffset(isScroll ? GetMaxOffset() : GetOffset());
            UpdateCells(true);
        }

        /// <summary>
        /// Rebuilds the cells from startIndex without moving the content (the cells' items are
        /// filled again, e.g. after the data changed).
        /// </summary>
        public void RefillCellsWithKeepingContentAnchoredPosition(int startIndex)
        {
            ReturnAllCells();
            UpdateContentSize();
            SetOffset(GetOffset());
            m_startItemIndex = Mathf.Clamp(startIndex, 0, Mathf.Max(totalCount - 1, 0));
            UpdateCells(true);
        }

        /// <summary>
        /// Returns every cell to the pool; the list is empty until the next refill.
        /// </summary>
        public void ClearCells()
        {
            ReturnAllCells();
            totalCount = 0;
            m_startItemIndex = 0;
            UpdateContentSize();
            SetOffset(0f);
        }

        /// <summary>
        /// The active cells, in item order; added to result when it is given.
        /// </summary>
        public List<GameObject> GetActiveGameObjectListInContext(List<GameObject> result = null)
        {
            result = result ?? new List<GameObject>();
            foreach (var cell in m_cellList)
            {
                if (cell != null && cell.activeSelf)
                {
                    result.Add(cell);
                }
            }
            return result;
        }

        /// <summary>
        /// Every object under the content, active or not; added to result when it is given.
        /// </summary>
        public List<GameObject> GetAllGameObjectListInContext(List<GameObject> result = null)
        {
            result = result ?? new List<GameObject>();
            if (content == null)
            {
                return result;
            }
            for (int i = 0; i < content.childCount; ++i)
            {
                result.Add(content.GetChild(i).gameObject);
            }
            return result;
        }

        public GameObject GetFirstGameObjectInViewRect()
        {
            int index = GetFirstIndexInView();
            return GetCellOfItem(index);
        }

        public GameObject GetLastGameObjectInViewRect()
        {
            int index = GetFirstIndexInView() + GetViewItemCount() - 1;
            return GetCellOfItem(Mathf.Min(index, EndItemIndex - 1));
        }

        /// <summary>
        /// Stops the gliding left from the last drag.
        /// </summary>
        public virtual void StopMovement()
        {
            m_velocity = Vector2.zero;
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            m_velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            m_isDragging = true;
            m_velocity = Vector2.zero;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_isDragging || !(ScrollAxis == 1 ? vertical : horizontal))
            {
                return;
            }
            float delta = AxisToOffset(eventData.delta[ScrollAxis]);
            SetOffset(GetOffset() + delta);
            if (Time.unscaledDeltaTime > 0f)
            {
                var v = Vector2.zero;
                v[ScrollAxis] = eventData.delta[ScrollAxis] / Time.unscaledDeltaTime;
                m_velocity = v;
            }
            UpdateCells(false);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            m_isDragging = false;
        }

        protected virtual void LateUpdate()
        {
            if (m_isDragging || content == null)
            {
                return;
            }
            float speed = m_velocity[ScrollAxis];
            if (!m_Inertia || Mathf.Abs(speed) < 1f)
            {
                m_velocity = Vector2.zero;
                // A list whose totalCount was set without a refill gets the cells of the items in
                // view here, as the library's own layout pass gives them.
                UpdateCells(false);
                return;
            }
            float dt = Time.unscaledDeltaTime;
            SetOffset(GetOffset() + AxisToOffset(speed * dt));
            m_velocity *= Mathf.Pow(decelerationRate, dt);
            UpdateCells(false);
        }

        // The offset grows as the list scrolls on: down a vertical list, right along a
        // horizontal one. Content moves up (+y) or left (-x) for that.
        private float AxisToOffset(float axisValue)
        {
            return ScrollAxis == 1 ? axisValue : -axisValue;
        }

        private float GetOffset()
        {
            if (content == null)
            {
                return 0f;
            }
            return AxisToOffset(content.anchoredPosition[ScrollAxis]);
        }

        private void SetOffset(float offset)
        {
            if (content == null)
            {
                return;
            }
            offset = Mathf.Clamp(offset, 0f, GetMaxOffset());
            var pos = content.anchoredPosition;
            pos[ScrollAxis] = ScrollAxis == 1 ? offset : -offset;
            content.anchoredPosition = pos;
        }

        private float GetViewSize()
        {
            var view = viewport != null ? viewport : transform as RectTransform;
            return view == null ? 0f : view.rect.size[ScrollAxis];
        }

        private float GetMaxOffset()
        {
            return Mathf.Max(0f, totalCount * m_cellSize - GetViewSize());
        }

        private float GetNormalizedOffset()
        {
            float max = GetMaxOffset();
            return max <= 0f ? 0f : GetOffset() / max;
        }

        private void SetNormalizedOffset(float value)
        {
            SetOffset(Mathf.Clamp01(value) * GetMaxOffset());
            UpdateCells(false);
        }

        private void UpdateContentSize()
        {
            if (content == null)
            {
                return;
            }
            var size = content.sizeDelta;
            size[ScrollAxis] = totalCount * m_cellSize;
            content.sizeDelta = size;
        }

        private int GetFirstIndexInView()
        {
            if (m_cellSize <= 0f)
            {
                return m_startItemIndex;
            }
            return Mathf.Clamp(Mathf.FloorToInt(GetOffset() / m_cellSize), 0, Mathf.Max(totalCount - 1, 0));
        }

        // Without a known cell size (no cell yet, or no layout) every item counts as in view.
        private int GetViewItemCount()
        {
            if (m_cellSize <= 0f)
            {
                return totalCount;
            }
            return Mathf.CeilToInt(GetViewSize() / m_cellSize) + 1;
        }

        /// <summary>
        /// Makes the cells match the items in view: cells of items out of view go back to the
        /// pool, items newly in view get cells. With refillAll every cell is filled again.
        /// </summary>
        private void UpdateCells(bool refillAll)
        {
            if (totalCount <= 0 || prefabPool == null || content == null)
            {
                ReturnAllCells();
                return;
            }
            int first = GetFirstIndexInView();
            int last = Mathf.Min(totalCount, first + GetViewItemCount());
            if (!refillAll && first == m_startItemIndex && last == EndItemIndex)
            {
                return;
            }
            ReturnAllCells();
            m_startItemIndex = first;
            for (int index = first; index < last; ++index)
            {
                var cell = prefabPool.GetObjectFromPool(prefabPoolName);
                if (cell == null)
                {
                    Debug.LogError(string.Format("LoopScrollRect {0} can not get a cell from pool {1}", name, prefabPoolName));
                    break;
                }
                cell.transform.SetParent(content, false);
                cell.SetActive(true);
                m_cellList.Add(cell);
                var cellRect = cell.transform as RectTransform;
                if (m_cellSize <= 0f && cellRect != null)
                {
                    m_cellSize = cellRect.rect.size[ScrollAxis];
                    UpdateContentSize();
                    if (m_cellSize > 0f)
                    {
                        last = Mathf.Min(totalCount, first + GetViewItemCount());
                    }
                }
                PlaceCell(cellRect, index);
                cell.SendMessage("ScrollCellIndex", index);
            }
        }

        private void PlaceCell(RectTransform cellRect, int index)
        {
            if (cellRect == null)
            {
                return;
            }
            var pos = cellRect.anchoredPosition;
            pos[ScrollAxis] = ScrollAxis == 1 ? -index * m_cellSize : index * m_cellSize;
            cellRect.anchoredPosition = pos;
        }

        private GameObject GetCellOfItem(int index)
        {
            int i = index - m_startItemIndex;
            return i >= 0 && i < m_cellList.Count ? m_cellList[i] : null;
        }

        private void ReturnAllCells()
        {
            foreach (var cell in m_cellList)
            {
                if (cell != null && prefabPool != null)
                {
                    prefabPool.ReturnObjectToPool(cell);
                }
            }
            m_cellList.Clear();
        }
    }
}

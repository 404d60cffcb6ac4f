using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Put on the dummy an item store list is placed under: the size the list takes there, its
    /// grid's columns and spacing, and, when IsResizeToggleRect is set, the size of its type
    /// toggle strip and of the toggles.
    /// </summary>
    public class ItemStoreListSizeDesc : MonoBehaviour
    {
        public Vector2 ListRectSize;
        public int constraintCount;
        public Vector2 SpacingSize;

        public bool IsResizeToggleRect;
        public Vector2 ToggleRectSize;
        public Vector2 ToggleCellSize;
    }
}

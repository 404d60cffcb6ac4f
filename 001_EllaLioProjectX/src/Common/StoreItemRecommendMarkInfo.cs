using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Marks a newly got item as worth a look until the player has seen it.
    /// </summary>
    [Serializable]
    public class StoreItemRecommendMarkInfo
    {
        public StoreItemType m_itemType;
        public int m_configId;
        public bool m_isBind;
        private bool m_isVisited;

        public bool IsRecommendMarkVisited()
        {
            return m_isVisited;
        }

        public void SetMarkVisited(bool isVisited)
        {
            m_isVisited = isVisited;
        }
    }
}

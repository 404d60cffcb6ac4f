/*
 * Holds the list UI controller that a filter works with. Init stores it and Clear drops the
 * reference, and both are virtual so derived filters can extend them.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ItemStoreUIFilterBase
    {
        protected ItemStoreListUIController m_itemStoreListUICtrl;

        public virtual void Init(ItemStoreListUIController uiCtrl)
        {
            m_itemStoreListUICtrl = uiCtrl;
        }

        public virtual void Clear()
        {
            m_itemStoreListUICtrl = null;
        }
    }
}

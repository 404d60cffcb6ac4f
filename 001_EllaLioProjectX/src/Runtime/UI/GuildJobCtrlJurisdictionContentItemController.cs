/*
 * Shows one guild permission as a row with one unit per configured guild job, each set to "Choose"
 * or "Forbid". After binding, it clones the bound unit template until there is a unit for every
 * job config entry. The scroll-item interface methods forward to the attached
 * ScrollItemBaseUIController. Binding must complete before Init or UpdateView, because binding
 * sets both m_scrollItem and m_unitStates.
 */
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildJobCtrlJurisdictionContentItemController : UIControllerBase, IClickableScrollItem, IClickable, IScrollItem
    {
        public ScrollItemBaseUIController m_scrollItem;

        public CommonUIStateController[] m_unitStates;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_state;

        [AutoBind("./Unit", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_unit;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Taken from the same GameObject; every interface method below depends on it.
            m_scrollItem = GetComponent<ScrollItemBaseUIController>();
            var jobInfos = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildJobInfo();
            // The array has one slot per guild job config entry, and the template fills slot 0. If
            // the config has no entries, the slot 0 assignment throws.
            m_unitStates = new CommonUIStateController[jobInfos.Count];
            m_unitStates[0] = m_unit;
            for (int i = 1; i < m_unitStates.Length; i++)
            {
                // Each clone is parented under the template's parent without keeping world
                // position, so with three jobs the row holds the template plus two siblings.
                var unitObj = GameObject.Instantiate(m_unit.gameObject);
                unitObj.transform.SetParent(m_unit.transform.parent, false);
                m_unitStates[i] = unitObj.GetComponent<CommonUIStateController>();
            }
        }
        public void Init()
        {
            m_scrollItem.Init(this, true);
        }
        /// <summary>
        /// Entry i of permissionForJob drives unit i. The array must not be longer than the job
        /// config count, or indexing m_unitStates throws.
        /// </summary>
        public void UpdateView(EllaLio.ConfigData.ConfigDataGuildPermissionInfo info, bool[] permissionForJob)
        {
            for (int i = 0; i < permissionForJob.Length; i++)
            {
                var state = permissionForJob[i] ? "Choose" : "Forbid";
                m_unitStates[i].SetToUIStateExtra(state, false, true, null);
            }
        }

        #region IClickableScrollItem implementation
        public void RegisterItemClickEvent(System.Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemClick += action;
        }

        public void UnregisterItemClickEvent(System.Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemClick -= action;
        }

        public void RegisterItemNeedFillEvent(System.Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemNeedFill += action;
        }
        public void RegisterItemDoubleClickEvent(System.Action<UIControllerBase> action)
        {

        }

        public void UnregisterItemNeedFillEvent(System.Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemNeedFill -= action;
        }

        /// <summary>
        /// The index is kept on the scroll item, which is shared with its click and fill events.
        /// </summary>
        public int GetItemIndex()
        {
            return m_scrollItem.ItemIndex;
        }

        public void SetItemIndex(int index)
        {
            m_scrollItem.ItemIndex = index;
        }
        #endregion
    }
}

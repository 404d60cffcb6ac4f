/*
 * Shows one guild permission as a row in a scrolling list. UpdateView looks up the permission's
 * name in the default string table and writes it to the Name text. The other methods pass click
 * and fill handlers and the item index through to the ScrollItemBaseUIController on the same
 * GameObject. OnBindFiledsCompleted stores that component, so it must run before Init or any
 * register method touches m_scrollItem.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.UI;
using System;
using UnityEngine.UI;
using ConfigData = EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildJobCtrlJurisdictionNameItemController : UIControllerBase, IClickableScrollItem, IClickable, IScrollItem
    {
        public ScrollItemBaseUIController m_scrollItem;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_state;
        [AutoBind("./Name", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_name;
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The scroll item is read from this row's own GameObject rather than bound by path, so
            // the row prefab must carry that component next to this controller.
            m_scrollItem = base.GetComponent<ScrollItemBaseUIController>();
        }

        public void Init()
        {
            m_scrollItem.Init(this, true);
        }

        public void UpdateView(ConfigData.ConfigDataGuildPermissionInfo info)
        {
            // NameStrKey is a string-table key, not display text, so the label shows the default
            // table's entry for it.
            m_name.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(info.NameStrKey);
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemClick += action;
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemClick -= action;

        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemNeedFill += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            return m_scrollItem.ItemIndex;
        }

        public void SetItemIndex(int index)
        {
            m_scrollItem.ItemIndex = index;
        }
    }
}

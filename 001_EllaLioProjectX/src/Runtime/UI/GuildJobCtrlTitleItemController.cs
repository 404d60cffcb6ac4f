/*
 * Drives one guild job row in a scrolling list. Init records the job and registers this controller
 * with the ScrollItemBaseUIController taken from the same GameObject during field binding, so
 * binding has to finish before Init runs. UpdateView then fills the row from the job info, the
 * active tab and the arrow state. The click, fill and index members only forward to that scroll
 * item, which owns the events and the index.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildJobCtrlTitleItemController : UIControllerBase, IClickableScrollItem
    {
        /// <summary>
        /// Set by Init and later used by UpdateView to pick the icon, so Init must come before the
        /// first UpdateView.
        /// </summary>
        public GuildJobType m_job;
        public ScrollItemBaseUIController m_scrollItem;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_state;
        [AutoBind("./Name", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_name;
        [AutoBind("./ArrowsGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_arrowState;
        [AutoBind("./NumberImage/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_number;
        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_jobIcon;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Unity's GetComponent returns null when the GameObject has no
            // ScrollItemBaseUIController, and the later calls on m_scrollItem would then throw.
            this.m_scrollItem = base.GetComponent<ScrollItemBaseUIController>();
        }

        public void Init(GuildJobType job)
        {
            this.m_job = job;
            this.m_scrollItem.Init(this, true);
        }

        public void UpdateView(GuildMemberJobCtrlUITask.JobInfo info, LogicBlockGuildClient.MemberTitleArrowState arrow, GuildMemberJobCtrlUITask.TabType tab, Dictionary<string, UnityEngine.Object> resData)
        {
            // The name comes from info, but the icon further down comes from m_job, so info should
            // describe the same job that was passed to Init.
            this.m_name.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(info.cfgInfo.NameStrKey);
            switch (tab)
            {
                // The Jurisdiction tab sets only the root state, so the arrow and count keep
                // whatever values they last had. A tab value matching neither case skips the whole
                // switch, but the name and icon are still updated.
                case GuildMemberJobCtrlUITask.TabType.Jurisdiction:
                    this.m_state.SetToUIStateExtra("Jurisdiction", false, true, null);
                    break;
                case GuildMemberJobCtrlUITask.TabType.Member:
                    this.m_state.SetToUIStateExtra("Member", false, true, null);
                    string states;
                    // Only Up shows the up arrow. Down and every other value fall back to "Down".
                    switch (arrow)
                    {
                        case LogicBlockGuildClient.MemberTitleArrowState.Down:
                            states = "Down";
                            break;
                        case LogicBlockGuildClient.MemberTitleArrowState.Up:
                            states = "Up";
                            break;
                        default:
                            states = "Down";
                            break;
                    }
                    this.m_arrowState.SetToUIStateExtra(states, false, true, null);
                    // The member count is written only on the Member tab.
                    this.m_number.text = info.count.ToString();
                    break;
            }
            var jobIconPath = GuildUIHelper.GetGuildJobResPathByJob(this.m_job);
            // The sprite is looked up in the caller's preloaded resData by the path derived from
            // the job.
            var sprite = CommonUIUtil.GetSpriteFromCache(resData, jobIconPath, true);
            this.m_jobIcon.sprite = sprite;
        }

        public GuildJobType GetJobType()
        {
            return this.m_job;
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

        /// <summary>
        /// The index lives on the scroll item, so reading and writing it here is the same as doing
        /// so on m_scrollItem.
        /// </summary>
        public int GetItemIndex()
        {
            return this.m_scrollItem.ItemIndex;
        }

        public void SetItemIndex(int index)
        {
            this.m_scrollItem.ItemIndex = index;
        }
    }
}

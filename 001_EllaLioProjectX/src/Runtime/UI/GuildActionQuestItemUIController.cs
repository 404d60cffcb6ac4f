/*
 * Shows one guild action as a scroll-list row, either as a config entry that may be issued or as a
 * running action instance. The config overload of UpdateView stores the config and the entered
 * solar system, then picks an Issue, CantIssue or ChooseIssue state. The instance overload stores
 * the instance, picks an Underway or Failed state, fills the progress bar and looks up the config
 * by id. Both overloads finish in UpdateCommon, which fills the name, the icon and the recommended
 * headcount. Item index and click events go through the ScrollItemBaseUIController fetched in
 * OnBindFiledsCompleted, so binding must finish before Init or any register call.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildActionQuestItemUIController : UIControllerBase, IClickableScrollItem, IClickable, IScrollItem
    {
        /// <summary>
        /// Set only by the instance overload of UpdateView; GetInstanceId and the underway states
        /// read it.
        /// </summary>
        private GuildActionInfo m_actionInfo;

        /// <summary>
        /// Set only by the config overload of UpdateView; GetConfigId and SetIssueSelected read it.
        /// </summary>
        private ConfigDataGuildActionInfo m_actionData;

        /// <summary>
        /// Sibling scroll-item component found after binding; the item index and the click and fill
        /// events are forwarded to it.
        /// </summary>
        public ScrollItemBaseUIController m_srollItem;

        // 当前进入的恒星系Id（判断是否为指定主权范围内恒星系）
        public int m_curEnterSolarSysId;

        [AutoBind("./DefeatedBgImage")]
        public GameObject DefeatObj;

        [AutoBind("./PeopleNumberText")]
        public UnityEngine.UI.Text PeopleNumberText;

        [AutoBind("./NameText")]
        public UnityEngine.UI.Text NameText;

        [AutoBind("./ExperienceBarImage")]
        public UnityEngine.UI.Image ExperienceBarImage;

        [AutoBind("./IconImage")]
        public Image IconImage;

        [AutoBind("./")]
        public CommonUIStateController ItemState;

        [AutoBind("./RecommendNumberText")]
        public UnityEngine.UI.Text RecommendNumberText;


        public void Init()
        {
            // Registers this row with its scroll item; m_srollItem must already be set by
            // OnBindFiledsCompleted.
            m_srollItem.Init(this);
        }

        public int GetConfigId()
        {
            return m_actionData.ID;
        }

        public ulong GetInstanceId()
        {
            return m_actionInfo.m_instanceId;
        }

        public void UpdateView(ConfigDataGuildActionInfo data, bool isSelected, int curEnterSolarSysId, Dictionary<string, UnityEngine.Object> resData)
        {
            m_actionData = data;
            // Stored before SetIssueSelected because its sovereignty check reads both m_actionData
            // and this id.
            m_curEnterSolarSysId = curEnterSolarSysId;
            SetIssueSelected(isSelected);
            UpdateCommon(data, resData);
        }

        public void UpdateView(GuildActionInfo info, bool isSelected, Dictionary<string, UnityEngine.Object> resData)
        {
            m_actionInfo = info;
            UpdateUnderwayItemState(isSelected);
            // m_process is treated as a percentage: 50 gives a fill of 0.5.
            ExperienceBarImage.fillAmount = info.m_process / 100.0f;
            // The config is looked up from m_configId here and passed on without being stored in
            // m_actionData.
            ConfigDataGuildActionInfo data = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(info.m_configId);
            UpdateCommon(data, resData);
        }

        private void UpdateCommon(ConfigDataGuildActionInfo data, Dictionary<string, UnityEngine.Object> resData)
        {
            NameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(data.NameStrKey);
            // The icon path joins a fixed folder with ActionIcon, and the sprite is read from the
            // resource dictionary the caller preloaded.
            string path = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ActivityImage/", data.ActionIcon);
            IconImage.sprite = CommonUIUtil.GetSpriteFromCache(resData, path);
            string info = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Person);
            // For example, min 3 and max 5 give "3-5" followed by the localized suffix.
            RecommendNumberText.text = $"{data.RecommandNumberMin}-{data.RecommandNumberMax}{info}";
        }

        public void SetIssueSelected(bool selected)
        {
            int sovereignty = 0;
            // The sovereignty value filled by the ref argument is not used here.
            bool isFit = GuildActionUITask.IsSovereignFit(m_actionData.ID, m_curEnterSolarSysId, ref sovereignty);
            // 判断是否可以发起
            string stateName = "Issue";
            // Unfitness is checked before selection, so an entry that does not fit shows CantIssue
            // even when it is selected.
            if (!isFit)
            {
                stateName = "CantIssue";
            }
            else if (selected)
            {
                stateName = "ChooseIssue";
            }

            ItemState.SetToUIStateExtra(stateName);
        }

        public void SetUnderwaySelected(bool selected)
        {
            // Rows that are hidden keep their last state until they are shown again.
            if (gameObject.activeSelf)
            {
                UpdateUnderwayItemState(selected);
            }
        }

        private void UpdateUnderwayItemState(bool isSelected)
        {
            string stateName = string.Empty;
            // Failure is checked first, and selection then picks one of the two states in that
            // branch, which gives four states in all.
            bool isFailed = GuildActionUITask.IsActionFailed(m_actionInfo);
            if (isFailed)
            {
                stateName = isSelected ? "FailedSelected" : "Failed";
            }
            else
            {
                stateName = isSelected ? "ChooseUnderway" : "Underway";
            }

            ItemState.SetToUIStateExtra(stateName);
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base bind-completion logic runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Fetched only after binding, so Init and the event methods depend on this call.
            m_srollItem = GetComponent<ScrollItemBaseUIController>();
        }

        public int GetItemIndex()
        {
            return m_srollItem.ItemIndex;
        }

        public void SetItemIndex(int index)
        {
            m_srollItem.ItemIndex = index;
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_srollItem.EventOnUIItemClick += action;
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_srollItem.EventOnUIItemClick -= action;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_srollItem.EventOnUIItemNeedFill += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_srollItem.EventOnUIItemNeedFill -= action;
        }
    }
}

/*
 * Fills one pooled row of the guild moments scroll list from a GuildMomentsInfo. The row gets a
 * type label from the moments type config, body text built from the subtype's content format
 * string and the moment's parameters, and an elapsed-time label based on server time. A state
 * controller on the row root switches the row's look by state name. The row index is kept on the
 * sibling ScrollItemBaseUIController, so Init must run before ItemIndex is read or written.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MarchingBytes;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildMomentsListItemUIController : UIControllerBase
    {
        ScrollItemBaseUIController m_scrollItemBaseUICtrl;

        #region UI Property

        [AutoBind("./ContentGroup/FixedGroup/LabelImage/LabelText")]
        public Text m_typeText;

        [AutoBind("./")]
        public CommonUIStateController m_commonStateUICtrl;

        [AutoBind("./ToLoadGroup/ToLoadImage")]
        public ButtonEx m_loadMoreButton;

        [AutoBind("./ContentGroup/FixedGroup/Time")]
        public Text m_timeText;

        [AutoBind("./ContentGroup/Content")]
        public TextExpand m_contentText;
        #endregion

        #region Fill list item
        /// <summary>
        /// Caches the ScrollItemBaseUIController on the same GameObject. ItemIndex dereferences
        /// this field, so using ItemIndex before Init fails with a null reference.
        /// </summary>
        public void Init()
        {
            m_scrollItemBaseUICtrl = GetComponent<ScrollItemBaseUIController>();
        }

        /// <summary>
        /// Content uses ContentStrKey and ContentFormatStringParamTypeList, while the brief item
        /// uses the Brief variants. The two views of one moment can therefore show different text.
        /// </summary>
        public void UpdateListItem(GuildMomentsInfo info)
        {
            var guildMomentsTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildMomentsTypeInfo((int)info.m_type);
            m_typeText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(guildMomentsTypeInfo.NameStrKey);

            var configGuildMomentsPredefineInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataPredefineGuildMomentsInfo(info.m_subTypeId);
            var contentFormatStr = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configGuildMomentsPredefineInfo.ContentStrKey);
            var missionName =  StringFormatUtil.ParseFormatString(contentFormatStr, configGuildMomentsPredefineInfo.ContentFormatStringParamTypeList, info.m_contentFormatStrParamList);
            m_contentText.text = missionName;

            var serverTime = GameManager.Instance.PlayerContext.GetCurrServerTime();
            var deltaTime = serverTime - info.m_createTime;

            m_timeText.text = StringFormatUtil.GetTimeStringWithPostfix(deltaTime);
        }

        public void UpdateGuildMomentsState(string stateName, bool immediateComplete, bool allowToRefreshSameState)
        {
            m_commonStateUICtrl.SetToUIStateExtra(stateName, immediateComplete, allowToRefreshSameState, null);
        }

        /// <summary>
        /// Passes straight through to the scroll item controller with no local copy, so the index
        /// the list assigns and the index this row reports cannot drift apart.
        /// </summary>
        public int ItemIndex { get => m_scrollItemBaseUICtrl.ItemIndex; set => m_scrollItemBaseUICtrl.ItemIndex = value; }

        /// <summary>
        /// The flag is set before the base handler runs, so it is already in place during base
        /// binding.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }
        #endregion
    }
}

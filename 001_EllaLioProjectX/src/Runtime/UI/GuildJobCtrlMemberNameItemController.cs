/*
 * Shows one guild member's name and captain icon in a scroll list and reports clicks on the row's
 * button. After field binding it instantiates the "CommonCaptainUIPrefab" asset under the dummy
 * node and creates that asset's controllers. It then disables the icon's own Button and state
 * controller. Init wires the row button to EventOnNameItemClick and registers with the scroll
 * item. UpdateView fills in the name, picks the row state and passes the avatar data to the icon.
 * The scroll registration methods forward to the ScrollItemBaseUIController on the same
 * GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildJobCtrlMemberNameItemController : UIControllerBase, IClickableScrollItem, IClickable, IScrollItem
    {
        public ScrollItemBaseUIController m_scrollItem;

        /// <summary>
        /// Created in OnBindFiledsCompleted rather than bound from the prefab, so it is null until
        /// binding completes.
        /// </summary>
        public CommonCaptainIconUIController m_headCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_state;
        [AutoBind("./Name", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_name;
        [AutoBind("./CommonCaptainDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_dummy;


        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_button;


        public event Action<GuildJobCtrlMemberNameItemController> EventOnNameItemClick;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_scrollItem = base.GetComponent<ScrollItemBaseUIController>();
            GameObject assetInContainer = this.GetAssetInContainer<GameObject>("CommonCaptainUIPrefab");
            GameObject headIcon = GameObject.Instantiate(assetInContainer);
            headIcon.transform.SetParent(m_dummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(headIcon);
            m_headCtrl = headIcon.GetComponent<CommonCaptainIconUIController>();
            m_headCtrl.Init(false);

            var value = m_headCtrl.GetComponent<UnityEngine.UI.Button>();
            // With its Button disabled, the icon no longer responds to clicks itself, and row
            // clicks come through m_button.
            value.enabled = false;
            var value2 = m_headCtrl.GetComponent<CommonUIStateController>();
            value2.enabled = false;
        }

        public void Init()
        {
            // Each call adds another listener, so calling Init twice would raise
            // EventOnNameItemClick twice per click.
            m_button.onClick.AddListener(() => { if (EventOnNameItemClick != null) EventOnNameItemClick(this); });
            m_scrollItem.Init(this,true);
        }
        public void UpdateView(GuildMemberInfo info, bool isChoose, Dictionary<string, UnityEngine.Object> resData)
        {
            m_name.text = info.m_runtimeInfo.m_name;
            string st = isChoose ? "Choose" : "Normal";
            // The as cast yields null for any other context type, so this method expects a
            // ProjectXPlayerContext.
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // "Choose" takes priority over "Oneself". The player's own row shows "Oneself" only
            // when it is not chosen; when chosen it shows "Choose".
            if (playerContext.m_gameUserId == info.m_basicInfo.m_gameUserId && !isChoose)
                st = "Oneself";
            m_state.SetToUIStateExtra(st, false, true);
            // resData is passed through to the icon unchanged, and the diplomacy state is always
            // Neutral for these rows.
            m_headCtrl.SetCommanderInfo(info.m_runtimeInfo.m_avatarId, info.m_runtimeInfo.m_profession, info.m_runtimeInfo.m_level, resData, DiplomacyState.Neutral, true);

        }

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

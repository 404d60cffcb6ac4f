/*
 * Shows every lost item as an icon in a confirm panel and passes the panel's clicks on to its
 * owner. UpdateView reuses icon controllers by list position and makes new ones from the
 * container's item icon asset only when the list outgrows those already made. Icons past the
 * current list are hidden, not destroyed. Show plays the root state's Show or Close effect.
 * Confirm raises an event with no data, so its listener must already hold the items; an icon click
 * passes on the icon's controller, whose data is the LostItem it shows.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The confirm panel of compensating every lost item at once: an icon for each item to be
    /// given, and confirm and cancel (cancel only closes the panel).
    /// </summary>
    public class GuildCompensationHintUIController : UIControllerBase
    {
        private const string StateShow = "Show";
        private const string StateClose = "Close";
        private const string ItemIconAssetName = "CommonItemUIPrefab";

        /// <summary>
        /// Grows only, through CreateItemIcon; index i holds the icon of the i-th item of the last
        /// UpdateView.
        /// </summary>
        private readonly List<CommonItemIconUIController> m_itemIconCtrlList = new List<CommonItemIconUIController>();

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RootState;
        [AutoBind("./ItemGroup/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ItemRoot;
        [AutoBind("./ButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;
        [AutoBind("./ButtonGroup/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CancelButton;

        public event Action EventOnConfirmDonateClick;
        public event Action<UIControllerBase> EventOnCommonIconClick;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            SetButtonClickListener("ConfirmButton", OnConfirmButtonClick);
            SetButtonClickListener("CancelButton", OnCancelButtonClick);
        }

        public void Show(bool show, bool immediate, UIProcess.OnEnd onEnd = null)
        {
            // immediate goes into the effect info and allowToRefreshSameState is false; onEnd is
            // handed to the process's Start.
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(RootState, show ? StateShow : StateClose, immediate, false));
            process.Start(onEnd);
        }

        /// <summary>
        /// An icon for each lost item with its count; icons left over are hidden.
        /// </summary>
        public void UpdateView(List<LostItem> lostItemList, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Example: with 3 icons made and 5 items, items 0 to 2 reuse icons and items 3 and 4
            // get new ones; a later call with 2 items hides icons 2 to 4.
            for (int i = 0; i < lostItemList.Count; i++)
            {
                var iconCtrl = i < m_itemIconCtrlList.Count ? m_itemIconCtrlList[i] : CreateItemIcon();
                // A missing icon asset ends the update here: later items get no icon and the
                // hiding loop below is not reached.
                if (iconCtrl == null)
                {
                    return;
                }
                iconCtrl.gameObject.SetActive(true);
                var lostItem = lostItemList[i];
                // Type, id, bind and freezing flags and count all come from this inner item.
                var item = lostItem.m_item.m_item;
                var itemConfig = ClientStoreItemBaseHelper.GetItemConfigData(item.m_itemType, item.m_id);
                // The icon's data is the whole LostItem, and an icon click hands that controller
                // on.
                iconCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, lostItem);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(item.m_itemType, itemConfig, item.m_isBind, item.m_isFreezing,
                    iconCtrl, resDict, item.m_count);
            }
            // Starts at the list's length, so an empty list hides every icon made so far.
            for (int i = lostItemList.Count; i < m_itemIconCtrlList.Count; i++)
            {
                m_itemIconCtrlList[i].gameObject.SetActive(false);
            }
        }

        private CommonItemIconUIController CreateItemIcon()
        {
            var asset = GetAssetInContainer<GameObject>(ItemIconAssetName);
            if (asset == null)
            {
                Debug.LogError("GuildCompensationHintUIController: no asset " + ItemIconAssetName);
                return null;
            }
            // The parent is set with worldPositionStays false, which keeps the prefab's local
            // layout under ItemRoot.
            var go = UnityEngine.Object.Instantiate(asset);
            go.transform.SetParent(ItemRoot, false);
            // Controllers are created on the new object before its CommonItemIconUIController is
            // fetched and initialised.
            PrefabControllerCreater.CreateAllControllers(go);
            var iconCtrl = go.GetComponent<CommonItemIconUIController>();
            iconCtrl.Init(true);
            iconCtrl.RegisterItemClickEvent(OnItemIconClick);
            // Added only after it is wired, so every icon in the list reports its clicks to
            // OnItemIconClick.
            m_itemIconCtrlList.Add(iconCtrl);
            return iconCtrl;
        }

        private void OnItemIconClick(UIControllerBase ctrl)
        {
            if (EventOnCommonIconClick != null)
            {
                EventOnCommonIconClick(ctrl);
            }
        }

        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            if (EventOnConfirmDonateClick != null)
            {
                EventOnConfirmDonateClick();
            }
        }

        private void OnCancelButtonClick(UIControllerBase ctrl)
        {
            // Cancel plays the animated close with no end callback and raises no event.
            Show(false, false);
        }
    }
}

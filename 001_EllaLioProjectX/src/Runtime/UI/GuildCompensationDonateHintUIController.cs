/*
 * Shows a confirmation panel for donating one lost item. It places an item icon under ItemDummy,
 * fills in the item's name, the count the player owns and the guild gala value, and plays Show or
 * Close states on the root. Init must run before UpdateView, because UpdateView uses the icon
 * controller that Init creates. The gala factor is read from configuration once the fields are
 * bound, and UpdateView turns it into a percentage of the item's lost bind money. Confirm raises
 * EventOnConfirmDonateClick with the item last passed to UpdateView, while Cancel only closes the
 * panel.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildCompensationDonateHintUIController : UIControllerBase
    {
        [AutoBind("./ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;
        [AutoBind("./CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CancelButton;

        [AutoBind("./ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemNameText;

        [AutoBind("./OwnTextGroup/OwnNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text OwnNumberText;
        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ItemDummy;
        public CommonItemIconUIController m_itemIconCtrl;
        public LostItem m_lostItemInfo;
        public int m_itemIndex;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RootState;
        /// <summary>
        /// Percentage factor read from configuration in OnBindFiledsCompleted. It stays 0 until
        /// then, so an UpdateView run earlier would show a value of 0.
        /// </summary>
        private int m_guildCompensationDonateGuildGalaFactor;
        [AutoBind("./AvailableBonusGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DonateGuildGalaText;

        /// <summary>
        /// Clones the given icon prefab under ItemDummy with zero local position and unit scale,
        /// and routes its clicks to EventOnCommonIconClick. Calling this twice creates a second
        /// icon and replaces the stored controller.
        /// </summary>
        public void Init(GameObject itemIconObj)
        {
            var itemIconGo = UnityEngine.Object.Instantiate<GameObject>(itemIconObj);
            itemIconGo.transform.SetParent(ItemDummy, false);
            itemIconGo.transform.localPosition = Vector3.zero;
            itemIconGo.transform.localScale = Vector3.one;
            this.m_itemIconCtrl = itemIconGo.GetComponent<CommonItemIconUIController>();
            this.m_itemIconCtrl.Init(true);
            this.m_itemIconCtrl.RegisterItemClickEvent(this.OnCommonItemIconClick);
        }

        public void UpdateView(LostItem itemInfo, Dictionary<string, UnityEngine.Object> dict)
        {
            // Kept so the confirm handler can hand this exact item to its listeners.
            m_lostItemInfo = itemInfo;
            var itemId = itemInfo.m_item.m_item.m_id;
            var itemType = itemInfo.m_item.m_item.m_itemType;
            var itemConfig = ClientStoreItemBaseHelper.GetItemConfigData(itemType, itemId);

            m_itemIconCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);

            ItemNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey(itemType, itemConfig));
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemType, itemConfig, false, false, m_itemIconCtrl, dict, itemInfo.m_item.m_item.m_count, false);

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            var itemStoreClient = playerContext.GetLBItemStore() as LogicBlockItemStoreClient;

            // When no store entry is found the player holds none of the item, and the count shows
            // 0.
            var lbStoreItemClient = itemStoreClient.GetMSStoreItemById(itemType, itemId, itemInfo.m_item.m_item.m_isBind, false);
            var itemNumber = lbStoreItemClient == null ? 0 : lbStoreItemClient.GetItemCount();
            OwnNumberText.text = itemNumber.ToString();
            // The product is formed before the division, and dividing by 100d gives a double, so
            // fractions survive. For example, a factor of 150 with lost bind money 40 shows 60,
            // and a factor of 25 with 3 shows 0.75.
            DonateGuildGalaText.text = (m_guildCompensationDonateGuildGalaFactor * itemInfo.m_item.m_lostBindMoney / 100d).ToString();
        }

        /// <summary>
        /// Builds a parallel state-effect process with a single entry that plays RootState's "Show"
        /// or "Close" state. The process is only returned here and is not started.
        /// </summary>
        public UIProcess GetProcess(bool show, bool immediate)
        {
            var animName = show ? "Show" : "Close";
            var playingEffect = new UIPlayingEffectInfo(RootState, animName, false, false);
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { playingEffect });
            return process;
        }

        /// <summary>
        /// Starts the process built by GetProcess and passes onEnd to it, so callers can react when
        /// the animation finishes.
        /// </summary>
        public void Show(bool show, bool immediate, UIProcess.OnEnd onEnd = null)
        {
            var process = GetProcess(show, immediate);
            process.Start(onEnd);
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            this.SetButtonClickListener("ConfirmButton", this.OnConfirmDonateClick);
            this.SetButtonClickListener("CancelButton", this.OnCancelDonateClick);
            // Reading the factor here means every UpdateView that runs after binding uses the
            // configured value.
            m_guildCompensationDonateGuildGalaFactor = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildCompensationDonateGuildGalaFactor).Value;
        }

        private void OnCommonItemIconClick(UIControllerBase ctrl)
        {
            if (EventOnCommonIconClick != null)
            {
                EventOnCommonIconClick(ctrl);
            }
        }

        private void OnConfirmDonateClick(UIControllerBase ctrl)
        {
            if (this.EventOnConfirmDonateClick != null)
            {
                this.EventOnConfirmDonateClick(this.m_lostItemInfo);
            }
        }

        /// <summary>
        /// Cancel closes this panel by itself and raises no event to listeners.
        /// </summary>
        private void OnCancelDonateClick(UIControllerBase ctrl)
        {
            Show(false, false, null);
        }

        public event Action<LostItem> EventOnConfirmDonateClick;

        public event Action EventOnCancelDonateClick;

        public event Action<UIControllerBase> EventOnCommonIconClick;
    }
}

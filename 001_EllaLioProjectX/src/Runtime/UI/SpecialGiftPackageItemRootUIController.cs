/*
 * Fills one row of a scrolling gift package list with a child view taken from a shared
 * EasyObjectPool, using a ship layout or a default layout depending on the package's configured
 * theme. Init must run first so the pool and scroll item are set, and each
 * UpdateSpecialGiftPackageItem call returns any earlier child to the pool before taking a new one.
 * Buy button and reward icon clicks on the child are raised again through this controller's two
 * events, so listeners subscribe once per row rather than once per pooled child. The row's
 * position in the list is kept on the bound scroll controller.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using MarchingBytes;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public sealed class SpecialGiftPackageItemRootUIController : UIControllerBase, IScrollItem
    {
        /// <summary>
        /// Raised with the row's list index from GetItemIndex rather than the package itself, so
        /// the listener must map the index back to its own data.
        /// </summary>
        public event Action<int> EventOnGiftPackageItemBuyButtonClick;
        public event Action<LBRechargeGiftPackage, ILBStoreItemClient, Vector3> EventOnCommonItemIconClick;
        private EasyObjectPool m_easyPool;
        private SpecialGiftPackageShipItemUIController m_giftPackageShipItemCtrl;
        private SpecialGiftPackageNormalItemUIController m_giftPackageNormalItemCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollItemBaseUIController m_scrollCtrl;

        public void Init(EasyObjectPool pool)
        {
            m_easyPool = pool;
            // Registers this object as the scroll item; the pool stays null until this runs, so
            // Reset and the update methods rely on Init having been called.
            m_scrollCtrl.Init(this, false);
        }

        public void UpdateSpecialGiftPackageItem(LBRechargeGiftPackage giftPackage, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Reset runs first so a reused row never keeps a child of the wrong theme; a theme
            // matching neither case leaves the row empty.
            Reset();
            switch (giftPackage.m_confInfo.Theme)
            {
                case GiftPackageTheme.GiftPackageTheme_Ship:
                    Update4GiftPackageShipItem(giftPackage, resDict);
                    break;
                case GiftPackageTheme.GiftPackageTheme_Default:
                    Update4GiftPackageNormalItem(giftPackage, resDict);
                    break;
            }
        }

        /// <summary>
        /// Both children are cleared, not only the active one. Each is unhooked before it goes back
        /// to the pool, because the same pooled object may be handed to another row and would
        /// otherwise still send its clicks to this one.
        /// </summary>
        public void Reset()
        {
            if (m_giftPackageShipItemCtrl != null)
            {
                m_giftPackageShipItemCtrl.EventOnRewardItemIconClick -= OnRewardItemIconClick;
                m_giftPackageShipItemCtrl.SetButtonClickListener("BuyButton", null);
                m_easyPool.ReturnObjectToPool(m_giftPackageShipItemCtrl.gameObject, true);
                m_giftPackageShipItemCtrl = null;
            }
            if (m_giftPackageNormalItemCtrl != null)
            {
                m_giftPackageNormalItemCtrl.EventOnCommonItemIconClick -= OnRewardItemIconClick;
                m_giftPackageNormalItemCtrl.SetButtonClickListener("BuyButton", null);
                m_easyPool.ReturnObjectToPool(m_giftPackageNormalItemCtrl.gameObject, true);
                m_giftPackageNormalItemCtrl = null;
            }
        }

        public int GetItemIndex()
        {
            return m_scrollCtrl.ItemIndex;
        }

        /// <summary>
        /// Set when the list places this row; the buy event reports whatever value is stored here
        /// at the moment of the click.
        /// </summary>
        public void SetItemIndex(int index)
        {
            m_scrollCtrl.ItemIndex = index;
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        private void Update4GiftPackageNormalItem(LBRechargeGiftPackage giftPackage, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (m_giftPackageShipItemCtrl == null)
            {
                GameObject itemObj = m_easyPool.GetObjectFromPool("NormalItem");
                // Passing false keeps the prefab's local position, rotation and scale under the
                // new parent instead of preserving its world placement.
                itemObj.transform.SetParent(transform, false);
                m_giftPackageNormalItemCtrl = itemObj.GetComponent<SpecialGiftPackageNormalItemUIController>();
                m_giftPackageNormalItemCtrl.SetButtonClickListener("BuyButton", OnGiftPackageItemBuyButtonClicked);
                m_giftPackageNormalItemCtrl.EventOnCommonItemIconClick += OnRewardItemIconClick;
            }
            if (m_giftPackageNormalItemCtrl != null)
            {
                m_giftPackageNormalItemCtrl.Update4GiftPackageNormalItem(giftPackage, resDict);
            }
        }

        private void Update4GiftPackageShipItem(LBRechargeGiftPackage giftPackage, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (m_giftPackageShipItemCtrl == null)
            {
                // The string is the pool name the shared pool looks up, so it must match a pool
                // set up on the EasyObjectPool passed to Init.
                GameObject itemObj = m_easyPool.GetObjectFromPool("ShipItem");
                itemObj.transform.SetParent(transform, false);
                m_giftPackageShipItemCtrl = itemObj.GetComponent<SpecialGiftPackageShipItemUIController>();
                m_giftPackageShipItemCtrl.SetButtonClickListener("BuyButton", OnGiftPackageItemBuyButtonClicked);
                m_giftPackageShipItemCtrl.EventOnRewardItemIconClick += OnRewardItemIconClick;
            }
            if (m_giftPackageShipItemCtrl != null)
            {
                m_giftPackageShipItemCtrl.Update4GiftPackageShipItem(giftPackage, resDict);
            }
        }

        private void OnGiftPackageItemBuyButtonClicked(UIControllerBase ctrl)
        {
            // The event is null when nothing has subscribed, so a click with no subscriber is
            // dropped. For example, a click on the row at index 3 raises the event with 3.
            if (EventOnGiftPackageItemBuyButtonClick != null)
            {
                EventOnGiftPackageItemBuyButtonClick(GetItemIndex());
            }
        }

        /// <summary>
        /// Handles the icon events of both child types, which carry the same package, reward and
        /// screen position arguments.
        /// </summary>
        private void OnRewardItemIconClick(LBRechargeGiftPackage giftPackage, ILBStoreItemClient rewardInfo, Vector3 pos)
        {
            if (EventOnCommonItemIconClick != null)
            {
                EventOnCommonItemIconClick(giftPackage, rewardInfo, pos);
            }
        }
    }
}

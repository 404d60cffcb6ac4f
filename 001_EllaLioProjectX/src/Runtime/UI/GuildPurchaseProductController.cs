/*
 * Drives one row of a scrolling product list: it shows a product's name and item icon, an owned or
 * guild-held count and a remaining count, and switches the row between normal, unpublished and
 * checked looks. OnBindFiledsCompleted takes the scroll item component from the same object and
 * builds the item icon from the container prefab under the dummy transform. Init relies on both of
 * those controllers, so binding has to finish first. Click and need-fill subscriptions go straight
 * to the scroll item. SetCount caches the counts that UnsetChecked later reuses to restore the
 * look that SetChecked replaced.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime.UI;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildPurchaseProductController : UIControllerBase, IClickableScrollItem
    {
        private int m_prodId;
        private const string CheckedYes = "YES";
        private const string CheckedNo = "NO";
        private const string Normal = "Normal";
        private const string Unpublished = "Unpublished";
        private const string Check = "Check";

        /// <summary>
        /// Last values given to SetCount; m_need decides between Normal and Unpublished again when
        /// a check is cleared.
        /// </summary>
        private int m_has;
        private long m_need;

        /// <summary>
        /// Raised with the icon controller itself, not with the controller the icon's own callback
        /// passes in.
        /// </summary>
        public event Action<UIControllerBase> EventOnItemIconClick;

        public ScrollItemBaseUIController m_scrollCtrl;
        public CommonItemIconUIController m_itemIconUICtrl;

        [AutoBind("./CommonItemUIDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_itemDummy;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_name;
        [AutoBind("./GuildHasTitleText", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_guildHasTitle;

        [AutoBind("./GuildHasNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public FrequentChangeText m_guildHasCount;
        [AutoBind("./OwnTitleText", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_hasTitle;

        [AutoBind("./OwnNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public FrequentChangeText m_hasCount;
        [AutoBind("./ResidueNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public FrequentChangeText m_needCount;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_statCtrl;
        [AutoBind("./CheckGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_statCheckCtrl;

        public void Init()
        {
            this.m_scrollCtrl.Init(this, true);
            this.m_itemIconUICtrl.Init(true);
            // Icon clicks are routed through OnItemIconClick so outside listeners subscribe here
            // rather than on the icon.
            this.m_itemIconUICtrl.RegisterItemClickEvent((ctrl) => { OnItemIconClick(ctrl); });
        }

        private void OnItemIconClick(UIControllerBase ctrl)
        {
            if (EventOnItemIconClick != null)
            {
                EventOnItemIconClick(m_itemIconUICtrl);
            }
        }

        public void UpdateWithProductInfo(ConfigDataAuctionItemInfo prodInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            ProdId = prodInfo.ID;

            // One config lookup by item type and ID feeds both the name key and the icon update.
            var itemCfgData = ClientStoreItemBaseHelper.GetItemConfigData(prodInfo.ItemType, prodInfo.ItemId);
            string nameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(prodInfo.ItemType, itemCfgData);
            m_name.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameStringKey);

            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(
                prodInfo.ItemType, itemCfgData, false, false,
                m_itemIconUICtrl, resDict
                );
            // Copies this row's scroll index onto the icon so an icon click can be mapped back to
            // its list position.
            m_itemIconUICtrl.SetItemIndex(GetItemIndex());
        }

        public void SetDisplay(bool display)
        {
            // SetActive is only called when the state actually changes.
            if (gameObject.activeSelf != display)
            {
                gameObject.SetActive(display);
            }
        }

        public int ProdId
        {
            get
            {
                return m_prodId;
            }
            set
            {
                m_prodId = value;
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Overwrites any value already assigned to the public field with the component on this
            // object.
            this.m_scrollCtrl = base.gameObject.GetComponent<ScrollItemBaseUIController>();

            // A missing prefab aborts binding with an exception instead of leaving the row without
            // an icon.
            var commonItemPrefab = this.GetAssetInContainer("CommonItemUIPrefab");
            if (commonItemPrefab == null)
            {
                throw new Exception("CommonItemUIPrefab is not find in AuctionBuyItemUIController");
            }

            // The `as` cast yields null if the instance is not a GameObject, which the next check
            // turns into an exception.
            var itemGo = UnityEngine.Object.Instantiate(commonItemPrefab) as GameObject;
            if (itemGo == null)
            {
                throw new Exception("Instantiate CommonItemUIPrefab error");
            }
            // Passing false keeps the prefab's local layout relative to the dummy instead of its
            // world position.
            itemGo.transform.SetParent(this.m_itemDummy,false);
            // Controllers are created on the new instance before the icon controller is fetched,
            // so that controller is bound when Init uses it.
            PrefabControllerCreater.CreateAllControllers(itemGo);
            this.m_itemIconUICtrl = itemGo.GetComponent<CommonItemIconUIController>();
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            this.m_scrollCtrl.EventOnUIItemClick += action;
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            this.m_scrollCtrl.EventOnUIItemClick -= action;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            this.m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            this.m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            return this.m_scrollCtrl.ItemIndex;
        }

        public void SetItemIndex(int index)
        {
            this.m_scrollCtrl.ItemIndex = index;
        }

        /// <summary>
        /// guildHas picks which title and number pair is visible; the other pair is hidden. For
        /// example SetCount(3, 5) shows own count 3, remaining 5 and the Normal state, while
        /// SetCount(3, 0) shows Unpublished.
        /// </summary>
        public void SetCount(int has, long need,bool guildHas = false)
        {
            m_guildHasTitle.SetActive(guildHas);
            m_guildHasCount.gameObject.SetActive(guildHas);
            m_hasTitle.SetActive(!guildHas);
            m_hasCount.gameObject.SetActive(!guildHas);


            m_has = has;
            m_need = need;

            if(guildHas)
            {
                this.m_guildHasCount.SetNumber(m_has);
            }
            else
            {
                this.m_hasCount.SetNumber(m_has);
            }
            this.m_needCount.SetNumber(m_need);
            m_statCtrl.SetToUIStateExtra(m_need > 0 ? Normal : Unpublished, false, true, null);
        }

        /// <summary>
        /// The check group shows YES or NO while the whole row switches to its Check state,
        /// replacing Normal or Unpublished until UnsetChecked runs.
        /// </summary>
        public void SetChecked(bool isChecked)
        {
            m_statCheckCtrl.SetToUIStateExtra(isChecked ? CheckedYes : CheckedNo, false, true, null);
            m_statCtrl.SetToUIStateExtra(Check, false, true, null);
        }

        /// <summary>
        /// Restores only the remaining count and the Normal or Unpublished state from the cached
        /// m_need; the owned count is not redrawn.
        /// </summary>
        public void UnsetChecked()
        {
            this.m_needCount.SetNumber(m_need);
            m_statCtrl.SetToUIStateExtra(m_need > 0 ? Normal : Unpublished, false, true, null);
        }
    }
}

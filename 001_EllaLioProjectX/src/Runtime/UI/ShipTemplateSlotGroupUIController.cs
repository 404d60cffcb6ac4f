/*
 * Shows one or two equipment slot items side by side with a link image between them, and passes
 * their clicks upward with slot context added. At bind time two slot item controllers are built
 * from the same prefab and parented under this object. Each update fills the first and either
 * fills or hides the second. Clicks from either child are raised again with the slot type and
 * index stored by SetSlotInfo, so that call has to come first for clicks to carry real context.
 * Buy clicks carry the shop item type from the child plus the index.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System.Collections.Generic;
using System;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipTemplateSlotGroupUIController : CommonMenuItemUIController
    {

        public ShipTemplateSlotItemUIController m_firstSlotItemCtrl;
        public ShipTemplateSlotItemUIController m_secondSlotItemCtrl;

        /// <summary>
        /// Set only by SetSlotInfo; until then they hold default values, which are the slot type's
        /// default and index 0.
        /// </summary>
        private ShipEquipSlotType m_slotType;
        private int m_index;

        public event Action<UIControllerBase, ShipEquipSlotType, int> EventOnItemClick;
        public event Action<UIControllerBase, NpcShopItemType, int> EventOnItemBuyClick;

        [AutoBind("./LinkImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LinkImage;

        public void UpdateShipTemplateSlotGroup(ILBStoreItemClient firstItem, int firstItemNeedCount, int totalFristItemNeedCount, bool isFirstItemBuyFromMall, ILBStoreItemClient secondItem, int secondItemNeedCount, int totalSecondItemNeedCount, bool isSecondItemBuyFromMall, Dictionary<string, UnityEngine.Object> assetDict)
        {

            m_firstSlotItemCtrl.UpdateShipTemplateSlotItem(firstItem, firstItemNeedCount, totalFristItemNeedCount, isFirstItemBuyFromMall, assetDict);
            // A null second item hides both the second slot and the link, and the second item's
            // counts and mall flag are then ignored.
            if (secondItem == null)
            {
                LinkImage.SetActive(false);
                m_secondSlotItemCtrl.gameObject.SetActive(false);
            }
            else
            {
                m_secondSlotItemCtrl.gameObject.SetActive(true);
                m_secondSlotItemCtrl.UpdateShipTemplateSlotItem(secondItem, secondItemNeedCount, totalSecondItemNeedCount, isSecondItemBuyFromMall, assetDict);
                m_secondSlotItemCtrl.gameObject.SetActive(true);
                LinkImage.SetActive(true);
                // The slot items were appended to the end of the child list at bind time, so this
                // moves the link after them.
                LinkImage.transform.SetAsLastSibling();
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // Both slots are instantiated from this one asset in the container.
            GameObject firstCtrlPrefab = GetAssetInContainer<GameObject>("WeaponEquipSlotItem");

            GameObject firstCtrlGo = GameObject.Instantiate(firstCtrlPrefab);

            PrefabControllerCreater.CreateAllControllers(firstCtrlGo);

            m_firstSlotItemCtrl = firstCtrlGo.GetComponent<ShipTemplateSlotItemUIController>();

            // Passing false keeps the prefab's local position, rotation and scale instead of
            // preserving its world placement.
            m_firstSlotItemCtrl.transform.SetParent(transform, false);

            m_firstSlotItemCtrl.EventOnItemClick += OnItemClick;

            m_firstSlotItemCtrl.EventOnItemBuyClick += OnItemBuyClick;

            GameObject seconCtrlGo = GameObject.Instantiate(firstCtrlPrefab);

            PrefabControllerCreater.CreateAllControllers(seconCtrlGo);

            m_secondSlotItemCtrl = seconCtrlGo.GetComponent<ShipTemplateSlotItemUIController>();

            m_secondSlotItemCtrl.transform.SetParent(transform, false);

            m_secondSlotItemCtrl.EventOnItemClick += OnItemClick;

            m_secondSlotItemCtrl.EventOnItemBuyClick += OnItemBuyClick;

        }

        private void OnItemClick(UIControllerBase ctrl)
        {
            if(EventOnItemClick != null)
            {
                EventOnItemClick(ctrl, m_slotType, m_index);
            }
        }

        private void OnItemBuyClick(UIControllerBase ctrl ,NpcShopItemType type)
        {
            if (EventOnItemBuyClick != null)
            {
                // The child's buy event gives no slot type, so only the shop item type and this
                // group's index are passed on.
                EventOnItemBuyClick(ctrl, type, m_index);
            }
        }



        public void SetSlotInfo(ShipEquipSlotType type ,int index)
        {
            m_slotType = type;
            m_index = index;
        }
    }
}

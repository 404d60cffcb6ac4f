/*
 * Shows one required item in the consumption box: its name, icon, and owned count against required
 * count. Init creates the icon under m_itemDummy and must run before SetDataAndActivate, which
 * uses the icon controller it sets up. SetDataAndActivate computes IsEnough from the player's
 * store count and shows the slot. SetDeactive hides it. Icon clicks raise OnItemDetailOpen with
 * the current item and the dummy's world position; SetIconClickAction installs or clears that
 * handler.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ItemSlot : UIControllerBase
    {
        [AutoBind("./ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_name;
        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_itemDummy;
        [AutoBind("./PossessText", AutoBindAttribute.InitState.NotInit, false)]
        public FrequentChangeText m_count;
        public bool IsEnough { get; set; }
        public bool IsActive { get; set; }

        private GameObject m_item;
        private CommonItemIconUIController m_iconController;
        private FakeLBStoreItem m_storeItem;

        /// <summary>
        /// Holds at most one handler, because SetIconClickAction clears it before adding.
        /// </summary>
        private event Action<FakeLBStoreItem, Vector3> OnItemDetailOpen;

        public void Init()
        {
            GameObject commonItemIconInSlotPrefab = GetAssetInContainer("CommonItemUIPrefab") as GameObject;
            // The icon is created unparented and then attached to the dummy; resetting local
            // position and scale makes it sit exactly on the dummy.
            m_item = GameObject.Instantiate(commonItemIconInSlotPrefab);
            m_item.transform.SetParent(m_itemDummy);
            m_item.transform.localPosition = Vector3.zero;
            m_item.transform.localScale = Vector3.one;
            PrefabControllerCreater.CreateAllControllers(m_item);
            m_iconController = m_item.GetComponent<CommonItemIconUIController>();
            m_iconController.GetComponent<ScrollItemBaseUIController>().Init(m_iconController, true);
            // The handler reads m_storeItem when the click happens, not when Init runs, so it
            // always reports the item from the latest SetDataAndActivate.
            m_iconController.RegisterItemClickEvent(ctrl =>
            {
                if (OnItemDetailOpen != null)
                {
                    OnItemDetailOpen(m_storeItem, m_itemDummy.position);
                }
            });
        }

        public void SetDataAndActivate(ILBItem data, int count, Dictionary<string, UnityEngine.Object> resDict)
        {
            var itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(data.GetItemType(), data.GetConfigInfo<object>());
            m_name.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
            // Items that are not a FakeLBStoreItem are wrapped in a new one built from their
            // config and type, so the icon helper and the click event always receive that type.
            m_storeItem = data as FakeLBStoreItem;
            if (m_storeItem == null)
            {
                m_storeItem = new FakeLBStoreItem(data.GetConfigInfo<object>(), data.GetItemType());
            }
            m_iconController.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, data.GetConfigInfo<object>());
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(m_storeItem, m_iconController, resDict);
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Owned count is looked up by item type and config id. If the player owns 3 and count
            // is 5, the text shows 3 against 5, IsEnough is false and the colour is red; owning 5
            // or more gives white.
            var playerItemCount = playerCtx.GetLBItemStore().GetMSStoreItemCountById(m_storeItem.GetItemType(), m_storeItem.GetConfgId());
            m_count.SetDivNum(playerItemCount, count);
            IsEnough = playerItemCount >= count;
            m_count.Color = IsEnough?Color.white:Color.red;
            // Activation happens only if the object is currently inactive.
            if (!this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(true);
            }
            IsActive = true;
        }

        public void SetDeactive()
        {
            if (this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(false);
            }
            IsActive = false;
        }

        public void SetIconClickAction(Action<FakeLBStoreItem, Vector3> action)
        {
            // Assigning null first replaces any earlier handler instead of stacking a new one;
            // passing null leaves the slot with no click handler.
            OnItemDetailOpen = null;
            if (action != null)
            {
                OnItemDetailOpen += action;
            }
        }
    }
}

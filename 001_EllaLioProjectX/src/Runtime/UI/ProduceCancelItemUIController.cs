/*
 * Shows one item cost of a production line as an icon, with the count that a cancel would hand
 * back. Once fields are bound, a common item icon is cloned under a dummy node. UpdateItemInfo
 * fills that icon from a cost entry. RegItemClickEvent must be called before clicks reach the
 * owner, which then receives this item controller rather than the inner icon.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProduceCancelItemUIController : UIControllerBase
    {
        /// <summary>
        /// Last item cost shown; it is set only when the cost is of item type.
        /// </summary>
        public CostInfo m_currCostInfo;
        /// <summary>
        /// Guards the one-time Init and click subscription of the icon controller.
        /// </summary>
        public bool m_isInitComplete;
        public CommonItemIconUIController m_commonItemCtrl;

        [AutoBind("./CommonItemDummy")]
        public GameObject CommonItemDummy;

        private event Action<UIControllerBase> EventOnItemClick = null;

        protected override void OnBindFiledsCompleted()
        {
            // The icon is built from a prefab held in the asset container; without that prefab
            // m_commonItemCtrl stays null.
            GameObject commonItemPrefab = GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            if(commonItemPrefab != null)
            {
                GameObject commonItemObj = UnityEngine.Object.Instantiate(commonItemPrefab);
                commonItemObj.transform.SetParent(CommonItemDummy.transform, false);
                PrefabControllerCreater.CreateAllControllers(commonItemObj);
                m_commonItemCtrl = commonItemObj.GetComponent<CommonItemIconUIController>();
            }

            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// P1 is read as the store item type, P2 as the item id and P3 as the base count. Costs
        /// that are not of item type leave the view unchanged.
        /// </summary>
        public void UpdateItemInfo(CostInfo costInfo, float returnFactor, bool isGuildMode, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (costInfo.CostType == CostType.CostType_Item)
            {
                m_currCostInfo = costInfo;                              
                object itemConf = ClientStoreItemBaseHelper.GetItemConfigData((StoreItemType)costInfo.P1, costInfo.P2);
                long countValue = costInfo.P3;
                if (isGuildMode)
                {
                    if (costInfo.P1 == (long)StoreItemType.StoreItemType_Item)
                    {
                        ConfigDataNormalItemInfo normalItemConfData = ConfigDataLoader.GetConfigDataNormalItemInfo(costInfo.P2);
                        if(normalItemConfData != null && normalItemConfData.NormalItemType == NormalItemType.NormalItemType_GuildMineral)
                        {
                            // In guild mode only guild minerals are scaled, and other items show
                            // their full count. The product is truncated: a P3 of 7 with a factor
                            // of 0.5 shows 3.
                            countValue = (int)(costInfo.P3 * returnFactor);
                        }
                    }
                }
                else
                {
                    countValue = (int)(costInfo.P3 * returnFactor);
                }
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem((StoreItemType)costInfo.P1, itemConf, false, false, m_commonItemCtrl, resDict, (int)countValue);
            }
        }

        public void RegItemClickEvent(Action<UIControllerBase> action)
        {
            if(!m_isInitComplete)
            {
                m_isInitComplete = true;
                m_commonItemCtrl.Init();
                m_commonItemCtrl.RegisterItemClickEvent(OnItemClick);
            }
            // This is an assignment, not an addition, so a later call replaces the previous
            // handler.
            EventOnItemClick = action;
        }

        private void OnItemClick(UIControllerBase uCtrl)
        {
            if (EventOnItemClick != null)
            {
                EventOnItemClick(this);
            }
        }
    }
}

/*
 * Shows one lost item as an icon. Once fields are bound, the shared item-icon prefab is cloned
 * under a dummy slot. UpdateItemInfo fills it from an item-type cost, and RegItemClickEvent sends
 * the icon's clicks on to a caller's handler. RegItemClickEvent must only be called after binding,
 * because it uses the icon controller created at that point.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common.Client;
    using System.Collections.Generic;
    using UnityEngine;

    public class GuildLostItemUIController : UIControllerBase
    {
        /// <summary>
        /// Holds the last item-type cost shown. It stays unchanged when UpdateItemInfo gets any
        /// other cost type.
        /// </summary>
        public CostInfo m_currCostInfo;
        public CommonItemIconUIController m_commonItemCtrl;
        private bool m_isInitComplete;
        [AutoBind("./CommonItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CommonItemDummy;

        private event Action<UIControllerBase> EventOnItemClick;

        protected override void OnBindFiledsCompleted()
        {
            GameObject original = base.GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            if (original != null)
            {
                GameObject commonItemObj = UnityEngine.Object.Instantiate<GameObject>(original);
                // Parented with worldPositionStays false, so the icon takes the dummy's local
                // layout instead of keeping its world position.
                commonItemObj.transform.SetParent(this.CommonItemDummy.transform, false);
                PrefabControllerCreater.CreateAllControllers(commonItemObj);
                this.m_commonItemCtrl = commonItemObj.GetComponent<CommonItemIconUIController>();
            }
            base.OnBindFiledsCompleted();
        }

        private void OnItemClick(UIControllerBase uCtrl)
        {
            if (this.EventOnItemClick != null)
            {
                // Passes this controller, not the inner icon, so listeners can read m_currCostInfo
                // from the sender.
                this.EventOnItemClick(this);
            }
        }

        public void RegItemClickEvent(Action<UIControllerBase> action)
        {
            // Init and the inner click hookup run only on the first call, so OnItemClick is never
            // registered twice on the icon. Later calls only replace the outer handler.
            if (!this.m_isInitComplete)
            {
                this.m_isInitComplete = true;
                this.m_commonItemCtrl.Init(true);
                this.m_commonItemCtrl.RegisterItemClickEvent(new Action<UIControllerBase>(this.OnItemClick));
            }
            this.EventOnItemClick = null;
            this.EventOnItemClick = action;
        }

        public void UpdateItemInfo(CostInfo costInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (costInfo.CostType == CostType.CostType_Item)
            {
                this.m_currCostInfo = costInfo;
                // P1 is cast to the store item type and, together with P2, looks up the item
                // config. P3 is passed on unchanged to the icon helper.
                object objItemInfo = ClientStoreItemBaseHelper.GetItemConfigData((StoreItemType) costInfo.P1, costInfo.P2);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem((StoreItemType) costInfo.P1, objItemInfo, false, false, this.m_commonItemCtrl, resDict, costInfo.P3, false);
            }
        }
    }
}
